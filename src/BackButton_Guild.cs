/*
 * Back button that loads the Lobby scene by name.
 */
using UnityEngine;

public class BackButton_Guild : MonoBehaviour {
    
	//次のシーンに遷移する．
    public void Touched_BackButton () 
    {			
		Application.LoadLevel("Lobby");
    }
}
