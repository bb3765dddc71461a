/*
 * Swaps the name suffix of every listed sprite, "_ja" to "_en" when the stored isEnglish flag is 1
 * and "_en" to "_ja" otherwise.
 */
using UnityEngine;

public class LanguageControll : MonoBehaviour {

	public UISprite[] spr;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetLanguage(){
		int isEnglish = PlayerPrefs.GetInt("isEnglish");
		string oldSuffix,newSuffix;
		if(isEnglish == 1){
			oldSuffix = "_ja";
			newSuffix = "_en";
		}else{
			oldSuffix = "_en";
			newSuffix = "_ja";
		}
		for(int i = 0;i < spr.Length;i++){
			string sprname =spr[i].spriteName ;
			// Replace changes every occurrence, and a name without the old suffix is left
			// unchanged; a missing isEnglish key reads as 0.
			sprname = sprname.Replace(oldSuffix,newSuffix);
			spr[i].spriteName =sprname;
		}
	}
}
