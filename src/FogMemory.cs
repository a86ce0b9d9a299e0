/*
 * Holds inspector references to a fog object and three name objects, with no behaviour of its own.
 */
using UnityEngine;

public class FogMemory : MonoBehaviour {

	public GameObject fog;
	public GameObject lname,rname,cname;
}
