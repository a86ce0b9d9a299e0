using UnityEngine;
using System.Collections;

// 스테이지 InGame에서 실패 스테이지의 정보를 출력시키는 클래스
public class FailedPrintLabel : MonoBehaviour {
	// 보상품에 대한 정보
	RootingData Data;

	/// <summary>
	/// Steps per count-up; each tick adds total / gradientTime.
	/// </summary>
	public float gradientTime;
	
	// 보상품 표시되는 것들리스트
	// 골드
	public UILabel gold;
	// 레벨업
	public GameObject levelup;
	// 획득한 애완동물 
	public UI2DSprite monsterCard;
	// 획득한 애완동물 프레임
	public UITexture cardFrame;
	// 카드 프레임 오브젝트
	public GameObject cardFrameObj;
	// 획득한 애완동물 감싸고 있는 오브젝트
	public UIWidget cardContainer;
	// 획득한 룬 
	public UITexture rune;
	// 획득한 아이템
	public UITexture item;
	// 획득한 X 길드점수
	public UILabel matirial;

	// 애완동물 획득속성에 따른 카드 프레임 텍스쳐
	public Texture attributeFrame_Fire;
	public Texture attributeFrame_Water;
	public Texture attributeFrame_Wind;
	public Texture attributeFrame_Light;
	public Texture attributeFrame_Dark;

	// 획득한 애완동물에대한 패널
	public GameObject noPet;
	// 획득한 룬에 대한 패널
	public GameObject noRune;
	// 획득한 아이템에 대한 패널
	public GameObject noItem;

	// 출력 애니메이션이 전부 끝났는지
	bool _isComplete;

	void Awake() {
		_isComplete = false;
	}

	// 보상품에 대한 정보들을 받음
	public void PrintLabels(RootingData data) {
		Data = data;
		
		// 획득한 애완동물이 있다면
		if( data.EarnMonsterCardId != "0") {
			// 해당하는 ID 스프라이트를 불러옴
			monsterCard.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Square, Data.EarnMonsterCardId);
			// 애완동물 정보 패널 비활성화
			noPet.SetActive(false);
		}
		
		if(data.EarnMonsterCardId != "0") {
			// 애완동물 카드 속성 따른 카드 프레임 텍스쳐 변경
			cardFrameObj.SetActive(true);
			switch(Data.earnMonstersAttribute) {
			case Type_Attribute.Fire:
				cardFrame.mainTexture = attributeFrame_Fire;
				break;
			case Type_Attribute.Water:
				cardFrame.mainTexture = attributeFrame_Water;
				break;
			case Type_Attribute.Wind:
				cardFrame.mainTexture = attributeFrame_Wind;
				break;
			case Type_Attribute.Light:
				cardFrame.mainTexture = attributeFrame_Light;
				break;
			case Type_Attribute.Dark:
				cardFrame.mainTexture = attributeFrame_Dark;
				break;
			}
		}
		// 룬을 획득했다면
		if( data.EarnRuneId != "0") {
			// 해당하는 ID의 텍스쳐를 불러옴
			rune.mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, Data.EarnRuneId);
			// 룬 정보 패널 비활성화
			noRune.SetActive(false);
		}
	}
	
	// 보상받는 애니메이션을 시작함
	public void AnimStart() {
		// Named start so PrintAll can stop this coroutine by name.
		StartCoroutine("PrintClear");
	}
	
	// 보상받는 코루틴
	IEnumerator PrintClear() {
		float tempGold = 0;
		// 획득한 골드만큼 돔
		while(tempGold < Data.Gold) {
			// May overshoot the gold total on its last step; the exact figure is written after the
			// loop.
			tempGold += (Data.Gold / gradientTime);
			// 콤마가 찍혀서 출력됨
			gold.text = tempGold.ToString("N0");
			yield return new WaitForSeconds(0.005f);
		}
		// 짜투리 처리
		gold.text = Data.Gold.ToString();
		yield return new WaitForSeconds(0.1f);
		
		// 카드 컨테이너에 +=0.015f
		while(cardContainer.alpha < 1.0f) {
			cardContainer.alpha += 0.015f;
			yield return new WaitForSeconds(0.005f);
		}
		// 짜투리 처리
		cardContainer.alpha = 1.0f;
		
		// 정보창 +=0.015f
		while(rune.alpha < 1.0f) {
			rune.alpha += 0.015f;
			yield return new WaitForSeconds(0.005f);
		}
		// 짜투리 처리
		rune.alpha = 1.0f;

		// 정보창 +=0.015f
		while(item.alpha < 1.0f) {
			item.alpha += 0.015f;
			yield return new WaitForSeconds(0.005f);
		}
		// 짜투리 처리
		item.alpha = 1.0f;

		float tempMaterial = 0;
		// 획득한 X 길드점수만큼 출렁
		while(tempMaterial < Data.guildMaterialCount) {
			tempMaterial += Data.guildMaterialCount / gradientTime;
			matirial.text = tempMaterial.ToString("N0");
			yield return new WaitForSeconds(0.005f);
		}
		// 짜투리 처리
		matirial.text = Data.guildMaterialCount.ToString(); 
		yield return new WaitForSeconds(0.1f);
		
		// 보상받는 순서가 끝났음
		_isComplete = true;
	}
	
	// 레벨업에 대한 애니메이션
	IEnumerator LevelUpAnimation() {
		// 레벨업 이미지 활성화
		levelup.SetActive (true);
		
		// 애니메이션 재생 준비
		if(levelup.activeInHierarchy) {
			// 이미지 크기 1*1에서 재생
			levelup.transform.localScale = new Vector3(0.001f ,0.001f ,0.001f);
			// Cancels a still-running pop before starting a new one; this screen grows it only to
			// 0.6 scale.
			iTween.StopByName("levelup");
			Hashtable hash = new Hashtable();
			hash.Add("name","levelup");
			hash.Add("scale",new Vector3(0.6f,0.6f,1.0f));
			hash.Add("time",0.4f);
			hash.Add("easetype", iTween.EaseType.easeOutElastic);
			
			// 커짐
			iTween.ScaleTo(levelup, hash);
			
			yield return new WaitForSeconds(0.5f);
			
			// 레벨업 이미지 비활성화
			levelup.SetActive(false);
		}
		
		yield return null;
	}
	
	// 보상받는 애니메이션이 진행중일시 스킵하여 보상 받게 함
	public void PrintAll() {
		// Skip runs once; later calls are ignored.
		if(!_isComplete) {
			// 보상받는 코루틴 강제로 못 움직이게 함
			StopCoroutine("PrintClear");
			gold.text = Data.Gold.ToString();
			
			cardContainer.alpha = 1.0f;
			rune.alpha = 1.0f;
			item.alpha = 1.0f;
			matirial.text = Data.guildMaterialCount.ToString(); 
			
			// 보상받는 순서가 끝났음
			_isComplete = true;
		}
	}
}
