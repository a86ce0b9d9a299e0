/*
 * Scales the object so its width becomes XMaxSize percent of the screen width, on Awake and on
 * each physics step unless calulateStartOnly is set.
 */
using UnityEngine;

public class XScaleModifayer : MonoBehaviour 
{
	public bool scaleDownOnly;
	public bool calulateStartOnly;
	public float XMaxSize = 10f; //% between 1-100
	
	void Awake()
	{
        Calculate();
	}
	void FixedUpdate()
	{
		if(!calulateStartOnly)
			Calculate();
	}

    public void Calculate()
    {
        Rect objectBounds = PreviewScreenUtil.getObjectBounds(gameObject);
        
        float _XMaxSize = Screen.width / 100.0f * XMaxSize;
        if (objectBounds.width < _XMaxSize && scaleDownOnly) return;
        
        // For example, a 1000-wide screen with XMaxSize 10 gives a target of 100, and a width of
        // 200 gives a factor of 0.5, applied to all axes.
        float xScale = _XMaxSize / objectBounds.width;
        transform.localScale *= xScale;
    }
 
}
