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
		int ejapan = PlayerPrefs.GetInt("isEnglish");
		string jajp,enen;
		// isEnglish 1 turns every "_ja" in sprite names into "_en"; any other value does the
		// reverse.
		if(ejapan == 1){
			jajp = "_ja";
			enen = "_en";
		}else{
			jajp = "_en";
			enen = "_ja";
		}
		for(int i = 0;i < spr.Length;i++){
			string sprname =spr[i].spriteName ;
			sprname = sprname.Replace(jajp,enen);
			spr[i].spriteName =sprname;
		}
	}
}
