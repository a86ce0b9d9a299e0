/*
 * Shows the guild's altar, clinic, gym and canteen. FacilityDataIs stores the incoming
 * GuildFacilityData, reloads the per-level material table and passes guild material and gp to the
 * resource container. For each facility it then sets an image chosen by level band, the level and
 * bonus labels, and either the material still needed for the next level or, at level 100, a
 * disabled donation button. The donate buttons open the shared donation popup with the facility
 * and the stored material, so they depend on FacilityDataIs having run first.
 * GuildFacilityUpgraded closes that popup and spawns an effect under the upgraded facility's
 * anchor.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;

public class GuildFacilityPanel : MonoBehaviour
{
    /// <summary>
    /// Set by FacilityDataIs. The donate handlers read its guildMaterial, so they throw a null
    /// reference if they run before the first call.
    /// </summary>
    GuildFacilityData Data;

    public GameObject resourceContainer;
    public GameObject donatePopup;

    public UILabel alterLv;
    public UILabel clinicLv;
    public UILabel gymLv;
    public UILabel canteenLv;

    public UILabel alterBonus;
    public UILabel clinicBonus;
    public UILabel gymBonus;
    public UILabel canteenBonus;

    public UILabel alterNextLv;
    public UILabel clinicNextLv;
    public UILabel gymNextLv;
    public UILabel canteenNextLv;

    public UITexture alterImage;
    public UITexture clinicImage;
    public UITexture gymImage;
    public UITexture canteenImage;

    public Texture[] alterTextures;
    public Texture[] clinicTextures;
    public Texture[] gymTextures;
    public Texture[] canteenTextures;

    public Transform altarPos;
    public Transform clinicPos;
    public Transform gymPos;
    public Transform canteenPos;

    public GameObject altarDonateButton;
    public GameObject clinicDonateButton;
    public GameObject gymDonateButton;
    public GameObject canteenDonateButton;
    public Texture blueButton;
    public Texture grayButton;

    /// <summary>
    /// One row of the per-level material table, copied from GuildFacilitiesStuffPerLevelData.
    /// </summary>
    public class ReadedJsonData
    {
        public int minStuff;
        public int maxStuff;
    }
    /// <summary>
    /// Rebuilt by ReadJsonData. FacilityDataIs indexes it by facility level minus one, so row order
    /// follows the source dictionary's enumeration order.
    /// </summary>
    List<ReadedJsonData> readedJson;

    /// <summary>
    /// Leaving this sub-screen asks the root to request the guild main data again.
    /// </summary>
    void EscapeSubScene()
    {
        transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestGuildMainData.ToString());		
    }

    void FacilityDataIs(GuildFacilityData data)
    {       
        Data = data;
        
        // Must run before the NextLevel lines below, because they index the table this call
        // builds.
        ReadJsonData();
        // The resource container gets a GuildMainData that carries only material and gp; its other
        // fields keep their defaults.
        resourceContainer.SendMessage("GuildResourceIs", new GuildMainData() {guildMaterial = data.guildMaterial, gp = data.gp});

        ChangeFacilityImage(alterImage, data.alterLv);
        ChangeFacilityImage(clinicImage, data.clinicLv);

        ChangeFacilityImage(gymImage, data.gymLv);
        ChangeFacilityImage(canteenImage, data.canteenLv);

        System.Text.StringBuilder stb = new System.Text.StringBuilder();

        stb.Append("Altar Lv.");
        stb.Append(data.alterLv);
        alterLv.text = stb.ToString();

        // Remove(0, Length) empties the shared builder before each new label is built.
        stb.Remove(0, stb.Length);
        stb.Append("MP +");
        stb.Append(data.alterBonus);
        alterBonus.text = stb.ToString();
        
        // Below level 100, the label shows maxStuff from the current level's row minus the
        // material already donated. For example, level 3 with maxStuff 3000 and alterStuff 2200
        // reads "NextLevel : 800". The level must be at least 1 and no more than the table's row
        // count.
        if(data.alterLv < 100)
        {
            stb.Remove(0, stb.Length);			
            stb.Append("NextLevel : " + (readedJson[data.alterLv - 1].maxStuff - data.alterStuff));
            alterNextLv.text = stb.ToString();
        }
        else
        {
            // At level 100 or above, the button gets the gray texture and its collider is
            // disabled, so it no longer receives touches.
            altarDonateButton.GetComponent<UITexture>().mainTexture = grayButton;
            altarDonateButton.GetComponent<BoxCollider>().enabled = false;
            alterNextLv.text = "Max Level";
        }
        
        stb.Remove(0, stb.Length);
        stb.Append("Clinic Lv.");
        stb.Append(data.clinicLv);
        clinicLv.text = stb.ToString();


        stb.Remove(0, stb.Length);
        stb.Append("HP +");
        stb.Append(data.clinicBonus);
        // Clinic and gym bonuses get a percent sign; altar and canteen bonuses do not.
        stb.Append("%");
        clinicBonus.text = stb.ToString();

        if(data.clinicLv < 100)
        {
            stb.Remove(0, stb.Length);
            stb.Append("NextLevel : " + (readedJson[data.clinicLv - 1].maxStuff - data.clinicStuff));
            clinicNextLv.text = stb.ToString();
        }
        else
        {
            clinicDonateButton.GetComponent<UITexture>().mainTexture = grayButton;
            clinicDonateButton.GetComponent<BoxCollider>().enabled = false;
            clinicNextLv.text = "Max Level";
        }


        stb.Remove(0, stb.Length);
        stb.Append("Gym Lv.");
        stb.Append(data.gymLv);
        gymLv.text = stb.ToString();


        stb.Remove(0, stb.Length);
        stb.Append("ATK +");
        stb.Append(data.gymBonus);
        stb.Append("%");
        gymBonus.text = stb.ToString();

        if(data.gymLv < 100)
        {
            stb.Remove(0, stb.Length);
            stb.Append("NextLevel : " + (readedJson[data.gymLv - 1].maxStuff - data.gymStuff));
            gymNextLv.text = stb.ToString();
        }
        else
        {
            gymDonateButton.GetComponent<UITexture>().mainTexture = grayButton;
            gymDonateButton.GetComponent<BoxCollider>().enabled = false;
            gymNextLv.text = "Max Level";
        }



        stb.Remove(0, stb.Length);
        stb.Append("Canteen Lv.");
        stb.Append(data.canteenLv);
        canteenLv.text = stb.ToString();

        stb.Remove(0, stb.Length);
        stb.Append("HP +");
        stb.Append(data.canteenBonus1);
        canteenBonus.text = stb.ToString();

        if(data.canteenLv < 100)
        {
            stb.Remove(0, stb.Length);
            stb.Append("NextLevel : " + (readedJson[data.canteenLv - 1].maxStuff - data.canteenStuff));
            canteenNextLv.text = stb.ToString();
        }
        else
        {
            canteenDonateButton.GetComponent<UITexture>().mainTexture = grayButton;
            canteenDonateButton.GetComponent<BoxCollider>().enabled = false;
            canteenNextLv.text = "Max Level";
        }
    }

    /// <summary>
    /// Picks the texture set by comparing the UITexture reference against the image fields; any
    /// texture that is not the altar, clinic or canteen image falls through to the gym set. Levels
    /// up to 25 use index 0, 26 to 50 use index 1, 51 to 75 use index 2, and anything higher uses
    /// index 3, so each set needs four textures. For example, level 60 gets index 2.
    /// </summary>
    void ChangeFacilityImage(UITexture facility, int facilityLevel)
    {
        Texture[] temp;
                
        if(facility == alterImage)
        {
            temp = alterTextures;
        }
        else if(facility == clinicImage)
        {
            temp = clinicTextures;
        }
        else if(facility == canteenImage)
        {
            temp = canteenTextures;
        }
        else
        {
            temp = gymTextures;
        }
        
        if(facilityLevel <= 25)
        {
            facility.mainTexture = temp[0];
        }
        else if(facilityLevel <= 50)
        {
            facility.mainTexture = temp[1];
        }
        else if(facilityLevel <= 75)
        {
            facility.mainTexture = temp[2];
        }
        else
        {
            facility.mainTexture = temp[3];
        }
    }
    
    /// <summary>
    /// Plays the click sound and activates the popup before filling it, so the popup's OnEnable
    /// broadcast runs first. The other three donate handlers differ only in the facility they pass.
    /// </summary>
    public void Touched_alterDonate()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        donatePopup.SetActive(true);
        donatePopup.GetComponent<GuildFacilityDonatePopup>().donateGuildMaterial(GuildFacility.Altar, Data.guildMaterial);
    }

    public void Touched_clinicDonate()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        donatePopup.SetActive(true);
        donatePopup.GetComponent<GuildFacilityDonatePopup>().donateGuildMaterial(GuildFacility.Clinic, Data.guildMaterial);
    }

    public void Touched_gymDonate()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        donatePopup.SetActive(true);
        donatePopup.GetComponent<GuildFacilityDonatePopup>().donateGuildMaterial(GuildFacility.Gym, Data.guildMaterial);
    }

    public void Touched_canteenDonate()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        donatePopup.SetActive(true);
        donatePopup.GetComponent<GuildFacilityDonatePopup>().donateGuildMaterial(GuildFacility.Canteen, Data.guildMaterial);
    }

    public void Touched_BackButton()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestGuildMainData.ToString());
        gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Reads the GuildFacilitiesStuffPerLevel dictionary from LocalDataManager and copies each
    /// row's MinStuff and MaxStuff into a new list that replaces the previous one.
    /// </summary>
    void ReadJsonData()
    {
        Dictionary<int, BaseData> readedDic = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.GuildFacilitiesStuffPerLevel);

        readedJson = new List<ReadedJsonData>();

        foreach (KeyValuePair<int, BaseData> obj in readedDic)
        {
            readedJson.Add(new ReadedJsonData() { minStuff = ((GuildFacilitiesStuffPerLevelData)obj.Value).MinStuff, maxStuff = ((GuildFacilitiesStuffPerLevelData)obj.Value).MaxStuff });
        }
    }

    /// <summary>
    /// Closes the donation popup if it is open, then loads the donate effect prefab under the
    /// matching facility anchor.
    /// </summary>
    void GuildFacilityUpgraded(Type_GuildFacility facility)
    {
        if(donatePopup.activeInHierarchy)
            donatePopup.SetActive(false);
        
        GameObject temp = new GameObject();
        Transform tempTransform = null;
        
        switch(facility)
        {
            case Type_GuildFacility.Altar:
				temp = Instantiate(Resources.Load<GameObject>("UI/Prefab/GuildStuffDonateEffect")) as GameObject;
                temp.transform.parent = altarPos;
                tempTransform = altarPos;
                break;
            case Type_GuildFacility.Canteen:
			    temp = Instantiate(Resources.Load<GameObject>("UI/Prefab/GuildStuffDonateEffect")) as GameObject;
                temp.transform.parent = canteenPos;
                tempTransform = canteenPos;
                break;
            case Type_GuildFacility.Clinic:
			    temp = Instantiate(Resources.Load<GameObject>("UI/Prefab/GuildStuffDonateEffect")) as GameObject;
                temp.transform.parent = clinicPos;
                tempTransform = clinicPos;
                break;
            case Type_GuildFacility.Gym:
			    temp = Instantiate(Resources.Load<GameObject>("UI/Prefab/GuildStuffDonateEffect")) as GameObject;
                temp.transform.parent = gymPos;
                tempTransform = gymPos;
                break;
        }

        // Setting the parent keeps the world transform, so scale and local position are reset to
        // place the effect exactly on the anchor.
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = Vector3.zero;

        // Points the RenderQueueModifier on the child fx_Guild_01 at the anchor's UITexture. The
        // anchor must carry a UITexture, and the prefab must have a child with that name.
        temp.transform.FindChild("fx_Guild_01").GetComponent<RenderQueueModifier>().Target = tempTransform.GetComponent<UITexture>();

    }
}
