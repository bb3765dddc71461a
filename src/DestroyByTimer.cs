using UnityEngine;

public class DestroyByTimer : MonoBehaviour
{
	public float Timer ;
	
	private bool isDestroyed ;
	// Use this for initialization
	void Start ()
	{
	}
	// Update is called once per frame
	void Update ()
	{
		Timer -= Time.deltaTime ;
		// isDestroyed keeps Destroy from being called again in later frames before the object is
		// gone.
		if(0 >= Timer && !isDestroyed)
		{
			isDestroyed = true ;
			Destroy(this.gameObject) ;
		}
	}
}
