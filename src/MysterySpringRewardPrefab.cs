/*
 * Holds the four reward gains and displays one of them as an icon with a label showing the reward
 * name and amount.
 */
using UnityEngine;

public class SpringRewardData
{
    public int gp;
    public int gold;
    public int guildStuff;
    public int medal;
}


public class MysterySpringRewardPrefab : MonoBehaviour 
{
    public GameObject illust;
    public GameObject nameAndValue;

    public Texture GpTexture;
    public Texture goldTexture;
    public Texture guildStuffTexture;
    public Texture medalTexture;

    public void PrintPrefab(Type_SpringReward type, int value)
    {
        switch (type)
        {
            case Type_SpringReward.Gp:
                UITexture gp = illust.GetComponent<UITexture>();
                gp.mainTexture = GpTexture;
                gp.MakePixelPerfect();
                // Only the gp icon is resized to its texture's pixel size and scaled to 1.5; the
                // other icons keep the prefab's size.
                gp.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
            break;
            case Type_SpringReward.Gold:
                UITexture gold = illust.GetComponent<UITexture>();
                gold.mainTexture = goldTexture;
            break;
            case Type_SpringReward.GuildMaterial:
                UITexture guildStuff = illust.GetComponent<UITexture>();
                guildStuff.mainTexture = guildStuffTexture;
            break;
            case Type_SpringReward.Medal:
                UITexture medal = illust.GetComponent<UITexture>();
                medal.mainTexture = medalTexture;
            break;
        }

        // The label uses the enum name, so Gold with 50 reads "Gold x 50".
        nameAndValue.GetComponent<UILabel>().text = type.ToString() + " x " + value.ToString();
    }

}
