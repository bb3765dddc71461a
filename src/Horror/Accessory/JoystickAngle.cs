/*
 * Turns the camera from touch drags on the right half of the screen. A touch that begins there
 * records its position as the origin and its finger id. While that same finger stays on the right
 * half, its offset from the origin turns the camera each frame, by yaw or by pitch depending on
 * which axis dominates, and pitch is clamped. Start also places a thumb sprite at centerPos and
 * finds the camera and controller under the main camera object. Update does nothing while the
 * GameManager on "Manager" reports isControllable as false.
 */
using UnityEngine;
using Cemt.Util;
using PrisaRia.Util;
using PrisaRia.NguiObject;

namespace Horror.Accessory
{
	public class JoystickAngle : PrisaRia.Component.Base 
	{
		private CocoSprite joystick;
		
		public CharacterController ctrl;
		
		public Camera camera;

		private GameManager gm;
	        
		public Vector2 centerPos = new Vector2 (170, -90);
		public Vector2 dimentionSize = new Vector2 (50, 50);
		public float dimentionRange = 200.0f;
		public float rotateSpeed = 1.0f;

		private Vector2 center;

		/// <summary>
		/// A value of -1 means no finger is being tracked.
		/// </summary>
		private int centerFingerId = -1;

		public float lowAngleLimit = 45.0f ;
		public float upAngleLimit = 320.0f ;
        
		void Start () 
		{
			gm = GameObject.Find ("Manager").GetComponent<GameManager> ();
			
			joystick = CocoSprite.AttachTo (FindFrontUIContainer ());
			joystick.Setup ("HorrorGameAtlas", "JoystickThumb", 1);
			joystick.SetPos (centerPos);
			
			joystick.SetOnEndOfLoadImageDelegate (
			delegate {
				joystick.SetDimention (dimentionSize);
				joystick.SetCollision (dimentionSize);
			}, true);

			camera = FindMainCamera ().GetComponentInChildren<Camera> ();
			ctrl = FindMainCamera ().GetComponentInChildren<CharacterController> ();	
		}
       
		void Update () 
		{		
			if (!gm.isControllable) 
			{
				return;
			}
			
			foreach( Touch touch in Input.touches )
			{
				Debug.Log("angle" + touch.position + " " + (Screen.width / 2));
				
				if(touch.phase == TouchPhase.Began)
				{
					Debug.Log("angle");
					
	        		// Only touches that begin right of centre move the drag origin, so left-half
	        		// touches do not disturb it, and only they turn the camera.
	        		if(Screen.width / 2 < touch.position.x)
	        		{
						Debug.Log("angle2");
						
						center = touch.position;
						centerFingerId = touch.fingerId;
					}
					else if(centerFingerId == touch.fingerId)
					{
						centerFingerId = -1;
					}
				}
				
				if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) 
				{
					Debug.Log("angle3");
					
					if(Screen.width / 2 < touch.position.x && centerFingerId == touch.fingerId)
	        		{
						Debug.Log("angle4");
						
						UpdateAngleByTouchPos(touch.position);		
					}
				}
			}
		}
		
		/// <summary>
		/// The offset is measured from where the touch began, not from the last frame. A finger
		/// held still off the origin therefore keeps turning the camera every frame.
		/// </summary>
		void UpdateAngleByTouchPos(Vector2 pos)
		{
			Vector2 diff = new Vector2(pos.x - center.x , pos.y - center.y);
			
			UpdateAngleByDeltaPos(diff.x , diff.y);
		}
		
		void UpdateJoyStickAngle(Vector3 point)
		{	
			// A zero point is treated as no input. Otherwise the offset is measured from centerPos
			// rather than from a touch origin.
			if (point == Vector3.zero) 
			{
				return;
			}

			float posX = point.x - centerPos.x;
			float posY = point.y - centerPos.y;
			
			UpdateAngleByDeltaPos(posX , posY);	
		}
		
		void UpdateAngleByDeltaPos(float x , float y)
		{
			// An offset of half of dimentionSize maps to 1. With a size of 50, a 100-pixel drag to
			// the right gives x = 4, which yaws the camera 4 × rotateSpeed degrees this frame.
			x = 2 * x / dimentionSize.x;
			y = 2 * y / dimentionSize.y;
			
		    // Only the larger axis is applied, so diagonal drags never yaw and pitch in the same
		    // frame, and a tie goes to pitch.
		    if (x * x > y * y) 
			{       
		        camera.gameObject.transform.Rotate(0, x * rotateSpeed , 0);
		    } 
			else 
			{
		        camera.gameObject.transform.Rotate(-y * rotateSpeed, 0, 0);
		    }
			
			// localEulerAngles.x lies in 0 to 360. With the defaults, 60 is clamped to 45 and 300
			// is clamped to 320, so pitch stays within 45 degrees down and 40 degrees up.
			float angle = camera.gameObject.transform.localEulerAngles.x;
			if((angle > lowAngleLimit) && (angle < 180))
			{
				angle = lowAngleLimit;
			}
			if((angle >= 180) && (upAngleLimit > angle))
			{
				angle = upAngleLimit;
			}
			
			// Setting z back to 0 removes any roll that separate Rotate calls on x and y can build
			// up.
			camera.gameObject.transform.localEulerAngles = new Vector3(angle , camera.gameObject.transform.localEulerAngles.y , 0);
		}

		void EnableJoyStick ()
		{
			enabled = true;
		}
	}
}
