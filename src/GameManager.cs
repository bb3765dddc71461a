/*
 * Runs one play session from scene start to clear or game over. Start reads the difficulty from
 * PlayerPrefs to set the crystal count and the soul target, and the first Update asks
 * HorrorItemManager to mark items as souls. Each found soul goes through AddSoul until the target
 * is met, after which TryGoal at the goal item ends the run in GameClear. GameOver shows a display
 * and then waits for a tap before opening its panel. Pause, text reading and the session end all
 * freeze input through isControllable, Time.timeScale or isInGame, and isInGame lets only the
 * first of clear or game over take effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic ;


public class GameManager : MonoBehaviour {
  public GameObject MainPlayer ;
  public GameObject FirstHowToPlay ;
  public UILabel SoulLabel ;
  public UISprite checksprite ;
  public bool isInGame ;
  public int Soul = 0 ;
  public int MaxSoul = 0 ;
  
  public GameObject Black ;
  
  public bool isReadyToClear = false ;
  
  public GameObject ResultPanel ;
  public GameObject GameOverPanel ;
  public GameObject GameOverDisplay ;
  
  public GameObject[] RandomSound ;
  
  private HorrorItemManager him ;
  private MaidManager mm ;
  
  /********CRYSTAL*******/
  
  public UISprite CrystalDisplay ;
  public int Crystal ;
  
  /************DIFF********/
  
  public string diff  ;
  public GameObject BGM ;
  /********SE*********/
  public AudioSource WalkSE ;
  
  public GameObject ButtonSE ;
  public GameObject CrystalUseSE ;
  public GameObject PauseSE ;
  /*********AdManager******/
  
  private adManager admanager ;
  
  
  
  /********UI*************/
  public GameObject HowToPlayPanel ;
  public GameObject DualJoystick ;
  
  public UITexture HowToPlayTexture ;
  public Texture howtoplayenglish ;
  
  /*********SOUL_EFFECT****/
  public GameObject SoulEffect ;
  
  bool isSoulSet = false ;
  
  private float RandomSoundTimer = 0.0f ;
  /**************PAUSE*************/
  public bool isControllable = true ;
	public GameObject PausePanel ;
	
	/*********TIMER*******/
	public int FoundTime = 0 ;
	public float ClearTime = 0.0f ;
	
	
	/*******LABEL_ON_RESULT*****/
	public UILabel DifficultyLabel ;
	public UILabel FoundTimeLabel ;
	public UILabel ClearTimeLabel ;
	
	private bool isGameOverWait = false ;
	// Use this for initialization
	
	void Start () {
		// The ad object is optional, so every ad call below is guarded by a null check on
		// admanager.
		GameObject adm  = GameObject.Find("AdManager") ;
		if(adm)
		{
			admanager = adm.GetComponent<adManager>();
		}
		
		BGM = GameObject.Find("BGM") ;
		// An isSoundOff value of 1 means muted, and the same flag gates every sound effect spawned
		// in this class.
		if(PlayerPrefs.GetInt("isSoundOff") == 1)
		{
			GameObject.Find("BGM").SetActive(false) ;
		}
		
		him = GameObject.Find("ItemManager").GetComponent<HorrorItemManager>() ;
		mm = this.GetComponent<MaidManager>() ;
	  // StopTimeAndControll leaves timeScale at 0, and the scene loads in ResetGame and BackToHome
	  // do not restore it, so a fresh session must set it back to 1 here.
	  Time.timeScale = 1.0f ;
	  isInGame = true ;
	  
	  
	  
	  // Each difficulty pairs a crystal count with the number of souls needed, for example Normal
	  // gives 5 crystals and needs 7 souls. If the string matches none of them, MaxSoul stays 0
	  // and AddSoul(true) below marks the run ready to clear at once.
	  diff = PlayerPrefs.GetString("Difficulty") ;
	  if("Easy" == diff)
	  {
	     SetCrystal(7) ;
	     MaxSoul = 3 ;
	    GA.API.Design.NewEvent("Easy_Start", 1f);
	  }
	  else if("Normal" == diff)
	  {
	    SetCrystal(5) ;
	     MaxSoul = 7 ;
	  GA.API.Design.NewEvent("Normal_Start", 1f);
	  }
	  else if("Hard" == diff)
	  {
	     SetCrystal(3) ;
	    MaxSoul = 12 ;
	    	GA.API.Design.NewEvent("Hard_Start", 1f);
	  }
	  else if("VeryHard" == diff)
	  {
	  	SetCrystal(1) ;
	    MaxSoul = 7 ;
	    	GA.API.Design.NewEvent("VeryHard_Start", 1f);
	  }
	  else if("ExHard" == diff)
	  {
	  	SetCrystal(0) ;
	    MaxSoul = 4 ;
	    GA.API.Design.NewEvent("ExHard_Start", 1f);
	  }
	  
	  // English mode swaps the check button sprite and both how-to-play textures.
	  if(PlayerPrefs.GetInt("isEnglish") == 1)
	  {
		checksprite.spriteName = "investigate";
		HowToPlayTexture.mainTexture = howtoplayenglish;
		UITexture texs = FirstHowToPlay.GetComponent<UITexture>() ;
		texs.mainTexture = howtoplayenglish ;
	 }
	  
	  // In setup mode AddSoul counts nothing; it only writes the "0/N" label and checks readiness.
	  AddSoul(true) ;
	}
    
    public void DestroyFirstHowToPlay()
    {
    	  MainPlayer.SendMessage("EnableJoyStick") ;
    	  Destroy(FirstHowToPlay) ;
    }
	
   
    /// <summary>
    /// The sprite name is built from the count, for example "crystal5" or "cystal_en_5", so a
    /// sprite must exist for every value Crystal can take.
    /// </summary>
    public void SetCrystal(int num)
    {
      Crystal = num ;
      
      if(PlayerPrefs.GetInt("isEnglish") == 1)
	  {
      	CrystalDisplay.spriteName = "cystal_en_" + Crystal;
      }
      else
      {
      	CrystalDisplay.spriteName = "crystal" + Crystal;
      }
    }
  
  
  /// <summary>
  /// Increments Soul, spawns the soul effect under BackUI, and sets isReadyToClear once Soul
  /// reaches MaxSoul. On Normal the seventh soul turns the label into "7/7".
  /// </summary>
  public void AddSoul(bool isSetUp = false)
  {
    if(!isSetUp)
    {
      Soul++ ;
      NGUITools.AddChild(GameObject.Find("BackUI"), SoulEffect);
    }
    
    if(MaxSoul <= Soul)
    {
      isReadyToClear = true ;
    }
    SoulLabel.text = Soul + "/" + MaxSoul ;
  }
  
  /// <summary>
  /// Called when the goal item is checked, and does nothing until enough souls are held.
  /// </summary>
  public void TryGoal()
  {
    if(isReadyToClear)
    {
      GameClear() ;
    }
  }

	
	// Update is called once per frame
	void Update () 
	{
	  // Soul placement waits for the first Update so that HorrorItemManager.Start has already
	  // collected the items. The second argument is the number of items marked as souls, for
	  // example Easy places 18 souls when only 3 are needed.
	  if(!isSoulSet)
	  {
	    isSoulSet = true ;
	    if("Easy" == diff)
	    {
	      him.SetSoul(MaxSoul, 18) ;
	    }
	    else if("Normal" == diff)
	    {
	      him.SetSoul(MaxSoul, 10) ;
	    }
	    else if("Hard" == diff)
	    {
	      him.SetSoul(MaxSoul, 13) ; 
	    }
	    else if("VeryHard" == diff)
	    {
	      him.SetSoul(MaxSoul, 8) ; 
	    }
	    else if("ExHard" == diff)
	    {
	      him.SetSoul(MaxSoul, 4) ; 
	    }
	  }
	  
	  // ClearTime stops at clear or game over, so a later share sends the time on the result panel.
	  if(isInGame) { ClearTime += Time.deltaTime ; }
	  
	  // Plays a random ambient sound every 30 seconds of scaled time, so time spent paused does
	  // not count.
	  RandomSoundTimer += Time.deltaTime ;
	  if(30.0f < RandomSoundTimer)
	  {
	  	RandomSoundTimer = 0 ;
	  	PlayRandomSound()  ;
	  }
	  	
	  // The flag is set only when GameOverFlow ends. It is cleared before showing the panel, so
	  // the panel opens on a single mouse release.
	  if(isGameOverWait && Input.GetMouseButtonUp(0))
	  {
	  	isGameOverWait = false ;
	  	ShowGameOverPanel() ;
	  }
	}
	
	public void PlayRandomSound()
	{
		// Random.Range with integer arguments excludes the upper bound, so i indexes inside
		// RandomSound.
		int i = Random.Range(0, RandomSound.Length) ;
		Debug.Log("RandomSound" + i) ;
		if(PlayerPrefs.GetInt("isSoundOff") == 0)
		{
			Instantiate(RandomSound[i]) ;
		}
	}
	
	/// <summary>
	/// Passing true starts the walk sound, but not while control is frozen. Passing false stops it.
	/// </summary>
	public void PlayWalkSound(bool tf)
	{
	  if(tf)
	  {
	  	if(!isControllable) { return ;}
	  	if(PlayerPrefs.GetInt("isSoundOff") == 0)
		{
	    	WalkSE.Play() ;
	    }
	  }
	  else
	  {
	  	if(PlayerPrefs.GetInt("isSoundOff") == 0)
	  	{
	    	WalkSE.Stop() ;
	    }
	  }
	}
	
	public void ShowHowToPlay()
	{
		HowToPlayPanel.SetActive(true) ;
	}
	
	public void HideHowToPlay()
	{
		HowToPlayPanel.SetActive(false) ;
	}
	
	/// <summary>
	/// Shows the pause panel, freezes time and control, and tells MaidManager to pause; Resume
	/// undoes each of these steps.
	/// </summary>
	public void SetPause()
	{
		if(PlayerPrefs.GetInt("isSoundOff") == 0)
		{
		  Instantiate(PauseSE);
		}
		
		if(admanager)
		{
			admanager.RequestFullScreenAd();
			admanager.ShowFullScreenAd();
			admanager.ShowBannerAd() ;
			admanager.visibleIconAd() ;
		}
		
		DualJoystick.SetActive(false);
		PausePanel.SetActive(true);
		PausePanel.SendMessage("SetLanguage") ;
		StopTimeAndControll() ;
		mm.StartPause() ;
	}
	
	public void Resume()
	{
		if(PlayerPrefs.GetInt("isSoundOff") == 0)
		{
		 Instantiate(ButtonSE);
		}
		
		if(admanager)
		{
			admanager.HideBannerAd();
			admanager.invisibleIconAd() ;
		}
		
		DualJoystick.SetActive(true);
		
		PausePanel.SetActive(false);
		StartTimeAndControll();
		
		mm.EndPause() ;
	}
	

  	/// <summary>
  	/// Refused while a crystal effect is still running or no crystals are left. The count drops
  	/// before the effect starts.
  	/// </summary>
  	public void UseCrystal()
  	{
    	if(him.isUsingCrystal) { return ; }
    	if(0 >= Crystal) { return ; }
    
    	SetCrystal(Crystal - 1) ;
    	
    	if(PlayerPrefs.GetInt("isSoundOff") == 0)
		{
    		Instantiate(CrystalUseSE) ;
    	}
    	
    	him.UseCrystal() ;
  	}
	
  
  /// <summary>
  /// The walk sound is stopped before timeScale goes to 0, so it does not keep playing through a
  /// freeze.
  /// </summary>
  public void StopTimeAndControll()
  {
    PlayWalkSound(false) ;
    isControllable = false ;
    Time.timeScale = 0f ;
  }
  
  /// <summary>
  /// Restores control and time, then has the player reset its sounds through SendMessage.
  /// </summary>
  public void StartTimeAndControll()
  {
    isControllable = true ;
    Time.timeScale = 1f ;
    PlayWalkSound(false) ;
    MainPlayer.SendMessage("SoundReset") ;
  }

  /// <summary>
  /// Reloads the game scene. Start then sets timeScale back to 1.
  /// </summary>
  public void ResetGame()
  {
  	if(PlayerPrefs.GetInt("isSoundOff") == 0)
	{
  	Instantiate(ButtonSE);
  }
  if(admanager)
		{
			admanager.invisibleIconAd() ;
			admanager.HideBannerAd() ;
		}
  Application.LoadLevel("horror");
  }
  
  public void BackToHome()
  {
  	if(PlayerPrefs.GetInt("isSoundOff") == 0)
	{
  	Instantiate(ButtonSE);
  }
  	if(admanager)
		{
			admanager.invisibleIconAd() ;
			admanager.HideBannerAd() ;
		}
  Application.LoadLevel("ui");
  }
  
  
  //Tweet
  
  public void Twitter()
  {
    SPShareUtility.TwitterShare(GetTweetMessage());
    
  }
  
  /// <summary>
  /// The local diff hides the field. Only Easy, Normal and Hard get a label, and any other
  /// difficulty leaves it empty.
  /// </summary>
  string GetTweetMessage()
  {
  	string diff = string.Empty ;
  	if("Easy" == this.diff)
  	{
  		if(PlayerPrefs.GetInt("isEnglish") == 1)
  		{
  			diff = "Easy" ;
  		}
  		else
  		{
  			diff = "やさしい" ;
  		}
  	}
  	else if("Normal" == this.diff)
  	{
  		if(PlayerPrefs.GetInt("isEnglish") == 1)
  		{
  			diff = "Normal" ;
  		}
  		else
  		{
  			diff = "ふつう" ;
  		}
  	}
  	else if("Hard" == this.diff)
  	{
  		if(PlayerPrefs.GetInt("isEnglish") == 1)
  		{
  			diff = "Difficult" ;
  		}
  		else
  		{
  			diff = "むずかしい" ;
  		}
  	}
  	
  	string ct = string.Empty ;
  	// ClearTime 125.7 becomes 2 minutes 5 seconds; ss pads the seconds, so ct reads "2:05" as on
  	// the result panel.
  	int minutes = (int)ClearTime / 60 ; 
  	int sec = (int)ClearTime % 60 ;
  	
  	string ss = string.Format("{0:D2}", sec );
  	ct =   minutes + ":" + ss ;
  	
  	
  	string tweetMessage = string.Empty ;
  	if(PlayerPrefs.GetInt("isEnglish") == 0)
  	{
    	tweetMessage = "恐怖の館『ワザワイの夜』" +  diff + "モードから、" + ct + "で脱出成功！最恐3Dホラーゲームはこちら Android→http://store.example/android iOS→http://store.example/ios";
    }
    else
    {
    	tweetMessage = "You' ve cleared the super scary 3D horror game 'Evil Nightmare " + diff + " Mode' at " + ct + "! Android→http://store.example/android iOS→http://store.example/ios";
    }
  	
  	return tweetMessage ;
  }
  
  public void Line()
  {
  	// The message is URL-escaped before it is appended to the LINE text link.
  	string url = "http://line.me/R/msg/text/?" + WWW.EscapeURL(GetTweetMessage()) ;
  	Application.OpenURL(url) ;
  }
  
  public void EndingStart()
  {
  	if(PlayerPrefs.GetInt("isSoundOff") == 0)
	{
  	Instantiate(ButtonSE);
  }
  	if(admanager)
	{
		admanager.invisibleIconAd() ;
		admanager.HideBannerAd() ;
	}
  
  	StartCoroutine("EndingStartRoutine") ;
  }
  
  /// <summary>
  /// Shows the black overlay for one second, then loads "Ending" on Easy and "Ending_True" on every
  /// other difficulty.
  /// </summary>
  IEnumerator EndingStartRoutine()
  {
  	Black.SetActive(true) ;
  	yield return new WaitForSeconds(1) ;
  	if("Easy" == diff)
  	{
  		Application.LoadLevel("Ending") ;
  	}
  	else
  	{
  		Application.LoadLevel("Ending_True") ;
  	}
  }
  
  
  public void GameClear()
  {
    // Clearing isInGame stops the ClearTime count in Update and blocks a later GameOver.
    if(!isInGame) { return ; }
    isInGame = false ;
    
    if(admanager)
	{
		admanager.visibleIconAd() ;
	}
    
    if(admanager)
	{
		admanager.ShowBannerAd();
	}
	
    DualJoystick.SendMessage("EndSound") ;
    DualJoystick.SetActive(false);
    
    ResultPanel.SetActive(true);
    ResultPanel.SendMessage("SetLanguage") ;
    
    if("Easy" == diff)
	{
		if(PlayerPrefs.GetInt("isEnglish") == 1)
		{
    		DifficultyLabel.text = "Easy"  ;
    	}
    	else
    	{
    		DifficultyLabel.text = "やさしい"  ;
    	}
		GA.API.Design.NewEvent("Easy_Clear", 1f);
	}
	else if("Normal" == diff)
	{
		if(PlayerPrefs.GetInt("isEnglish") == 1)
		{
		DifficultyLabel.text = "Normal"  ;
		}
		else
		{
			DifficultyLabel.text = "ふつう"  ;
		}
	    GA.API.Design.NewEvent("Normal_Clear", 1f);
	}
	else if("Hard" == diff)
	{
		if(PlayerPrefs.GetInt("isEnglish") == 1)
		{
  		DifficultyLabel.text = "Difficult"  ;
  		}
  		else
  		{
  			DifficultyLabel.text = "むずかしい"  ;
  		}
  		GA.API.Design.NewEvent("Hard_Clear", 1f);
	} 
	
	 // The result panel shows FoundTime as a count followed by a language-specific suffix.
	 if(PlayerPrefs.GetInt("isEnglish") == 1)
	 {
    	FoundTimeLabel.text = FoundTime + "  Time(s)";
	}
	else
	{
		FoundTimeLabel.text = FoundTime + "  回";
	}
    
    
    // Formats the clear time the same way as GetTweetMessage, so 65.2 seconds shows as "1:05".
    int minutes = (int)ClearTime / 60 ;
    int s = (int)ClearTime % 60 ;
    string s2 = string.Format("{0:D2}", s );
    ClearTimeLabel.text = minutes  + ":" + s2 ;
  }
  
  public void GameOver()
  {
  	// Ends the session once only, stops the joystick sound, and records the game over per
  	// difficulty.
  	if(!isInGame) { return ; }
  	isInGame = false ;
    DualJoystick.SendMessage("EndSound") ;
    DualJoystick.SetActive(false);
    if("Easy" == diff)
    {
    	GA.API.Design.NewEvent("Easy_GameOver", 1f);
    }
    else if("Normal" == diff)
    {
    	GA.API.Design.NewEvent("Normal_GameOver", 1f);
    }
    else if("Hard" == diff)
    {
    	GA.API.Design.NewEvent("Hard_GameOver", 1f);
    }
    StartCoroutine("GameOverFlow") ;
  }
  
  /// <summary>
  /// The display stays for 5 seconds of scaled time. After that, Update waits for a tap before
  /// calling ShowGameOverPanel.
  /// </summary>
  IEnumerator GameOverFlow()
  {
  	GameOverDisplay.SetActive(true) ;
  	yield return new WaitForSeconds(5) ;
  	isGameOverWait = true ;
  }
  
  /// <summary>
  /// Replaces the game over display with the panel and requests a full-screen ad.
  /// </summary>
  void 	ShowGameOverPanel()
  {
  	if(admanager)
	{
		admanager.visibleIconAd() ;
	}
	
	if(PlayerPrefs.GetInt("isSoundOff") == 0)
	{
    	Instantiate(ButtonSE);
    }
    
    if(admanager)
	{
		admanager.RequestFullScreenAd() ;
		admanager.ShowFullScreenAd() ;
	    admanager.ShowBannerAd();
	}
	
	GameOverPanel.SetActive(true) ;
    GameOverPanel.SendMessage("SetLanguage") ;
    GameOverDisplay.SetActive(false) ;
  	
  }
  
}
