/*
 * Runs the title menu. It switches between the main, difficulty, settings and credit panels, and
 * refreshes each panel's sprite language through SendMessage when it is shown. It plays a press
 * sound when sound is on. The optional ad manager is driven from here. Choosing a difficulty
 * stores its name under the "Difficulty" preference and loads the "Opening" scene.
 */
using UnityEngine;

public class SystemManager : MonoBehaviour {

	public GameObject MainMenu;
	public GameObject Difficulty;
	public GameObject Settings;
	public GameObject Credit;
	public GameObject [] SettingButtons;

	public GameObject PressSE;
	public GameObject BGM;

	adManager admanager;

	public GameObject OtherAppsObject;
	// Use this for initialization
	void Start () {
		// Sets the time scale back to 1 when this scene starts, so time-scaled motion and timers
		// run normally in the menu.
		Time.timeScale =1;
		GameObject ad = GameObject.Find("AdManager");
		// The ad manager is optional; every use of it below is guarded by a null check.
		if(null != ad){
		admanager = ad.GetComponent<adManager>();
		}

		BGM = GameObject.Find("BGM");
		// Music is disabled only when isSoundOff is 1; a missing key reads as 0, so the music
		// keeps playing.
		if(1 == PlayerPrefs.GetInt("isSoundOff")){
			GameObject.Find("BGM").SetActive(false);
		}
		// SendMessage calls SetLanguage on every component of the panel object that defines it,
		// such as LanguageControll.
		MainMenu.SendMessage("SetLanguage");

		if(null != admanager){
			admanager.RequestFullScreenAd();
			admanager.ShowFullScreenAd();
			admanager.ShowBannerAd();
			admanager.visibleIconAd();
		}

		OtherAppsObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void UsePressSE(){
		if(0 == PlayerPrefs.GetInt("isSoundOff")){
			// Spawns a fresh copy of the press-sound prefab on each press.
			Instantiate(PressSE);
		}
	}

	public void StartMainGame(){
		MainMenu.SetActive(false);
		Difficulty.SetActive(true);
		Difficulty.SendMessage("SetLanguage");
		UsePressSE();

	}
	public void ToSettings(){
		MainMenu.SetActive(false);
		Settings.SetActive(true);
		Settings.SendMessage("SetLanguage");
		for(int i = 0;i < SettingButtons.Length;i++){
			// Each settings button is told to update its sprite to its current state when the
			// panel opens.
			SettingButtons[i].SendMessage("ChangeSpriteToState");
		}
		UsePressSE();
	}

	/// <summary>
	/// The five difficulty handlers differ only in the stored string, which must match the names
	/// that Maid and MaidManager compare gm.diff against.
	/// </summary>
	public void Easy(){
		if(admanager){
			admanager.HideBannerAd();
			admanager.invisibleIconAd();

		}
		MainMenu.SetActive(false);
		UsePressSE();
		PlayerPrefs.SetString("Difficulty","Easy");
		// The banner and icon ads are hidden above before the scene change.
		Application.LoadLevel("Opening");

	}
	public void Normal(){
		if(admanager){
			admanager.HideBannerAd();
			admanager.invisibleIconAd();
		}
		MainMenu.SetActive(false);
		UsePressSE();
		PlayerPrefs.SetString("Difficulty","Normal");
		Application.LoadLevel("Opening");
	}
	public void Hard(){
		if(admanager){
			admanager.HideBannerAd();
			admanager.invisibleIconAd();
		}
		MainMenu.SetActive(false);
		UsePressSE();
		PlayerPrefs.SetString("Difficulty","Hard");
		Application.LoadLevel("Opening");
	}
	public void VeryHard(){
		if(admanager){
			admanager.HideBannerAd();
			admanager.invisibleIconAd();
		}
		MainMenu.SetActive(false);
		UsePressSE();
		PlayerPrefs.SetString("Difficulty","VeryHard");
		Application.LoadLevel("Opening");
	}
	public void ExHard(){
		if(admanager){
			admanager.HideBannerAd();
			admanager.invisibleIconAd();
		}
		MainMenu.SetActive(false);
		UsePressSE();
		PlayerPrefs.SetString("Difficulty","ExHard");
		Application.LoadLevel("Opening");
	}
	
	public void ToMenu(){
		UsePressSE();
		// Returning to the menu hides all three sub-panels, whichever one was open.
		MainMenu.SetActive(true);
		Settings.SetActive(false);
		Difficulty.SetActive(false);
		Credit.SetActive(false);
		MainMenu.SendMessage("SetLanguage");
	}

	public void OtherApp(){
		if(admanager){
			// Opens the ad manager's offer wall, and does nothing without an ad manager.
			admanager.ShowOfferWall();
		}
	}

	public void PressCredit(){
		UsePressSE();
		MainMenu.SetActive(false);
		Credit.SetActive(true);
		Credit.SendMessage("SetLanguage");
	}
}
