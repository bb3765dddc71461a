/*
 * Spins its object every frame by Speedx, Speedy and Speedz degrees per second around each axis
 * while AutoRotate is true.
 */
using UnityEngine;

public class ModelRotator : MonoBehaviour {

	public bool AutoRotate=true;
	
	public float Speedx;
	public float Speedy;
	public float Speedz;
	
	private Transform trans;
	
	// Use this for initialization
	void Start () {
		this.trans =gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(!AutoRotate){
			return;
		}
		var deg_x=Speedx*Time.deltaTime;
		var deg_y=Speedy*Time.deltaTime;
		var deg_z=Speedz*Time.deltaTime;
		trans.Rotate(deg_x,deg_y,deg_z);
		
	
	}
	
	/// <summary>
	/// These methods are private, so other objects can reach them only through Unity's message
	/// calls.
	/// </summary>
	void StartRotation()
	{
		AutoRotate=true;
	}
	
	void StartRotationWithNewAngle(float x, float y, float z)
	{
		Speedx=x;
		Speedy=y;  
		Speedz=z;
		AutoRotate=true;
	}
	
	void StopRotation()
	{
		AutoRotate=false;
	}
	
}
