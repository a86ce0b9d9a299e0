/*
 * Plays the stage clear celebration. ClearEffectOn starts two endless coroutines. The first waits
 * a second and spawns the clear effect plus the optional salt object. Both coroutines then keep
 * spawning a random firework at a random spot, parenting it here, playing its animation once and
 * destroying it after their own delay. StopFirework ends both loops.
 */
using UnityEngine;
using System.Collections;

public class ClearEffect : MonoBehaviour {

	public GameObject ClearrrrrEffect;
	public GameObject Firework;
    public GameObject salt;

    public GameObject[] effect;
    public float fireworkDelay1; // 첫 번째 폭죽 루프의 딜레이
    public float fireworkDelay2; // 두 번째 폭죽 루프의 딜레이

	public void ClearEffectOn() {
        // 두 개의 폭죽 루프를 시작함
        StartCoroutine("bombMaker");
        StartCoroutine("bombMaker1");
    }

	public void StopFirework() {
		// 폭죽 멈출 시 사용하는 코드
		StopAllCoroutines();
	}

	IEnumerator bombMaker() {
		yield return new WaitForSeconds(1);

        Instantiate(ClearrrrrEffect);

        if(salt != null) {
            Instantiate(salt);
        }

		while(true){
			// Random.Range with int arguments excludes the maximum, so fire is 0 to 2 and effect
			// needs at least three entries; x runs from -640 to 640 and y from -320 to 320.
			int fire = Random.Range(0, 3);
            GameObject eff1 = Instantiate(effect[fire], new Vector3(Random.Range(-640, 641), Random.Range(-320, 321), 0), new Quaternion(0, 0, 0, 0)) as GameObject;
            eff1.transform.parent = gameObject.transform;
            // The local position after parenting is scaled down, so a local x of 500 becomes 5.
            eff1.transform.localPosition = new Vector2(eff1.transform.localPosition.x * 0.01f, eff1.transform.localPosition.y * 0.01f);
            eff1.GetComponentInParent<SkeletonAnimation>().state.AddAnimation(0, "animation", false, 0);
            yield return new WaitForSeconds(fireworkDelay1);
            Destroy(eff1);
        }
	}
    IEnumerator bombMaker1() {
        yield return new WaitForSeconds(0.35f);
        while(true) {
            int fire = Random.Range(0, 3);
            GameObject eff2 = Instantiate(effect[fire], new Vector3(Random.Range(-640, 641), Random.Range(-320, 321), 0), new Quaternion(0, 0, 0, 0)) as GameObject;
            eff2.transform.parent = gameObject.transform;
            eff2.transform.localPosition = new Vector2(eff2.transform.localPosition.x * 0.01f, eff2.transform.localPosition.y * 0.01f);
            eff2.GetComponentInParent<SkeletonAnimation>().state.AddAnimation(0, "animation", false, 0);
            yield return new WaitForSeconds(fireworkDelay2);
            Destroy(eff2);
        }
    }
}
