// Stand-in for NGUI (UIAtlas): an atlas asset; art is blank here, so it holds nothing.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
