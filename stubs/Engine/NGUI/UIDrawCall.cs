// Stand-in for NGUI (UIDrawCall): a batch of widgets drawn at one render queue.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public int renderQueue { get; set; }
}
