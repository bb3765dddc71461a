using UnityEngine;

public class ColliderSendMessage : MonoBehaviour {
	public GameObject Mother;
	public string name;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == 11)//if collided with player
		{
			// Calls the method named by the name field on Mother.
			Mother.SendMessage(name);
		}
	}
}
