// Stand-in for NGUI (UICenterOnChild): on a scroll view's content, centers the view on a child by
// springing the panel, remembers that child and calls onCenter with it. On Start and on each later
// enable it centers on the active child nearest the view's center.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public OnCenterCallback onCenter;

	GameObject mCenteredObject;
	bool mStarted;

	public GameObject centeredObject
	{
		get { return mCenteredObject; }
	}

	void Start()
	{
		mStarted = true;
		Recenter();
	}

	void OnEnable()
	{
		if (mStarted)
		{
			Recenter();
		}
	}

	public void Recenter()
	{
		UIScrollView view = FindView();
		UIPanel panel = view != null ? view.GetComponent<UIPanel>() : null;
		Transform closest = null;
		float min = float.MaxValue;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy)
			{
				continue;
			}
			float d = Vector3.SqrMagnitude(panel != null ? InPanel(panel, t) - RestingCenter(panel) : t.position - transform.position);
			if (d < min)
			{
				min = d;
				closest = t;
			}
		}
		if (closest != null)
		{
			CenterOn(closest);
		}
	}

	public void CenterOn(Transform target)
	{
		UIScrollView view = FindView();
		UIPanel panel = view != null ? view.GetComponent<UIPanel>() : null;
		if (target != null && panel != null)
		{
			Vector3 offset = InPanel(panel, target) - ViewCenter(panel);
			if (view.movement == UIScrollView.Movement.Horizontal)
			{
				offset.y = 0f;
			}
			if (view.movement == UIScrollView.Movement.Vertical)
			{
				offset.x = 0f;
			}
			offset.z = 0f;
			SpringPanel.Begin(panel.gameObject, panel.transform.localPosition - offset, springStrength);
		}
		mCenteredObject = target != null ? target.gameObject : null;
		if (onCenter != null)
		{
			onCenter(mCenteredObject);
		}
	}

	// The scroll view at or above this object; without one, centering only picks the child.
	UIScrollView FindView()
	{
		for (Transform t = transform; t != null; t = t.parent)
		{
			UIScrollView view = (UIScrollView)Components.First(t.gameObject, typeof(UIScrollView));
			if (view != null)
			{
				return view;
			}
		}
		return null;
	}

	// The view's center in the panel's space.
	static Vector3 ViewCenter(UIPanel panel)
	{
		return new Vector3(panel.clipOffset.x, panel.clipOffset.y, 0f);
	}

	// Where the view's center will rest once a running spring arrives.
	static Vector3 RestingCenter(UIPanel panel)
	{
		SpringPanel spring = (SpringPanel)Components.First(panel.gameObject, typeof(SpringPanel));
		if (spring != null && spring.enabled)
		{
			return ViewCenter(panel) + panel.transform.localPosition - spring.target;
		}
		return ViewCenter(panel);
	}

	// Where t sits in the panel's own space.
	static Vector3 InPanel(UIPanel panel, Transform t)
	{
		Vector3 p = Vector3.zero;
		for (; t != null && t != panel.transform; t = t.parent)
		{
			p = t.localRotation * Vector3.Scale(t.localScale, p) + t.localPosition;
		}
		return p;
	}
}
