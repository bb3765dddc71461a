/*
 * Moves the player's CharacterController from touch drags on the left half of the screen. A touch
 * that begins there records its origin and finger id. While that finger stays on the left half,
 * its offset drives SimpleMove along the camera's forward and right axes. The walk sound plays
 * while input is non-zero and stops 0.5 seconds after the last such input. Movement is skipped
 * unless the GameManager on "Manager" reports both isControllable and isInGame.
 */
using UnityEngine;
using Cemt.Util;
using PrisaRia.Util;
using PrisaRia.NguiObject;

namespace Horror.Accessory
{
	public class JoystickMove : PrisaRia.Component.Base 
	{
		private CocoSprite joystick;
		
		public CharacterController ctrl;
		
		public Camera camera;

		private GameManager gm;
	        
		public Vector2 centerPos = new Vector2 (-400, -300);
		public Vector2 dimentionSize = new Vector2 (400, 400);
		public float dimentionRange = 200.0f;
		public float moveSpeed = 4.0f;

		private Vector2 center;

		private int centerFingerId = -1;

		/// <summary>
		/// isPlayingSound and SoundTimer together keep the walk sound on while there has been
		/// movement input in the last 0.5 seconds.
		/// </summary>
		private bool isPlayingSound = false;

		private float SoundTimer = 0.0f;
        
		void Start () 
		{
			gm = GameObject.Find ("Manager").GetComponent<GameManager> ();
			
			joystick = CocoSprite.AttachTo (FindFrontUIContainer ());
			joystick.Setup ("DevAtlas", "Orange_Box", 1);
			joystick.SetPos (centerPos);
			
			joystick.SetOnEndOfLoadImageDelegate (
			delegate {
				joystick.SetDimention (dimentionSize);
				joystick.SetCollision (dimentionSize);
				joystick.SetAlpha (0.1f);
			}, true);

			camera = FindMainCamera ().GetComponentInChildren<Camera> ();
			ctrl = FindMainCamera ().GetComponentInChildren<CharacterController> ();	
		}
       
		void Update () 
		{		
			// This countdown runs before the control checks, so the sound still stops after
			// control is taken away.
			if (isPlayingSound) 
			{
				SoundTimer -= Time.deltaTime;

				if(0.0f >= SoundTimer)
				{
					isPlayingSound = false;
	
					gm.PlayWalkSound(false);
				}
			}

			if (!gm.isControllable) 
			{
				return;
			}
	
			
			if (!gm.isInGame) 
			{
				return;
			}
						
			foreach( Touch touch in Input.touches )
			{	
				Debug.Log("move");
				Debug.Log("move" + touch.position + " " + (Screen.width / 2));
				
				if(touch.phase == TouchPhase.Began)
				{
					// Only touches that begin left of centre set the drag origin, and only they move.
					if(Screen.width / 2 > touch.position.x)
	        		{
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
					if(Screen.width / 2 > touch.position.x && centerFingerId == touch.fingerId)
	        		{
						UpdateMoveByTouchPos(touch.position);	
					}
				}
			}
		}
		
		void UpdateMoveByTouchPos(Vector2 pos)
		{
			Vector2 diff = new Vector2(pos.x - center.x , pos.y - center.y);
			
			UpdateMoveByDeltaPos(diff.x , diff.y);
		}
		
		void UpdateJoyStickMove(Vector3 point)
		{	
			if (point == Vector3.zero) 
			{
				return;
			}

			float posX = point.x - centerPos.x;
			float posY = point.y - centerPos.y;
			
			UpdateMoveByDeltaPos(posX , posY);	
		}
		
		void UpdateMoveByDeltaPos(float x , float y)
		{
			// An offset of half of dimentionSize maps to 1. With 400, dragging 100 pixels right
			// and 200 up gives x = 0.5 and y = 1.
			x = 2 * x / dimentionSize.x;
			y = 2 * y / dimentionSize.y;
			
			Debug.Log ("xy" + x + " " + y);
			
			// A zero offset does not refresh the timer, so holding a finger on the origin lets the
			// sound stop after 0.5 seconds.
			if(0.0f != x || 0.0f != y)
			{
				if(!isPlayingSound)
				{
					gm.PlayWalkSound(true);
					isPlayingSound = true;
				}						
				SoundTimer = 0.5f;
			}

			// SimpleMove takes a velocity and ignores its y part. Pitching the camera therefore
			// only shortens the forward component, and the call applies gravity on its own.
			ctrl.SimpleMove (moveSpeed * (camera.gameObject.transform.forward * y + camera.gameObject.transform.right * x)) ;
		}

		void EnableJoyStick ()
		{
			enabled = true;
		}

		/// <summary>
		/// EndSound stops the sound at once. SoundReset only clears the flag and does not stop the
		/// sound.
		/// </summary>
		void EndSound ()
		{
			if (isPlayingSound) 
			{
				isPlayingSound = false;
				gm.PlayWalkSound(false);
			}
		}

		void SoundReset ()
		{
			isPlayingSound = false;
		}
	}
}
