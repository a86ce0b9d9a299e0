/// <summary>
/// Lazily creates one shared instance on first access to Instance and keeps a tutorial index
/// integer in it; the private constructor stops other code from creating more. CheckClassExist
/// always returns the same fixed text.
/// </summary>
public class TutorialSingleton {
    private int tutorialIndex;

    private TutorialSingleton() { }

    private static TutorialSingleton containerInstance = null;

    public static TutorialSingleton Instance {
        get {
            if(containerInstance == null) {
                containerInstance = new TutorialSingleton();
            }

            return containerInstance;
        }
    }

    public int TutorialIndex {
        get {
            return this.tutorialIndex;
        }
        set {
            this.tutorialIndex = value;
        }
    }

    public string CheckClassExist {
        get {
            return "Exist!";
        }
    }
}
