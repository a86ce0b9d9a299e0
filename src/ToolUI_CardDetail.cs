/*
 * Component with empty Start and Update, doing nothing at run time.
 */
using UnityEngine;

public class ToolUI_CardDetail : MonoBehaviour {

    void Start () {
	    
	}
	
	void Update () {
	
	}
}
