/*
 * Holds inspector-assigned textures for monster cards: five grade frames, five attribute icons and
 * five grade label backgrounds, each with a gray twin, plus a black card background and check box
 * images. It has no logic, so other code reads the fields directly.
 */
using UnityEngine;

public class MonsterCardTextureContainer : MonoBehaviour
{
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
	
	public Texture labelBgGrade1;
	public Texture labelBgGrade2;
	public Texture labelBgGrade3;
	public Texture labelBgGrade4;
	public Texture labelBgGrade5;

	/// <summary>
	/// Gray variants mirror the fields above one for one, by grade and by attribute.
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

	public Texture labelBgGrade1_gray;
	public Texture labelBgGrade2_gray;
	public Texture labelBgGrade3_gray;
	public Texture labelBgGrade4_gray;
	public Texture labelBgGrade5_gray;
    
    public Texture cardBlackBG;

    public Texture checkBox;
    public Texture check;
}
