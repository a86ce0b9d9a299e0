/*
 * Scrolling card display. Every FixedUpdate it sets draw depth from the card's distance to world x
 * 0, and when x changes it dims and shrinks the card the farther it moves out. Cards past x 20
 * jump left by 40, and cards past -16 jump right by 40. spinRoulette moves the card left at a
 * changing speed and, once it is slow, the trigger card notifies the root.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class setScaleCharacterCard : MonoBehaviour {

	float pastLocalx;
	float Localx;
	float borderPosition;
	public bool triggerTexture;

	void Awake () {
		pastLocalx = 0;
		borderPosition = 6f;
	}
	
	void FixedUpdate () {
		// Depth bands: |x| up to 1 gives 50, up to 3 gives 40, up to 5 gives 30, else 20; NGUI
		// draws higher depth on top.
		if (base.transform.position.x <= 1 && base.transform.position.x >= -1) {
			//センター付近のカードの奥行きを前に持ってきます
			gameObject.GetComponent<UITexture>().depth = 50;
		} else if (base.transform.position.x <= 3 && base.transform.position.x > 1 || base.transform.position.x < -1 && base.transform.position.x >= -3) {
			gameObject.GetComponent<UITexture>().depth = 40;
		} else if (base.transform.position.x < -3 && base.transform.position.x >= -5 || 
			       base.transform.position.x <= 5 && base.transform.position.x > 3) {
			gameObject.GetComponent<UITexture>().depth = 30;
		} else {
			gameObject.GetComponent<UITexture>().depth = 20;
		}

        Localx = gameObject.transform.position.x;
        // Saturation and scale are only recomputed when x has moved since the last step.
        if (pastLocalx != Localx) {
            ChangeSaturation(Localx);
            ChangeScale(Localx);
        }
        pastLocalx = Localx;

		if (base.gameObject.transform.position.x > 20f) {
			ChangePosition(true);
        } 
		else if (base.gameObject.transform.position.x < -16f) {
			ChangePosition(false);
        }
	}

    void ChangeSaturation (float position)
    {
        if (Mathf.Abs(position) < borderPosition - 2){
            // Applies only for |x| below 4; x 2 gives 255 - 100 = 155 in each color channel.
            float tempSaturation = 255 - (Mathf.Abs(position) * 50);
            GetComponent<UITexture>().color = new Color32((byte)tempSaturation, (byte)tempSaturation, (byte)tempSaturation, 255);
        }  
    }
    
    void ChangeScale (float position)
    {
        if (Mathf.Abs(position) < borderPosition){ 
            // Applies for |x| below 6; x 2 gives a scale of 0.8.
            float tempScale = 1 - (Mathf.Abs(position) * 0.1f);
            gameObject.transform.localScale = new Vector3(tempScale, tempScale, 1);
        }      
    }
    
	void ChangePosition (bool direction)
    {
        if (direction) {
            float newX = gameObject.transform.position.x - 40f;
            gameObject.transform.position = new Vector3(newX, -0.7f, 0);
        }
        else {
            float newX = gameObject.transform.position.x + 40f;
            gameObject.transform.position = new Vector3(newX, -0.7f, 0);
        }
    }

    public void spinRoulette ()
    {
        StartCoroutine("spinR");
    }

    
    IEnumerator spinR ()
    { 
        float startSpeed = 1;
        float SpeedFactor = 4;
        // Speed first rises while SpeedFactor is positive (1 becomes about 1.04 after one step),
        // then falls once it turns negative.
        while (startSpeed > 0){
            Debug.Log(startSpeed);
            transform.Translate(Vector3.left * Time.deltaTime * startSpeed * 5);
            yield return new WaitForSeconds(0.01f);
            if (startSpeed < 0.5f) {
                SpeedFactor -= 0.005f;
            } else if (startSpeed < 1.0f) {
                SpeedFactor -= 0.015f;
            }else{
                SpeedFactor -= 0.04f;
            }
            startSpeed += SpeedFactor * 0.01f;
            // Stops once speed drops below 0.2, before the loop condition would reach 0, and
            // notifies the root.
            if (startSpeed < 0.2f) {
                CenterTextureOnCentered();
                break;
            }			
        }
    }
    
    public void CenterTextureOnCentered ()
    {
		if(triggerTexture){
			transform.root.BroadcastMessage("TextureOnCentered");
		} 
    }

}
