/*
 * Names of scenes as string constants, so every caller uses one spelling when asking SceneManager
 * to load a scene; WorldmapScene, for example, passes Loading to LoadScene when a stage starts.
 */
using UnityEngine;

/// <summary>
/// Holds only constants. Each value matches its field name character for character except Logo,
/// whose value differs, so a value must be changed together with the scene it names rather than
/// with the field.
/// </summary>
public class SceneIndex
{
    public const string Logo = "JalvedorLogo";
    public const string Start = "Start";
    public const string Login = "Login";
    public const string Dialogue = "Dialogue";
    public const string Lobby = "Lobby";
    public const string MysterySpring = "MysterySpring";
    public const string PresentWindow = "PresentWindow";
    public const string Worldmap = "Worldmap";
    public const string Loading = "Loading";
    public const string Stage = "Stage";
    public const string HeroListManagement = "HeroListManagement";
    public const string HeroDetailView = "HeroDetailView";
    public const string Hero_runeEquip = "Hero_runeEquip";
    public const string MonsterManagement = "MonsterManagement";
    public const string MonsterDetailView = "MonsterDetailView";
    public const string RuneManagement = "RuneManagement";
    public const string ScoutScene = "ScoutScene";
    public const string MedalShop = "MedalShop";
    public const string ItemList = "ItemList";
    public const string HeroAlbum = "HeroAlbum";
    public const string HeroAlbumDetailView = "HeroAlbumDetailView";
    public const string PetAlbum = "PetAlbum";
    public const string PetAlbumDetailView = "PetAlbumDetailView";
    public const string Guild = "Guild";
    public const string Tutorial3 = "Tutorial3";
    public const string PlayerProfile = "PlayerProfile";
    public const string ReplayStory = "ReplayStory";
    public const string ChatRoom = "ChatRoom";
    public const string GemStore = "GemStore";
    public const string HeroList_monsterCardEquip = "HeroList_monsterCardEquip";
}
