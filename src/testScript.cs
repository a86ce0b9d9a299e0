/*
 * Test component. Its touch handlers are empty except that Touched_createCard logs a line.
 * testTemplate always builds a CardData, tints any UISprite or UI Image on the object, and returns
 * the CardData cast to T.
 */
using UnityEngine;
using JsonFx.Json;

public class testScript : MonoBehaviour
{
    public int userid = 3;

    void Awake()
    {

    }
    public void Touched_testGiftButton()
    {
    }

    public T testTemplate<T>(int index) where T : class
    {
        BaseData returnData = null;

        returnData = new CardData();

        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null)
            sprite.color = new Color(255f, 255f, 255f, 255f);
        UnityEngine.UI.Image image = GetComponent<UnityEngine.UI.Image>();
        if (image != null)
            image.color = new Color(255f, 255f, 255f, 255f);

        // The as cast returns null when CardData can't be converted to T.
        return returnData as T;
    }

    public void Touched_makeHeroAndPet()
    {
    }

	public void Touched_createCard()
	{
        Debug.Log("test script touched.");
	}
}

public class QDataReceiver : MonoBehaviour
{
    /// <summary>
    /// The body is empty, so the received QuestData is not used.
    /// </summary>
    public void QuestDataReceiver(QuestData data)
    {
    }
}
