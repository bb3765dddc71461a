/*
 * Plays a scripted cutscene one step at a time. Each step spawns Prefabs[i] under the "Camera"
 * object, sets the label from the "HorrorText" table using keys[i], and then waits either timer[i]
 * seconds or for a click before the next step. After the last prefab, EndEvent runs: with isOP it
 * loads the "horror" level, and with isED it shows the review panel, or goes back to the menu if a
 * review was already recorded. Prefabs, keys and timer are indexed together, so keys and timer
 * need at least Prefabs.Length entries.
 */
using UnityEngine;
using PrisaRia.Util;

public class EventMaker : MonoBehaviour {

	public bool isOP;
	public bool isED;

	public GameObject[] Prefabs;

	public string[] keys;
	public float[] timer;

	public UILabel label;

	private int CurrentScene = 0;
	private float SceneChangeTimer = 0.0f;
	private bool isWaitingClick = false;

	public GameObject SkipButton;

	public GameObject ReviewPanel;

	void Start ()
	{
		// A time scale of zero would make Time.deltaTime zero, and the countdown in Update would
		// then never finish.
		Time.timeScale = 1.0f;
		
		// The table must be loaded before the first NextScene call below, because that call reads
		// text from it.
		FDManager.instance.LoadFD ("HorrorText");
		
		NextScene ();
	}
	
	public void Skip ()
	{
		Destroy (SkipButton);
		// Update stops, so no timer or tap advances the scenes behind the skip.
		enabled = false;
		
		if (isOP) 
		{
			NGUITools.AddChild (GameObject.Find ("Camera"), Prefabs [21]);
		}

		label.text = string.Empty;

		EndEvent ();
	}

	void Update ()
	{
		if (isWaitingClick) 
		{
			if (Input.GetMouseButtonDown (0)) 
			{
				isWaitingClick = false;
				NextScene ();
			}
		} 
		else 
		{
			if (0.0f < SceneChangeTimer) 
			{
				SceneChangeTimer -= Time.deltaTime;
				
				if (0.0f >= SceneChangeTimer) 
				{
					SceneChangeTimer = 0.0f;
					NextScene ();
				}
			}
		}

	}
	
	void EndEvent ()
	{	
		if (isOP) 
		{
			Application.LoadLevel ("horror");
		}
		
		if (isED) 
		{
			// Review sets this flag to 1, so a player who has already reviewed skips the panel.
			if(PlayerPrefs.GetInt("isReview") == 1)
			{
				BackToMenu();
			}
			else
			{
				ReviewPanel.SetActive (true);
				ReviewPanel.SendMessage ("SetLanguage");

				label.gameObject.SetActive(false);
				
				for(int i=0; i<Prefabs.Length; i++)
				{
					if(Prefabs[i])
					{
						Prefabs[i].SetActive(false);
					}
				}

				if(SkipButton)
				{
					SkipButton.SetActive(false);
				}
			}
		}
	}
	
	public void BackToMenu ()
	{
		Application.LoadLevel("ui");
	}
	
	public void Review ()
	{
		PlayerPrefs.SetInt ("isReview", 1);
		
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.themansionofterror");
	}

	void NextScene ()
	{	
		Debug.Log ("SceneChange");

		if (Prefabs.Length <= CurrentScene) 
		{
			Debug.Log ("End");
			EndEvent ();
			return;
		}

		if (Prefabs [CurrentScene]) 
		{
			GameObject temp = NGUITools.AddChild (GameObject.Find ("Camera"), Prefabs [CurrentScene]);
			
			temp.SetActive (true);
		}

		// The literal string "null" clears the label, while an empty key leaves the previous
		// step's text on screen.
		if ("null" == keys [CurrentScene]) 
		{
			label.text = string.Empty;
		} 
		else 
		{
			if (string.Empty != keys [CurrentScene]) 
			{
				if (PlayerPrefs.GetInt ("isEnglish") == 1) 
				{
					label.text = FDManager.instance.GetFDByKeys ("HorrorText", keys [CurrentScene], "text_EN")._string;
				} 
				else 
				{
					label.text = FDManager.instance.GetFDByKeys ("HorrorText", keys [CurrentScene], "text_JP")._string;
				}
			}
		}

		// For example, a timer of 2.5 advances automatically about 2.5 seconds later, while a
		// timer of 0 or below waits for a tap.
		if (0.0f < timer [CurrentScene]) 
		{
			SceneChangeTimer = timer [CurrentScene];
			isWaitingClick = false;
		} 
		else 
		{
			isWaitingClick = true;
		}
	
		// The index moves on only after its entries are used, so once it equals Prefabs.Length the
		// next call ends the event.
		CurrentScene ++;
	}
}
