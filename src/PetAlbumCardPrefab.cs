/*
 * Draws one album card: name, square illustration, attribute icon, grade stars and grade
 * background. SetData must come first, because it takes the card index from the parent
 * PetAlbumCardContainer and flags that list entry as printed. PetAlbumCardPrefabPrint then fills
 * the widgets once. A click broadcasts a request for the card's detail view from the scene root.
 */
using UnityEngine;

public class PetAlbumCardPrefab : MonoBehaviour
{
	private int cardCountPerPage = 12;
	private int cardIndex;
	
	private PetAlbumData Data;
	private bool printed = false;
	
	public GameObject bg;
	public GameObject cardIllust;
	public GameObject jobIcon;
	public GameObject attributeIcon;
	public GameObject cardName;
	public GameObject[] gradeStar;
	public Texture cantFindCardTexture;
	public Texture fireTexture;
	public Texture waterTexture;
	public Texture windTexture;
	public Texture lightTexture;
	public Texture darkTexture;
	public Texture grade1Texture;
	public Texture grade2Texture;
	public Texture grade3Texture;
	public Texture grade4Texture;
	public Texture grade5Texture;
	
	public Sprite illustTexture;
	
	public void SetData(PetAlbumData data) {
		Data = data;
		// Works only while parented under a PetAlbumCardContainer, so parent before calling.
		cardIndex = transform.parent.GetComponent<PetAlbumCardContainer>().cardIndex;
		Data.cardList[cardIndex].isPrinted = true;
	}
	
	public void PetAlbumCardPrefabPrint() {
		
		// Draws only once; later calls leave the widgets as they are.
		if(printed) {
			return;
		}
		
		printed = true;
		
		if(!Data.cardList[cardIndex].printType.Equals(PetAlbumActivateType.CantFind)) {
			cardName.GetComponent<UILabel>().text = Data.cardList[cardIndex].cardName;
			// A sprite already assigned in the inspector wins; otherwise it is looked up by the
			// card's index number as a string.
			if(null == illustTexture){
				illustTexture = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Square, Data.cardList[cardIndex].index.ToString());
			}
			cardIllust.GetComponent<UI2DSprite>().sprite2D = illustTexture;
			switch(Data.cardList[cardIndex].attribute) {
				case Type_Attribute.Fire :
					attributeIcon.GetComponent<UITexture>().mainTexture = fireTexture;
					break;
				case Type_Attribute.Water :
					attributeIcon.GetComponent<UITexture>().mainTexture = waterTexture;
					break;
				case Type_Attribute.Wind :
					attributeIcon.GetComponent<UITexture>().mainTexture = windTexture;
					break;
				case Type_Attribute.Light :
					attributeIcon.GetComponent<UITexture>().mainTexture = lightTexture;
					break;
				case Type_Attribute.Dark :
					attributeIcon.GetComponent<UITexture>().mainTexture = darkTexture;
					break;
				default :
					break;
			}
	
			// Falls through downward, so grade 3 lights stars 2, 1 and 0; grades outside 1–5 light
			// none.
			switch(Data.cardList[cardIndex].grade) {
				case 5 :
					gradeStar[4].SetActive(true);
					goto case 4;
				case 4 :
					gradeStar[3].SetActive(true);
					goto case 3;
				case 3 :
					gradeStar[2].SetActive(true);
					goto case 2;
				case 2 :
					gradeStar[1].SetActive(true);
					goto case 1;
				case 1 :
					gradeStar[0].SetActive(true);
					break;
				default :
					break;
			}
			
			// Grades outside 1–5 keep the prefab's background.
			switch(Data.cardList[cardIndex].grade) {
			case 1 :
				bg.GetComponent<UITexture>().mainTexture = grade1Texture;
				break;
			case 2 :
				bg.GetComponent<UITexture>().mainTexture = grade2Texture;
				break;
			case 3 :
				bg.GetComponent<UITexture>().mainTexture = grade3Texture;
				break;
			case 4 :
				bg.GetComponent<UITexture>().mainTexture = grade4Texture;
				break;
			case 5 :
				bg.GetComponent<UITexture>().mainTexture = grade5Texture;
				break;
			default :
				break;
			}
		}
	}
	
	private void OnClick() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		// Sends the card's own index, not its list position, to every listener under the root.
		transform.root.BroadcastMessage(MessageID.PetAlbumMsg.RequestDetailViewInformation.ToString(), Data.cardList[cardIndex].index);
	}
}
