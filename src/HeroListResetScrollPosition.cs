/*
 * Declares a MonoBehaviour with no members or behavior.
 */
using UnityEngine;

public class HeroListResetScrollPosition : MonoBehaviour {

}
