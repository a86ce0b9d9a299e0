/*
 * Highlights the bottom menu button that matches a scene name: every button is first set to its
 * off texture, then at most one is set to on.
 */
using UnityEngine;

public class BottomMenuTextureSelector : MonoBehaviour
{
    public UITexture home;
    public UITexture battle;
    public UITexture guild;
    public UITexture hire;
    public UITexture menu;
    public UITexture logs;

    public Texture homeOn;
    public Texture homeOff;

    public Texture battleOn;
    public Texture battleOff;

    public Texture guildOn;
    public Texture guildOff;

    public Texture hireOn;
    public Texture hireOff;

    public Texture menuOn;
    public Texture menuOff;

    public Texture logsOn;
    public Texture logsOff;

    public void ChangeMenuTexture(string scene)
    {
        ResetTexture();
        // The scene must not be null, since Equals is called on it. The names match the scenes
        // BottomMenuScript loads, and the listed management, shop and album scenes all light the
        // menu button. Any other name leaves all six buttons off, and no name lights the logs
        // button.
        if ( scene.Equals("Lobby") )
        {
            home.mainTexture = homeOn;
        }

        else if ( scene.Equals("Worldmap") )
        {
            battle.mainTexture = battleOn;
        }

        else if ( scene.Equals("Guild") )
        {
            guild.mainTexture = guildOn;
        }

        else if ( scene.Equals("ScoutScene") )
        {
            hire.mainTexture = hireOn;
        }

        else if ( scene.Equals("HeroListManagement") || scene.Equals("ItemList") || scene.Equals("MedalShop") || scene.Equals("MonsterManagement")
            || scene.Equals("PetAlbum") || scene.Equals("RuneManagement") || scene.Equals("HeroAlbum") || scene.Equals("PetAlbum") )
        {
            menu.mainTexture = menuOn;
        }
    }

    private void ResetTexture()
    {
        home.mainTexture = homeOff;
        battle.mainTexture = battleOff;
        guild.mainTexture = guildOff;
        hire.mainTexture = hireOff;
        menu.mainTexture = menuOff;
        logs.mainTexture = logsOff;
    }
}
