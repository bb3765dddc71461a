using UnityEngine;
using System.Collections;

public class GoTomenu : MonoBehaviour {

	public GameObject English;

	// Use this for initialization
	void Start () {
	
		if(PlayerPrefs.GetInt("isEnglish") == 1)
		{
			English.SetActive (true);
		}
	
		StartCoroutine ("LoadMenu");
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator LoadMenu()
	{
		// Keeps this screen up for three seconds, then loads the menu scene.
		yield return new WaitForSeconds (3);

		Application.LoadLevel ("ui");
	}
}
