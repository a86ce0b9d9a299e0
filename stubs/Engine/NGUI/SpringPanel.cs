// Stand-in for NGUI (SpringPanel): springs a panel's local position toward target, moving its clip
// offset the other way so the clipped view stays put, and turns itself off on arrival.
using System;
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null)
		{
			sp = go.AddComponent<SpringPanel>();
		}
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Vector3 before = transform.localPosition;
		float t = 1f - (float)Math.Exp(-strength * Time.unscaledDeltaTime);
		Vector3 after = Vector3.Lerp(before, target, t);
		bool arrived = Vector3.SqrMagnitude(after - target) < 0.01f;
		if (arrived)
		{
			after = target;
		}
		transform.localPosition = after;

		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector2 clip = panel.clipOffset;
			clip.x -= after.x - before.x;
			clip.y -= after.y - before.y;
			panel.clipOffset = clip;
		}
		if (arrived)
		{
			enabled = false;
		}
	}
}
