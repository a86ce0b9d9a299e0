using UnityEngine;
using System.Collections;

// 스테이지 InGame에서 클리어 스테이지의 정보를 출력시키는 클래스
public class ClearPrintLabel : MonoBehaviour {
	// 보상품에 대한 정보
	RootingData Data;

	/// <summary>
	/// Number of steps a counter takes to reach its total; each step adds total / gradientTime, so
	/// 1000 gold with gradientTime 50 rises by 20 per tick. Zero makes the step infinite and the
	/// counter jumps straight to the total.
	/// </summary>
	public float gradientTime;
	
	// 보상품 표시되는 것들리스트
	// 골드
	public UILabel gold;
	// 경험치
	public UILabel exp;
	// 경험치 게이지
	public UITexture expGauge;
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
		
		// 경험치 게이지
		expGauge.fillAmount = Data.currentExpPercentage;
		// 획득한 애완동물이 있다면
		if( data.EarnMonsterCardId != "0") {
			// 해당하는 ID 스프라이트를 불러옴
			monsterCard.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Square_Small, Data.EarnMonsterCardId);
			// 애완동물 정보 패널 비활성화
			noPet.SetActive(false);
		}
		// Runs only when a pet was earned; an attribute outside the five listed cases leaves the
		// frame texture unchanged.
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
		// Started by name so PrintAll can stop it with StopCoroutine("PrintClear"); a
		// delegate-started coroutine would not be stopped by the string overload.
		StartCoroutine("PrintClear");
	}
	
	// 보상받는 코루틴
	IEnumerator PrintClear() {
		// The counter may overshoot the total on its last step, so the exact value is written
		// after the loop.
		float tempGold = 0;
		// 획득한 골드만큼 돔
		while(tempGold < Data.Gold) {
			tempGold += (Data.Gold / gradientTime);
			// 콤마가 찍혀서 출력됨
			gold.text = tempGold.ToString("N0");
			// WaitForSeconds shorter than a frame still waits at least one frame, so the count-up
			// speed follows the frame rate.
			yield return new WaitForSeconds(0.005f);
		}
		// 짜투리 처리
		gold.text = Data.Gold.ToString();
		yield return new WaitForSeconds(0.1f);
		
		float tempExp = 0;
		// 획득한  경험치만큼 돔
		while(tempExp < Data.exp) {
			tempExp += Data.exp / gradientTime;
			exp.text = tempExp.ToString("N0");
			yield return new WaitForSeconds(0.005f);
		}
		// 짜투리 처리
		exp.text = Data.exp.ToString();
		yield return new WaitForSeconds(0.1f);

		// 레벨업횟수만큼 +=0.01f, 게이지가 참
		int levelupLoopCount = Data.levelupCount;
		// Each pass adds 1% to the gauge; reaching full counts one level, resets the bar to empty
		// and pauses 0.7 s so the level-up pop can play before the next fill.
		while(levelupLoopCount > 0) {
			expGauge.fillAmount += 0.01f;
			yield return new WaitForSeconds(0.003f);

			// 게이지가 참
			if(expGauge.fillAmount >= 1) {
				levelupLoopCount--;
				expGauge.fillAmount = 0;
				// 레벨업 애니메이션 시작
				StartCoroutine("LevelUpAnimation");
				yield return new WaitForSeconds(0.7f);
			}
		}
		// 현재경험치 까지 +=0.01f
		while(expGauge.fillAmount < Data.earnedPercentageExp) {
			expGauge.fillAmount += 0.01f;
			yield return new WaitForSeconds(0.005f);
		}
		// 짜투리 처리
		expGauge.fillAmount = Data.earnedPercentageExp;
		yield return new WaitForSeconds(0.1f);
		
		// 획득한 펫이 있다면
		if(Data.EarnMonsterCardId != "0") {
			// 카드 컨테이너에 +=0.015f
			while(cardContainer.alpha < 1.0f) {
				// Steps of 0.015 reach 1 after 67 ticks, overshooting slightly, hence the clamp
				// below.
				cardContainer.alpha += 0.015f;
				yield return new WaitForSeconds(0.005f);
			}
			// 짜투리 처리
			cardContainer.alpha = 1.0f;
		}else {
			// 정보창 +=0.015f
			while(noPet.GetComponent<UILabel>().alpha < 1.0f) {
				// This fade has no clamp afterwards, so the label may stay a little below or above
				// full alpha.
				noPet.GetComponent<UILabel>().alpha += 0.015f;
				yield return new WaitForSeconds(0.005f);
			}
		}
		
		// 획득한 룬이 있다면
		if(Data.EarnRuneId != "0") {
			while(rune.alpha < 1.0f) {
				rune.alpha += 0.015f;
				yield return new WaitForSeconds(0.005f);
			}
			// 짜투리 처리
			rune.alpha = 1.0f;
		}else {
			while(noRune.GetComponent<UILabel>().alpha < 1.0f) {
				noRune.GetComponent<UILabel>().alpha += 0.015f;
				yield return new WaitForSeconds(0.005f);
			}
		}
		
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
			// Stops any earlier run of the same named tween so back-to-back level-ups restart from
			// the tiny scale instead of fighting each other.
			iTween.StopByName("levelup");
			Hashtable hash = new Hashtable();
			hash.Add("name","levelup");
			hash.Add("scale",new Vector3(1.5f,1.5f,1.0f));
			hash.Add("time",0.4f);
			hash.Add("easetype", iTween.EaseType.easeOutElastic);

			// 커짐
			iTween.ScaleTo(levelup, hash);
			
			// Waits past the 0.4 s tween before hiding the image so the elastic pop finishes.
			yield return new WaitForSeconds(0.5f);
			
			// 레벨업 이미지 비활성화
			levelup.SetActive(false);
		}
		
		yield return null;
	}
	
	// 보상받는 애니메이션이 진행중일시 스킵하여 보상 받게 함
	public void PrintAll() {
		// Only skips once; after the coroutine ends or a skip has run, further calls do nothing.
		if(!_isComplete) {
			// 보상받는 코루틴 강제로 못 움직이게 함
			StopCoroutine("PrintClear");
			gold.text = Data.Gold.ToString();
			exp.text = Data.exp.ToString();
			expGauge.fillAmount = Data.earnedPercentageExp;
			
			cardContainer.alpha = 1.0f;
			rune.alpha = 1.0f;
			// The no-pet and no-rune labels are not touched here, so they keep whatever alpha the
			// fade had reached.
			item.alpha = 1.0f;
			matirial.text = Data.guildMaterialCount.ToString(); 
			
			// 보상받는 순서가 끝났음
			_isComplete = true;
		}
	}
}
