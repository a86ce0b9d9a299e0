/*
 * Enlarges the scroll bar thumb's BoxCollider to at least minimumColliderX by minimumColliderY,
 * keeping any larger size.
 */
using UnityEngine;

[RequireComponent(typeof(UIScrollBar))]

public class CommonScrollBarColliderModifier : MonoBehaviour {

    UIScrollBar ScrollBarComponent;
    Vector3 ColliderSize;
    BoxCollider ColliderComponent;
    public float minimumColliderX = 100.0f;
    public float minimumColliderY = 100.0f;

	void Start () {
        ScrollBarComponent = GetComponent<UIScrollBar>();
        ColliderComponent = ScrollBarComponent.foregroundWidget.gameObject.GetComponent<BoxCollider>();
        ChangeSize();
	}

    public void ChangeSize()
    {
        // Resizing runs 0.05 s later, not at once, so call ChangeSize after the thumb changes;
        // e.g. a 40 x 300 collider becomes 100 x 300 with the defaults.
        Invoke("ChangeColliderSize", 0.05f);
    }

    void ChangeColliderSize()
    {
        ColliderSize = ColliderComponent.size;

        if (ColliderSize.x < minimumColliderX)
            ColliderSize.x = minimumColliderX;
        if (ColliderSize.y < minimumColliderY)
            ColliderSize.y = minimumColliderY;

        ColliderComponent.size = ColliderSize;
    }
}
