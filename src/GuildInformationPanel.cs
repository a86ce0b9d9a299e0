/*
 * Fills the guild information labels from a GuildMainData. The masterName label receives the
 * guild's name, hospitalLv is shown as Clinic and restaurantLv as Canteen.
 */
using UnityEngine;

public class GuildInformationPanel : MonoBehaviour
{
    public UILabel masterName;
    public UILabel memberCount;
    public UILabel altarLv;
    public UILabel gymLv;
    public UILabel league;
    public UILabel hospitalLv;
    public UILabel restaurantLv;
    public UILabel rate;
    
    public void GuildInformationIs(GuildMainData data)
    {
        masterName.text = data.guildName;
        memberCount.text = "Member : " + data.memberCount.ToString();
        altarLv.text = "Altar : " + data.alterLv.ToString();
        gymLv.text = "Gym Lv : " + data.gymLv.ToString();

        // The league string must parse as an integer. A value of 4 displays as S+; any other value
        // shows its Type_GuildLeagueLevel name, or the number if the enum defines none.
        if (System.Convert.ToInt32(data.league) == 4)
            league.text = "League : S+";
        else
            league.text = "League : " + ((Type_GuildLeagueLevel)System.Convert.ToInt32(data.league)).ToString();
        hospitalLv.text = "Clinic Lv : " + data.hospitalLv.ToString();
        restaurantLv.text = "Canteen Lv : " + data.restaurantLv.ToString();
        rate.text = "Rate : " + data.leagueRate.ToString();
    }
}
