/*
 * On each enable, builds a road texture name from the province and this GameObject's name, and
 * loads it into the UITexture. For example, an object named "3" under m02Lukha loads
 * "WorldMap/m02Lukha/map_lukha_way3". Giyha's prefix lacks "way". An unlisted province empties the
 * file name, so the path ends in a slash.
 */
using UnityEngine;

public class RoadTextureLoader : MonoBehaviour
{
	public ProvinceNumber		province;
	private string				roadFileNumber;
	private void OnEnable()
	{
		roadFileNumber = gameObject.name;

		switch (province)
		{
		case ProvinceNumber.m01Giyha:
			roadFileNumber = "map_giyha_" + roadFileNumber;
			break;
		case ProvinceNumber.m02Lukha:
			roadFileNumber = "map_lukha_way" + roadFileNumber;
			break;
		case ProvinceNumber.m03Philiha:
			roadFileNumber = "map_philiha_way" + roadFileNumber;
			break;
		case ProvinceNumber.m04Tuiyas:
			roadFileNumber = "map_tuiyas_way" + roadFileNumber;
			break;
		case ProvinceNumber.m05Tatulmata:
			roadFileNumber = "map_tatulmata_way" + roadFileNumber;
			break;
		case ProvinceNumber.m06Mata:
			roadFileNumber = "map_matapoon_way" + roadFileNumber;
			break;
		case ProvinceNumber.m07Poon:
			roadFileNumber = "map_poon_way" + roadFileNumber;
			break;
		case ProvinceNumber.m08Pikoonya:
			roadFileNumber = "map_pik_way" + roadFileNumber;
			break;
		default:
			roadFileNumber = string.Empty;
			break;
		}
		GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, "WorldMap/" + province.ToString() + "/" + roadFileNumber);
	}
}
