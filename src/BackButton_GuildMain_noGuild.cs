/*
 * At start, caches the LoadingGauge_Menus of the active object named "bottom (menu)"; Find returns
 * null when no such object is active.
 */
using UnityEngine;

public class BackButton_GuildMain_noGuild : MonoBehaviour {
    
    //表示　OTHERS - PC.pdf 5
	private LoadingGauge_Menus loadScript;
	
	//BUTTONのLOAD処理を追加
	AsyncOperation loadScene;
    
	void Start ()   
    {
		//セーブデータ(主にロードに使われるスクリプト)
		loadScript = GameObject.Find("bottom (menu)").GetComponent<LoadingGauge_Menus>();
	}
	
    public void Touched_BackButton () 
    {	
	}
}
