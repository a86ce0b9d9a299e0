/*
 * Holds inspector-assigned textures for drawing cards. These are frames and label backgrounds for
 * grades 1 to 5, five attribute icons and seven job icons, each with a gray twin, plus a black
 * card background and checkbox images. There is no logic or lookup.
 */
using UnityEngine;

public class CardTextureContainer : MonoBehaviour
{

    /// <summary>
    /// Grades exist only in the field names, so a caller must pick the field that matches a grade
    /// from 1 to 5 itself.
    /// </summary>
    public Texture cardGrade1;
    public Texture cardGrade2;
    public Texture cardGrade3;
    public Texture cardGrade4;
    public Texture cardGrade5;

    public Texture attributeIconFire;
    public Texture attributeIconWater;
    public Texture attributeIconWind;
    public Texture attributeIconLight;
    public Texture attributeIconDark;

    public Texture jobIcon_Assault;
    public Texture jobIcon_Blow;
    public Texture jobIcon_Bow;
    public Texture jobIcon_Gun;
    public Texture jobIcon_Cure;
    public Texture jobIcon_Magic;
    public Texture jobIcon_Slash;

    public Texture labelBgGrade1;
    public Texture labelBgGrade2;
    public Texture labelBgGrade3;
    public Texture labelBgGrade4;
    public Texture labelBgGrade5;

    /// <summary>
    /// Each _gray field mirrors the same-named colored field above, one for one.
    /// </summary>
    public Texture cardGrade1_gray;
    public Texture cardGrade2_gray;
    public Texture cardGrade3_gray;
    public Texture cardGrade4_gray;
    public Texture cardGrade5_gray;

    public Texture attributeIconFire_gray;
    public Texture attributeIconWater_gray;
    public Texture attributeIconWind_gray;
    public Texture attributeIconLight_gray;
    public Texture attributeIconDark_gray;

    public Texture jobIcon_Assault_gray;
    public Texture jobIcon_Blow_gray;
    public Texture jobIcon_Bow_gray;
    public Texture jobIcon_Gun_gray;
    public Texture jobIcon_Cure_gray;
    public Texture jobIcon_Magic_gray;
    public Texture jobIcon_Slash_gray;

    public Texture labelBgGrade1_gray;
    public Texture labelBgGrade2_gray;
    public Texture labelBgGrade3_gray;
    public Texture labelBgGrade4_gray;
    public Texture labelBgGrade5_gray;

    public Texture cardBlackBG;

    public Texture checkBox;
    public Texture check;

}
