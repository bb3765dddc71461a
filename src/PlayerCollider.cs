/*
 * Turns any contact with an object carrying a Maid component into a loss, by calling
 * MaidManager.HitPlayer and then GameManager.GameOver. Controller hits, collisions and trigger
 * entries are each handled the same way, and HitPlayer ignores repeat calls.
 */
using UnityEngine;

public class PlayerCollider : MonoBehaviour {
	private GameManager gm;
	private MaidManager mm;
	// Use this for initialization
	void Start () {
		gm = GameObject.Find("Manager").GetComponent<GameManager>();
		mm = GameObject.Find("Manager").GetComponent<MaidManager>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	
	//ゴール判定
	public void CheckForEnd(){
		// Forwards the goal check to GameManager.TryGoal.
		gm.TryGoal();
	}

	
	/// <summary>
	/// Raised when this object's CharacterController moves into a collider, which covers contacts
	/// that OnCollisionEnter would not report for a controller.
	/// </summary>
	void OnControllerColliderHit(ControllerColliderHit hit){
		if(9 == hit.gameObject.layer){
		}
		
		Maid maid = hit.gameObject.GetComponent<Maid>();
		if(maid){
		Debug.Log("hit!!!!");
			mm.HitPlayer();
		gm.GameOver();
		}
		
	}

	void OnCollisionEnter(Collision collision){
		
		Maid maid = collision.gameObject.GetComponent<Maid>();
		if(maid){
			Debug.Log("hit!!!!");
			mm.HitPlayer();
			gm.GameOver();
		}
		
	}

	void OnTriggerEnter(Collider other){
		
		Maid maid = other.gameObject.GetComponent<Maid>();
		if(maid){
			Debug.Log("hit!!!!");
			mm.HitPlayer();
			gm.GameOver();
		}
		
	}

}
