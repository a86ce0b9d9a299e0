/*
 * Destroys its GameObject once more than 2.5 seconds of frame time have built up since the
 * component started updating.
 */
using UnityEngine;

public class GuildBattleTestAnimDestroyer : MonoBehaviour {

	private float time;

	private void Update () {
		time += Time.deltaTime;

		if (time > 2.5f) {
			Destroy(this.gameObject);
		}
	}
}//class
