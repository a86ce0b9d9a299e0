// Stand-in for NGUI (UIDragScrollView): lets dragging this object scroll a scroll view; nothing is
// dragged here, so it holds only its enabled flag.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
