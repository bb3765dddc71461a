/*
 * Toggles a 0/1 PlayerPrefs flag when clicked. It shows the Middle sprite for 0.2 seconds, flips
 * the flag, then sets the On or Off sprite. Language buttons notify Master, and BGM buttons turn
 * the music object on or off to match isSoundOff.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class HorrorSettingsButton : MonoBehaviour {
	public string On;
	public string Off;
	public string Middle;
	
	public string PlayerPref;
	
	private int status ;
	
	private UISprite sprite ;
	
	public GameObject SwitchSE ;
	
	
	public bool isBGM ;
	public bool isLanguage ;
	public GameObject BGM ;
	
	public GameObject Master ;
	
	public void UseSwitchSE()
	{
		if(PlayerPrefs.GetInt("isSoundOff") == 0)
		{
			Instantiate(SwitchSE) ;
		}
	}
	// Use this for initialization
	void Start () 
	{
		sprite = this.gameObject.GetComponent<UISprite>() ;
		ChangeSpriteToState() ;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void OnClick()
	{
		UseSwitchSE() ;
		StartCoroutine("ChangeEffect") ;
	}
	
	
	public IEnumerator ChangeEffect()
	{
		sprite.spriteName = Middle ;
		yield return new WaitForSeconds(0.2f) ;
		ChangeState() ;
	}
	
	public void ChangeState()
	{
		// A stored value of 1 becomes 0, and any other value, including an unset key, becomes 1.
		status = PlayerPrefs.GetInt(PlayerPref) ;
		if(status == 1)
		{
		PlayerPrefs.SetInt(PlayerPref, 0) ;
		}
		else
		{
		PlayerPrefs.SetInt(PlayerPref, 1) ;
		}
		
		if(isLanguage)
		{
			Master.SendMessage("SetLanguage") ;
		}
		
		if(isBGM)
		{
			if(PlayerPrefs.GetInt("isSoundOff") == 1 )
			{
				BGM.SetActive(false) ;
			}
			else
			{
				BGM.SetActive(true) ;
			}
		}
		
		
		ChangeSpriteToState() ;
	}
	
	public void ChangeSpriteToState()
	{
		// A value of 0 shows the On sprite and any other value shows Off.
		status = PlayerPrefs.GetInt(PlayerPref) ;
		if(status == 0)
		{
			sprite.spriteName = On ;
		}
		else
		{
			sprite.spriteName = Off ;
		}
	}
}
