/*
 * Drives one chasing enemy through a state machine. FoundPlayer sets hasFoundPlayer, StateCheck
 * turns that into Shout, and in Shout the enemy turns toward the player for a difficulty-based
 * delay. It then switches to Run and moves forward until DeathTimer expires, at which point it
 * asks MaidManager for a replacement and destroys itself. Downward movement is applied every frame
 * regardless of state.
 */
using UnityEngine;

public class Maid : MonoBehaviour {
	
	
	private MaidManager mm;
	public enum MaidState
	{
		Idle,Shout,Run
	}
	public MaidState State;

	public bool hasFoundPlayer;

	CharacterController controller;
	Animator animator;
	GameObject Player;

	private float RunTimer;
	/// <summary>
	/// DeathTimer only counts down in Run, so a running enemy lasts 5 seconds.
	/// </summary>
	private float DeathTimer = 5;
	private float RunSpeed = 10;
	private float camSpeed = 10;


	private bool isFound;
	
	void Start () {
		controller = this.gameObject.GetComponent<CharacterController>();
		animator = this.gameObject.GetComponent<Animator>();
		Player = GameObject.Find("Main");
		mm = GameObject.Find("Manager").GetComponent<MaidManager>();
	}

	void Update () {
		StateCheck();
		
		if(State == MaidState.Idle){
			
		}
		if(State == MaidState.Shout){
			LookAtMe();
		}
		if(State == MaidState.Run){
			Run();
		}

		Gravity();
	}
	
	/// <summary>
	/// Moves along the object's own down axis at the current RunSpeed, so the fall rate rises with
	/// the difficulty's run speed.
	/// </summary>
	void Gravity(){
		Vector3 g = -this.gameObject.transform.up ;
		g = g* RunSpeed* Time.deltaTime;
		controller.Move (g);
	}
	
	/// <summary>
	/// Reports at most once per enemy, and not at all after the player has been hit.
	/// </summary>
	public void FoundPlayer(){
		if(null == mm){
			mm = GameObject.Find("Manager").GetComponent<MaidManager>();
		}
		if(isFound){
			return;
		}
		if(mm.hasHitPlayer){
			return;
		}
		isFound = true;

		Debug.Log("Found");
		mm.FoundPlayer();
		hasFoundPlayer = true;
	}

	public void Run(){
		// For a difficulty string not listed here, RunSpeed keeps its previous value.
		if("Easy" == mm.gm.diff){
			RunSpeed = 10f;
		}else if("Normal" == mm.gm.diff){
			RunSpeed =  12f;
		}else if("Hard" == mm.gm.diff){
			RunSpeed = 14f;
		}else if("VeryHard" == mm.gm.diff){
			RunSpeed = 15f;
		}else if("ExHard" == mm.gm.diff){
			RunSpeed = 17f;
		}
		Vector3 zenshin = this.gameObject.transform.forward;
		zenshin = zenshin * RunSpeed * Time.deltaTime;
		controller.Move (zenshin);

		DeathTimer -= Time.deltaTime;
		if(DeathTimer <= 0){
			// Clearing the flag first is needed, because ResetMaid returns early while the current
			// enemy still has hasFoundPlayer set.
			hasFoundPlayer = false;
			mm.ResetMaid(-1);
			mm.EndCaution();
			Destroy(this.gameObject);
		}
	}

	public void StateCheck(){
		// The first found frame sets the shout delay; for example, on "Normal" the enemy shouts
		// for 1.8 seconds before Running() plays the run sound and the state becomes Run.
		if(true == hasFoundPlayer && State == MaidState.Idle){
			State = MaidState.Shout;
			animator.SetInteger("MaidState",1);
			if("Easy" == mm.gm.diff){
				RunTimer =2.0f;
			}else if("Normal" == mm.gm.diff){
				RunTimer =1.8f;
			}else if("Hard" == mm.gm.diff){
				RunTimer = 1.5f;
			}else if("VeryHard" == mm.gm.diff){
				RunTimer = 1.2f;
			}else if("ExHard" == mm.gm.diff){
				RunTimer = 0.9f;
			}
		}else if(true == hasFoundPlayer && State == MaidState.Shout){
			RunTimer -= Time.deltaTime;
			if(RunTimer <= 0){
				mm.Running();
				State = MaidState.Run;
				animator.SetInteger("MaidState",2);
			}
		}
	}
	
	public void LookAtMe(){
		Vector3 direction = this.gameObject.transform.position;
		// The target keeps this object's own height, so the rotation turns only around the
		// vertical axis; the Slerp factor of deltaTime times 10 eases toward it.
		Vector3 targetPos = new Vector3(Player.transform.position.x,direction.y,Player.transform.position.z);
		Quaternion tagetRotation = Quaternion.LookRotation(targetPos - direction);
		transform.rotation = Quaternion.Slerp(transform.rotation, tagetRotation, Time.deltaTime * camSpeed);
	}

}
