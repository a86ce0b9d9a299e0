using UnityEngine;
using System.Collections;
using System.Collections.Generic;



/// <summary>
/// Same as SpriteGrayScaleChanger, but it never caches a UITexture, and greyed labels become grey
/// instead of white.
/// </summary>
public class SpriteGrayScaleChanger_forScrollviewItem : MonoBehaviour {
	// 데이터 컨테이너
	private GrayScaleAtlasContainer AtlasData;
	// 원래 아틀라스 => SetGrayscale -> ResetColor 순으로 호출되었을때 원래 아틀라스 유지하기 위함.
	private UIAtlas originalAtlas;
	// 원래 라벨 컬러 => SetGrayscale -> ResetColor 순으로 호출되었을때 원래 라벨컬러 유지하기 위해
	private Color originalUILabelColor;
	// 원래 이펙트 컬러 => SetGrayscale -> ResetColor 순으로 호출되었을때 이펙트 컬로 유지하기 위해
	private Color originalUILabelEffectColor;
	
	// 현재 이미지 UISprite인지 체크
	private UISprite spriteComponent;
	// 현재 라벨이 UILabel인지 체크	
	private UILabel uilabelComponent;
	
	private UI2DSprite ui2dSprite;
	
	private UITexture uitextureComponent;
	
	// UIAtlas 저장 속성
	public UIAtlas OriginalAtlas { get; set; }
	// 라벨 컬러 저장 속성
	public Color OriginalUILabelColor { get; set; }
	// Label 아래 그리는 이펙트 컬러 저장 속성
	public Color OriginalUILabelEffectColor { get; set; }
	
	// nullPointerException 막기 위해 숫자 애매하게
	private Color nullColor = new Color32(12,232,61,87);
	
	void Awake()
	{
		// Assumes a GrayscaleAtlasContainer object exists when Awake runs; otherwise this line
		// throws.
		AtlasData = GameObject.Find ("GrayscaleAtlasContainer").GetComponent<GrayScaleAtlasContainer>();
		
		originalAtlas = null;
		originalUILabelColor = nullColor;
		StartCoroutine("SetOriginalValueCo");
	}
	
	IEnumerator SetOriginalValueCo()
	{
		yield return new WaitForSeconds(0.1f);
		if(originalAtlas == null && originalUILabelColor == nullColor)
		{
			SetOriginalValue();
		}
	}
	
	public void SetGrayscale()
	{
		// texture인지 체크
		if (uitextureComponent)
		{
			uitextureComponent.shader = AtlasData.GrayscaleShader;
		}
		// Covers a call that comes before the delayed capture; that capture then keeps these
		// values.
		if(originalAtlas == null && originalUILabelColor == nullColor)
		{
			// AWAKE에서 못한 부분을 갱신
			SetOriginalValue();
		}
		
		if(spriteComponent != null)
		{
			// Looks up from originalAtlas so repeated calls all map from the same source atlas.
			spriteComponent.atlas = AtlasData.GetGrayscaleAtlas(originalAtlas);
		}
		else
		{
			// nothing
		}		
		
		// 이미지가 라벨인지 체크, 색상변경(라벨은 Atlas가 없다.)
		if(uilabelComponent != null)
		{
			// Grey, not white, so greyed labels also look dimmed in this variant.
			uilabelComponent.color = Color.gray;
			uilabelComponent.effectStyle = UILabel.Effect.None;
			
		}
		else
		{
			//nothing
		}
		
		// Grayscaled된 언락 아이콘에 붙어 있는 ui2dsprite 의 색상을 100,100,100,100으로 주어 좀 더 어둡게 한다.
		// 원래 ui2dsprite가 붙어있지 않은 좀 어두워보이는 풀언락 했을때와 비슷하게 처리하기 위함.
		if (ui2dSprite != null)
		{
			ui2dSprite.color = new Color32(100,100,100,100);
		}
	}
	
	/// <summary>
	/// There is no shader reset here, because this variant never sets a UITexture shader.
	/// </summary>
	public void ResetColor()
	{
		if(originalAtlas == null && originalUILabelColor == nullColor)
		{
			// AWAKE에서 못한 부분을 갱신
			SetOriginalValue();
		}
		
		if(spriteComponent != null && originalAtlas != spriteComponent.atlas)
		{
			spriteComponent.atlas = AtlasData.GetOriginalAtlas(originalAtlas);
		}
		else
		{
			// nothing
		}
		
		if(uilabelComponent != null)
		{
			uilabelComponent.color = originalUILabelColor;
			// Always restores Outline8; the effect style in use before greying is not saved.
			uilabelComponent.effectStyle = UILabel.Effect.Outline8;
			
		}
		else
		{
			// nothing
		}
		
		// grayscale된 심볼에 원래 애들에 들어갔던 2dsprite가 들어가 있어서 해당 값을 초기화 해줌
		if (ui2dSprite != null)
		{
			ui2dSprite.color = Color.white;
		}
	}
	
	void SetOriginalValue()
	{
		uilabelComponent = null;
		originalAtlas = null;
		// Left null on purpose, so the shader branch in SetGrayscale never runs for this class.
		uitextureComponent = null;
		
		spriteComponent = this.gameObject.GetComponent<UISprite>();
		uilabelComponent = gameObject.GetComponent<UILabel>();
		ui2dSprite = this.gameObject.GetComponent<UI2DSprite>();
		
		// 원래 아틀라스 저장
		if (spriteComponent)
		{
			originalAtlas = spriteComponent.atlas;
		}
		
		// 원래 라벨 저장
		if(uilabelComponent != null)
		{
			originalUILabelColor = uilabelComponent.color;
			originalUILabelEffectColor = uilabelComponent.effectColor;
		}
		else
		{
			originalUILabelColor = Color.white;
			originalUILabelEffectColor = Color.white;
		}
	}
}
