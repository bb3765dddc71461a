using UnityEngine;

public class OrderSwap : MonoBehaviour {
	public Texture tex ;
	// Use this for initialization
	void Start () {
	// The English texture replaces the default only when the stored language is English.
	if(PlayerPrefs.GetInt("isEnglish") == 1)
		{
			this.gameObject.renderer.material.mainTexture = tex;

		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
