/*
 * Owns the single active enemy and the sounds and alerts around it. Update counts MaidResetTimer
 * down during play and calls ResetMaid at zero. ResetMaid plays warp effects, destroys the old
 * enemy, spawns a new one from the Maid array, and restarts a fade-in of named model parts. Maid
 * calls FoundPlayer, Running, ResetMaid and EndCaution, and PlayerCollider calls HitPlayer, so the
 * handles of the sounds they spawn are kept for StartPause and EndPause.
 */
using UnityEngine;

public class MaidManager : MonoBehaviour {

	public GameObject [] Maid;
	public GameObject CurrentMaid;
	public float MaidResetTimer;
	public GameObject MaidEffect;

	public GameObject FindSE;
	public GameObject WarpSE;
	public GameObject RunSE;
	public GameObject HitSE;
	
	public AudioSource findSE;
	public AudioSource runSE;
	public AudioSource hitSE;


	public GameObject Caution;
	public GameManager gm;

	public Transform Player;
	public bool hasHitPlayer = false;
	
	// Use this for initialization
	void Start () {
		gm = GameObject.Find("Manager").GetComponent<GameManager>();
		// The first enemy appears one second after the game is in progress.
		MaidResetTimer = 1;
	}
	
	// Update is called once per frame
	void Update () {
		// The timer only runs while positive, so ResetMaid must refill it; if gm.diff matches none
		// of the five strings, the timer stays at or below zero and no further timed resets
		// happen.
		if(0 < MaidResetTimer && true == gm.isInGame){
			MaidResetTimer -= Time.deltaTime;
			if(0 >= MaidResetTimer){
				ResetMaid();
			}
		}
		// Alpha rises by one per second after each reset, giving the cached parts a grey tint that
		// fades in over about one second.
		if(1.0f > Alpha){
			Alpha += Time.deltaTime;
			for(int i = 0;i < ColorModel.Length;i++){
				if(ColorModel[i]){
					ColorModel[i].renderer.material.color = new Color(0.5f,0.5f,0.5f,Alpha);
				}
			}
		}
	}

	public void FoundPlayer(){
		// Logs an analytics design event at the player's position.
		GA.API.Design.NewEvent("HasFound", Player.position);
		if(0 == PlayerPrefs.GetInt("isSoundOff")){
			GameObject se = Instantiate(FindSE,CurrentMaid.transform.position,Quaternion.identity)as GameObject;
			findSE = se.GetComponent<AudioSource>();
		}
		Caution.SetActive(true);
		gm.FoundTime ++;
	}
	public void EndCaution(){
		Caution.SetActive(false);
	}
	public void Running(){
		if(0 == PlayerPrefs.GetInt("isSoundOff")){
			GameObject se = Instantiate(RunSE,CurrentMaid.transform.position,Quaternion.identity)as GameObject;
			runSE= se.GetComponent<AudioSource>();
		}
	}
	public void HitPlayer(){
		// Runs only once; the flag also makes Maid.FoundPlayer ignore later detections.
		if(hasHitPlayer){
			return;
		}
		GA.API.Design.NewEvent("HasDied", Player.position);
		hasHitPlayer = true;
		EndCaution();
		if(0 == PlayerPrefs.GetInt("isVibrationOff")){
			Handheld.Vibrate();
		}
		if(0 == PlayerPrefs.GetInt("isSoundOff")){
			GameObject se = Instantiate(HitSE,CurrentMaid.transform.position,Quaternion.identity)as GameObject;
			hitSE= se.GetComponent<AudioSource>();
		}
	}

	public void StartPause(){
		if(0 == PlayerPrefs.GetInt("isSoundOff")){
			if(findSE){
				findSE.Pause();
			}
			if(runSE){
				runSE.Pause();
			}
			if(hitSE){
				hitSE.Pause();
			}
		}
	}
	public void EndPause(){
		if(0 == PlayerPrefs.GetInt("isSoundOff")){
			if(findSE){
				findSE.Play();
			}
			if(runSE){
				runSE.Play();
			}
			if(hitSE){
				hitSE.Play();
			}
		}
	}


	bool isRachelNearEnemyDone = false;
	/// <summary>
	/// Runs once and spawns Maid[25] through ResetMaid; an explicit id makes the new enemy detect
	/// the player immediately.
	/// </summary>
	public void CallRachelNearEnemy(){
		if(isRachelNearEnemyDone){
			return;
		}
		isRachelNearEnemyDone = true;
		ResetMaid(25);

	}
	bool isRachelLastDone = false;
	public void CallRachelLast(){
		// Also requires gm.isReadyToClear, and spawns Maid[26] once.
		if(false == gm.isReadyToClear){
			return;
		}
		if(isRachelLastDone){
			return;
		}
		isRachelLastDone = true;
		ResetMaid(26);

	}


	public GameObject [] ColorModel;
	private float Alpha;
	
	/// <summary>
	/// Only the default id of -1 picks a random enemy. When the current enemy has found the player,
	/// the call does nothing, including not refilling the timer.
	/// </summary>
	public void ResetMaid(int id = -1){
		//鳴き声出してたら抹殺しない
		if(CurrentMaid){
			Maid maid = CurrentMaid.GetComponent<Maid>();
			if(maid.hasFoundPlayer){
				return;
			}
		}
		if(CurrentMaid){
			if(0 == PlayerPrefs.GetInt("isSoundOff")){
				Instantiate(WarpSE,CurrentMaid.transform.position,Quaternion.identity);
			}
			Vector3 pos = CurrentMaid.transform.position;
			pos.y = 0;
			Instantiate(MaidEffect,pos,Quaternion.identity);


		}
		if("Easy" == gm.diff){
			MaidResetTimer = 30f;
		}else if("Normal" == gm.diff){
			MaidResetTimer = 20f;
		}else if("Hard" == gm.diff){
			MaidResetTimer = 15f;
		}else if("VeryHard" == gm.diff){
			MaidResetTimer = 8f;
		}else if("ExHard" == gm.diff){
			MaidResetTimer = 1f;
		}

		if(CurrentMaid){
			CurrentMaid.SetActive(false);
			// Destroy takes effect at the end of the frame, so deactivating first hides the old
			// enemy at once.
			Destroy(CurrentMaid);
		}

		// Integer Random.Range excludes the maximum, so with 27 prefabs the random index is 0 to
		// 24, and the last two entries are reached only through an explicit id.
		int randam = Random.Range(0,Maid.Length-2);

		if(-1 != id){
			randam = id;
		}

		CurrentMaid = Instantiate(Maid[randam],Maid[randam].transform.position,Maid[randam].transform.rotation)as GameObject;

		if(CurrentMaid){
			if(0 == PlayerPrefs.GetInt("isSoundOff")){
				Instantiate(WarpSE,CurrentMaid.transform.position,Quaternion.identity);
			}
			Vector3 pos = CurrentMaid.transform.position;
			pos.y = 0;
			Instantiate(MaidEffect,pos,Quaternion.identity);

		}
		if(-1 != id){
			CurrentMaid.SendMessage("FoundPlayer");
		}
		

		// The new enemy's parts are found by name so that Update can fade them in from
		// transparent.
		Alpha = 0;
		ColorModel = new GameObject[3];
		ColorModel[0]= GameObject.Find("CamerieraHead");
		ColorModel[1]= GameObject.Find("CamerieraBody");
		ColorModel[2]= GameObject.Find("CamerieraHair");
		
	}


}
