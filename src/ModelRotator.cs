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
		// Speeds are in degrees per second, scaled by frame time.
		var rad_x=Speedx*Time.deltaTime;
		var rad_y=Speedy*Time.deltaTime;
		var rad_z=Speedz*Time.deltaTime;
		trans.Rotate(rad_x,rad_y,rad_z);
		
	
	}
	
	/// <summary>
	/// These take effect only through SendMessage or in-class calls, since they are private.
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
