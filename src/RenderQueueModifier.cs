/*
 * After every Update, copies the target widget's draw-call render queue onto each child renderer's
 * material, adding one for FRONT and subtracting one for BACK. For example, a queue of 3000 gives
 * 3001 or 2999.
 */
using UnityEngine;

public class RenderQueueModifier : MonoBehaviour
{
	public UIWidget Target;
	public RenderType Type;

	private Renderer[] _renderers;
	private int _lastQueue;

	public enum RenderType
	{
		FRONT,
		BACK
	}

	void Start()
	{
		// Renderers are collected once, so children added later are not adjusted.
		_renderers = GetComponentsInChildren<Renderer>();
	}

	void LateUpdate()
	{
		if( null == Target || null == Target.drawCall )
			return;

		int targetQueue = Target.drawCall.renderQueue;

		targetQueue += (int)Type == (int)RenderType.FRONT ? 1 : -1;

		_lastQueue = targetQueue;

		foreach( Renderer r in _renderers )
		{
			r.material.renderQueue = _lastQueue;
		}
	}
}
