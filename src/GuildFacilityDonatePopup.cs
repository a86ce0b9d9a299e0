/*
 * Runs a donation popup for one guild facility. donateGuildMaterial records the facility and the
 * held material and shows the amount. A numbered button starts a donation, which is checked
 * against the user's guild material before a confirmation popup appears. Confirming broadcasts
 * DonateFacility from the root, and DonateResult1 or DonateResult2 show the outcome and redraw the
 * held amount with the donation taken off.
 */
using UnityEngine;

public class GuildFacilityDonatePopup : MonoBehaviour
{
    public UILabel materialCount;
    int material;

    GuildFacility selectedFacility;
    public GameObject[] donateButtons;
    int sendMaterialCount;

    public BoxCollider xbuttonCollider;

    /// <summary>
    /// Each time the popup opens, every object under the root that has DestroyEffectObj removes
    /// itself. DontRequireReceiver stops objects without that method from logging errors.
    /// </summary>
    void OnEnable()
    {
        transform.root.BroadcastMessage("DestroyEffectObj", SendMessageOptions.DontRequireReceiver);
    }

    public void donateGuildMaterial(GuildFacility facility, int wood)
    {
        selectedFacility = facility;
        sendMaterialCount = 0;

        material = wood;

        System.Text.StringBuilder stb = new System.Text.StringBuilder("(hold : ");
        stb.Append(material);
        stb.Append(")");

        materialCount.text = stb.ToString();
    }


    void guildMaterialCountLabelIs(int wood)
    {
        materialCount.text = "(Material : " + wood.ToString() + ")";
    }

    /// <summary>
    /// Hides every button, then shows each one whose threshold the held material reaches. The
    /// thresholds 100, 500, 1000, 5000, 10000, 50000 and 100000 map to indices 0 through 6. With
    /// 600 held, only buttons 0 and 1 show.
    /// </summary>
    void ButtonActivator()
    {
        for (int i = 0; i < donateButtons.Length; i++)
        {
            if (donateButtons[i].activeInHierarchy)
            {
                donateButtons[i].SetActive(false);
            }
        }

        if (material >= 100)
        {
            donateButtons[0].SetActive(true);
        }
        if (material >= 500)
        {
            donateButtons[1].SetActive(true);
        }
        if (material >= 1000)
        {
            donateButtons[2].SetActive(true);
        }
        if (material >= 5000)
        {
            donateButtons[3].SetActive(true);
        }
        if (material >= 10000)
        {
            donateButtons[4].SetActive(true);
        }
        if (material >= 50000)
        {
            donateButtons[5].SetActive(true);
        }
        if (material >= 100000)
        {
            donateButtons[6].SetActive(true);
        }
    }

    /// <summary>
    /// The button's object name must parse as an integer, or Convert.ToInt32 throws. The limit
    /// comes from UserManager's GuildStuff, not from the material field.
    /// </summary>
    public void Touched_materialButton(GameObject obj)
    {
        sendMaterialCount = System.Convert.ToInt32(obj.name);

        if (sendMaterialCount > Singleton<UserManager>.Instance.UserData.GuildStuff)
        {
            Singleton<PopupManager>.Instance.ShowMessage("Not enough guild material.", PopupTitle.None, PopupType.OK, null);
            return;
        }

        Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Guild_Stuff_Donate, ExecuteDonate, selectedFacility, obj.name);
    }

    void ExecuteDonate(bool success)
    {
        if (success)
        {
            // Sends two strings: the facility's string form, then the donation amount.
            string[] parse = new string[2] { selectedFacility.ToString(), sendMaterialCount.ToString() };

            transform.root.BroadcastMessage(MessageID.GuildUIMsg.DonateFacility.ToString(), parse);
        }
    }

    /// <summary>
    /// The result popup is shown before donateGuildMaterial sets sendMaterialCount back to zero.
    /// Holding 1200 and donating 500, the label becomes "(hold : 700)".
    /// </summary>
    void DonateResult1()
    {
        Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Guild_Stuff_Donate_Result1, null, selectedFacility, sendMaterialCount);
        donateGuildMaterial(selectedFacility, material - sendMaterialCount);
    }

    void DonateResult2(int rank)
    {
        Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Guild_Stuff_Donate_Result2, null, selectedFacility, rank);
        donateGuildMaterial(selectedFacility, material - sendMaterialCount);
    }

    public void Touched_xButton()
    {
        SendMessage("ClosePopup");
    }
}
