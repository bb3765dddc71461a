/*
 * Gives keyboard control for testing. W and S move along the character controller's forward axis
 * and A and D along its right axis, at MoveSpeed per second. Q and E turn the camera 5 degrees per
 * frame.
 */
using UnityEngine;
using PrisaRia.Component;

namespace Horror.Accessory
{
	public class KeyBoardController : Base 
	{
		private CharacterController ctrl = null;
		private Camera camera = null;
		
		public float MoveSpeed = 5.0f;
		
		// Use this for initialization
		void Start () 
		{
			// Both the controller and the camera are looked up under the object that
			// Base.FindMainCamera returns.
			ctrl = Base.FindMainCamera().GetComponentInChildren<CharacterController>();
			camera = Base.FindMainCamera().GetComponentInChildren<Camera>();
		}
		
		// Update is called once per frame
		void Update () 
		{
			if(Input.GetKey(KeyCode.W))
			{
				ctrl.SimpleMove(ctrl.gameObject.transform.forward * MoveSpeed);
			}
			
			if(Input.GetKey(KeyCode.S))
			{
				ctrl.SimpleMove(ctrl.gameObject.transform.forward * -MoveSpeed);
			}
			
			if(Input.GetKey(KeyCode.A))
			{
				ctrl.SimpleMove(ctrl.gameObject.transform.right * -MoveSpeed);
			}
			
			if(Input.GetKey(KeyCode.D))
			{
				ctrl.SimpleMove(ctrl.gameObject.transform.right * MoveSpeed);
			}
			
			if(Input.GetKey(KeyCode.Q))
			{
				camera.gameObject.transform.Rotate(new Vector3(0, -5, 0));
			}
			
			if(Input.GetKey(KeyCode.E))
			{
				camera.gameObject.transform.Rotate(new Vector3(0, 5, 0));
			}
		}
	}
}
