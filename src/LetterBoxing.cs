using UnityEngine;

[RequireComponent (typeof (Camera))]
public class LetterBoxing : MonoBehaviour {
	#region 상수
	/// <summary>

	/// 카메라가 보여줘야 하는 기준 화면 비율 입니다. (Aspect = 가로 / 세로)
	/// 특정 오브젝트가 카메라를 통해 어떻게 보여질지 고려 해보았을때, 
	/// 너비/높이가 보여지는 방식이 알기 쉬워서, 가로/세로를 해주었습니다.
	/// 즉 보여져야 하는 기준 화면비가 4:3이라면 상수는
	/// 4 / 3 = 1.333... = NORMAL_ASPECT 입니다.
	/// 씬에서 일관되게 설정 정해져 있다면,
	/// this.camera.aspect 를 활용해도 좋습니다.
	/// </summary>
	private const float NORMAL_ASPECT = 4f / 3f;

	/// <summary>
	/// 가로가 세로보다 더 긴 (와이드) 화면 비율 16:10 입니다.
	/// </summary>
	private const float COMPUTER_WIDE_ASPECT = 16f / 10f;
	
	/// <summary>
	/// float 의 비교 연산시에는 Epsilon 을 활용하는게 좋습니다.
	/// 참고: http://en.wikipedia.org/wiki/Machine_epsilon	
	/// </summary>
	private const float EPSILON = 0.01f;
	
	#endregion

	// Use this for initialization
	void Start () {
		float currAspect = (float)Screen.width / (float)Screen.height;

		// Only screens within 0.01 of 4:3 are letterboxed, with a viewport 0.888 tall between
		// 0.056 bars (0.056 + 0.888 + 0.056 = 1). Other aspects keep the full viewport.
		if ( Mathf.Abs (currAspect - NORMAL_ASPECT) < EPSILON ) {
			camera.rect = new Rect(0, 0.056f, 1f, 0.888f );
		}
		
	}
}
