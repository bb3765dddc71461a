/*
 * Common MonoBehaviour for scene components. Start runs Prepare to register readiness checks,
 * waits frame by frame until each one returns true, then starts the Perform coroutine that
 * subclasses override. Each Did...Internal handler first sends the matching Did... message to the
 * scripts on this object and then raises the matching public event; single and double taps come
 * from tap timing. Static helpers find the fixed scene containers by name and create or parent
 * child objects. Instance helpers set position, scale, rotation and box colliders.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace PrisaRia.Component
{
public abstract class Base : MonoBehaviour
{
	#region Event
	protected delegate		void OnEndOfSceneDelegate();

	public delegate void DidTapDelegate(TapGesture ge);
	public delegate void DidSingleTapDelegate(TapGesture ge);
	public delegate void DidDoubleTapDelegate(TapGesture ge);
	public delegate void DidFingerDownDelegate(FingerDownEvent ev);
	public delegate void DidFingerUpDelegate(FingerUpEvent ev);
	public delegate void DidFingerHoverDelegate(FingerHoverEvent ev);
	public delegate void DidFingerMoveDelegate(FingerMotionEvent ev);
	public delegate void DidFingerStationaryDelegate(FingerMotionEvent ev);
	public delegate void DidDragDelegate(DragGesture ge);
	public delegate void DidLongPressDelegate(LongPressGesture ge);
	public delegate void DidPinchDelegate(PinchGesture ge);
	public delegate void DidSwipeDelegate(SwipeGesture ge);
	public delegate void DidTwistDelegate(TwistGesture ge);

	/// <summary>
	/// Raised by PrepareSceneEnd, so subscribers can tidy up before the page is replaced.
	/// </summary>
	protected event 		OnEndOfSceneDelegate 	onEndOfSceneDelegate;

	public event 			DidTapDelegate                  didTapDelegate;
	public event 			DidSingleTapDelegate                  didSingleTapDelegate;
	public event 			DidDoubleTapDelegate            didDoubleTapDelegate;
	public event 			DidFingerDownDelegate           didFingerDownDelegate;
	public event 			DidFingerUpDelegate             didFingerUpDelegate;
	public event 			DidFingerHoverDelegate          didFingerHoverDelegate;
	public event 			DidFingerMoveDelegate           didFingerMoveDelegate;
	public event 			DidFingerStationaryDelegate     didFingerStationaryDelegate;
	public event 			DidDragDelegate                 didDragDelegate;
	public event 			DidLongPressDelegate            didLongPressDelegate;
	public event 			DidPinchDelegate                didPinchDelegate;
	public event 			DidSwipeDelegate                didSwipeDelegate;
	public event 			DidTwistDelegate                didTwistDelegate;
	#endregion

	#region Operation
	/// <summary>
	/// Initializer.
	/// Every registered prepare step must report completion before Perform() starts.
	/// </summary>
    protected delegate bool PrepareDelegate();
	protected event PrepareDelegate prepareDelegate;
    public virtual IEnumerator Start()
	{
		// Must run before the loop. The base Prepare adds an always-true step, so the invocation
		// list is never empty as long as overrides call base.
		Prepare();	
		// Checks are polled one at a time in the order they were registered. Each false return
		// costs one frame before the same check is tried again.
		foreach( PrepareDelegate d in prepareDelegate.GetInvocationList())
		{
			while( !d())
			{
				yield return 0;
			}
		}
		// Perform runs as its own coroutine and keeps going after Start ends.
		StartCoroutine( Perform());
	}
	/// <summary>
	/// Registers the prepare steps; called first from Start().
	/// </summary>
    public virtual void Prepare()
	{
		prepareDelegate += delegate {
			return true;
		};
	}
    public virtual IEnumerator Perform()
	{
        yield break;
	}

	public virtual void PrepareSceneEnd()
	{
		if( onEndOfSceneDelegate != null)
		{
			onEndOfSceneDelegate();
		}
	}
	#endregion



	#region GameObject Operation
//GameObjects
	public static string GetContainerName<T>() where T : Base
	{
		// Joins the third dot-separated part of the type's full name with the second, so a type
		// A.B.C gives "CB". A name with fewer than three parts throws.
		string[] splits = System.Text.RegularExpressions.Regex.Split( typeof(T).FullName, @"\.");
		return string.Format( "{0}{1}", splits[2], splits[1]);
	}

#region help function for debug
	public static GameObject AddGameObject( GameObject obj, string name, Vector3 pos)
	{
		var addOn = new GameObject();
		// The parent is set before position and scale so both are taken relative to obj; the layer
		// is copied from that parent.
		addOn.transform.parent = obj.transform;
		addOn.transform.localPosition = pos;
		addOn.transform.localScale = Vector3.one;
		addOn.layer = addOn.transform.parent.gameObject.layer;
		addOn.name = name;
		return addOn;
	}

	public static GameObject AddGameObject( GameObject obj, string name)
	{
		return AddGameObject( obj, name, Vector3.zero);
	}

public GameObject AddGameObject( string name)
{
	// Unlike the static overloads, this one uses NGUITools.AddChild on this component's own
	// object.
	var addOn = NGUITools.AddChild( gameObject);
	addOn.transform.localPosition = Vector3.zero;
	addOn.transform.localScale = Vector3.one;
	addOn.layer = addOn.transform.parent.gameObject.layer;
	addOn.name = name;
	return addOn;
}

	public static void SetChild( GameObject parent, GameObject child)
	{
		child.transform.parent = parent.transform;
	}

	public GameObject InstantiateWithParentPath( GameObject parent, string path)
	{
		// Changing the parent keeps world values. The prefab's own local transform is therefore
		// saved and restored after parenting so it stays as authored.
		var go = (GameObject)Instantiate( Resources.Load( path));
		Vector3 v = go.transform.localPosition;
		Vector3 e = go.transform.localEulerAngles;
		Vector3 s = go.transform.localScale;
		go.transform.parent = parent.transform;
		go.transform.localPosition = v;
		go.transform.localScale = s;
		go.transform.localEulerAngles = e;
		return go;
	}

	public static GameObject FindAtlasContainer()
	{
		// GameObject.Find returns null when no active object has this name.
		return GameObject.Find( "Atlas");
	}
	public static GameObject FindPageContainer()
	{
		return GameObject.Find( "Page");
	}
	public static GameObject FindBackUIContainer()
	{
		return GameObject.Find( "BackUI");
	}

	public static GameObject FindFrontUIContainer()
	{
		return GameObject.Find( "FrontUI");
	}

	public static GameObject FindMainCameraContainer()
	{
		return GameObject.Find( "MainContainer");
	}

	public static GameObject FindMainCamera()
	{
		return GameObject.Find( "MainCamera");
	}

	public static ContentManagerBase FindContentManager()
	{
		// Throws if there is no Page object, and returns null if nothing at or below it has a
		// ContentManagerBase.
		return GameObject.Find( "Page").GetComponentInChildren<ContentManagerBase>();
	}

	public static UIPanel GetBackUIPanel()
	{
		return FindBackUIContainer().GetComponentInChildren<UIPanel>();
	}

	public static UIPanel GetFrontUIPanel()
	{
		return FindFrontUIContainer().GetComponentInChildren<UIPanel>();
	}
#endregion
#endregion

	/// <summary>
	/// Time of the previous tap and the number of taps since the last double tap, read together
	/// with doubleTapThreshold in DidTapInternal.
	/// </summary>
	float lastTapTime	= 0;
	int tapCount = 0;

	/// <summary>
	/// In seconds. Two taps no more than this far apart count as a double tap.
	/// </summary>
	protected float doubleTapThreshold = 0.5f;
    private void Update()
    {

    }

#region DidXXInternal for Gesture
	/// <summary>
	/// Every tap raises DidTap. A tap also counts as single when the gap since the previous tap
	/// exceeds the threshold, and as double when two or more taps are counted and the gap is within
	/// it. With taps at 1.0 and 1.3 and a threshold of 0.5, the first is single (gap 1.0 from time
	/// 0) and the second is double, which resets the count.
	/// </summary>
	public void DidTapInternal(TapGesture ge)
	{
		tapCount++;

		RaycastGesture( "DidTap", ge,
			delegate {
				if( didTapDelegate != null)
				{
					didTapDelegate(ge);
				}
			});

		if( doubleTapThreshold < Time.time - lastTapTime)
		{
			RaycastGesture( "DidSingleTap", ge,
							delegate {
								if( didSingleTapDelegate != null)
								{
									didSingleTapDelegate(ge);
								}
							});
		}

		if( 2 <= tapCount && doubleTapThreshold >= Time.time - lastTapTime )
		{
			tapCount = 0;
			RaycastGesture( "DidDoubleTap", ge,
				delegate {
					if( didDoubleTapDelegate != null)
					{
						didDoubleTapDelegate(ge);
					}
				});
		}
		lastTapTime = Time.time;
	}

	public void DidLongPressInternal(LongPressGesture ge)
	{
		RaycastGesture( "DidLongPress", ge,
			delegate {
				if( didLongPressDelegate != null)
				{
					didLongPressDelegate(ge);
				}
			});
	}

	public void DidSwipeInternal(SwipeGesture ge)
	{
		RaycastGesture( "DidSwipe", ge,
			delegate {
				if( didSwipeDelegate != null)
				{
					didSwipeDelegate(ge);
				}
			});
	}

	public void DidDragInternal(DragGesture ge)
	{
		RaycastGesture( "DidDrag", ge,
			delegate {
				if( didDragDelegate != null)
				{
					didDragDelegate(ge);
				}
			});
	}
	public void DidPinchInternal(PinchGesture ge)
	{
		RaycastGesture( "DidPinch", ge,
			delegate {
				if( didPinchDelegate != null)
				{
					didPinchDelegate(ge);
				}
			});
	}
	public void DidTwistInternal(TwistGesture ge)
	{
		RaycastGesture( "DidTwist", ge,
			delegate {
				if( didTwistDelegate != null)
				{
					didTwistDelegate(ge);
				}
			});
	}
#endregion


#region DidXXInternal for FingerEvent
	public void DidFingerDownInternal(FingerDownEvent ev)
	{
		RaycastFingerEvent( "DidFingerDown", ev,
			delegate {
				if( didFingerDownDelegate != null)
				{
					didFingerDownDelegate(ev);
				}
			});
	}
	public void DidFingerUpInternal(FingerUpEvent ev)
	{
		RaycastFingerEvent( "DidFingerUp", ev,
			delegate {
				if( didFingerUpDelegate != null)
				{
					didFingerUpDelegate(ev);
				}
			});
	}
	public void DidFingerHoverInternal(FingerHoverEvent ev)
	{
		RaycastFingerEvent( "DidFingerHover", ev,
			delegate {
				if( didFingerHoverDelegate != null)
				{
					didFingerHoverDelegate(ev);
				}
			});
	}
	public void DidFingerMoveInternal(FingerMotionEvent ev)
	{
		RaycastFingerEvent( "DidFingerMove", ev,
			delegate {
				if( didFingerMoveDelegate != null)
				{
					didFingerMoveDelegate(ev);
				}
			});
	}
	public void DidFingerStationaryInternal(FingerMotionEvent ev)
	{
		RaycastFingerEvent( "DidFingerStationary", ev,
			delegate {
				if( didFingerStationaryDelegate != null)
				{
					didFingerStationaryDelegate(ev);
				}
			});
	}
#endregion


	private delegate void RaycastCallback();

	/// <summary>
	/// SendMessage reaches every MonoBehaviour on this object but not its children, and raises no
	/// error when none handles the message. The message handlers therefore run before the event
	/// subscribers.
	/// </summary>
	private void RaycastGesture(string methodName, Gesture ge, RaycastCallback raycastCallback)
	{
		gameObject.SendMessage(methodName, ge, SendMessageOptions.DontRequireReceiver);
		raycastCallback();
	}

	private void RaycastFingerEvent(string methodName, FingerEvent ev, RaycastCallback raycastCallback)
	{
		gameObject.SendMessage(methodName, ev, SendMessageOptions.DontRequireReceiver);
		raycastCallback();
	}

	/// <summary>
	/// Orders hits by ascending distance, nearest first.
	/// </summary>
	private class RaycastHitComparer: Comparer<RaycastHit>
	{
		public override int Compare( RaycastHit x, RaycastHit y)
		{
			if (x.distance > y.distance) 
			{
				return 1;
			}else if (x.distance < y.distance) 
				return -1;
			return 0;
		}
	}
#region GameObjectportaility
	/// <summary>
	/// z is set to 0, which drops any depth the object had.
	/// </summary>
	public void SetPos(float x, float y)
	{
		gameObject.transform.localPosition = new Vector3( x, y, 0);
	}
	public void SetPos( Vector2 v2)
	{
		SetPos( v2.x, v2.y);
	}
	public void SetSize(float x, float y)
	{
		SetSize( x, y, 0);
	}
	public void SetSize(float x, float y, float z)
	{
		// Logs on every call, then does the same as SetObjectSize.
		Debug.Log( "deprecated function plz use SetObjectSize or SetImageSize");
		SetObjectSize(x, y, z);
	}
	/// <summary>
	/// This two-argument form sets the z scale to 0.
	/// </summary>
	public void SetObjectSize(float x, float y)
	{
		SetObjectSize( x, y, 0);
	}
	public void SetObjectSize(float x, float y, float z)
	{
		gameObject.transform.localScale = new Vector3( x, y, z);
	}

	public void SetRotation(float euler)
	{
		// Only the z angle changes; x and y are read back from the current rotation.
		var v3 = gameObject.transform.localRotation.eulerAngles;
		v3.z = euler;
		gameObject.transform.localRotation = Quaternion.Euler( v3);
	}
#endregion

#region Collision
	public void SetCollision(float x, float y)
	{
		// Each call adds a new BoxCollider instead of resizing an existing one; the 2D forms give
		// it zero depth.
		var c = gameObject.AddComponent<BoxCollider>();
		c.size = new Vector3( x, y, 0);
	}
	public void SetCollision(Vector2 v2)
	{
		SetCollision( v2.x, v2.y);
	}
	public void SetCollision(float x, float y, float z)
	{
		var c = gameObject.AddComponent<BoxCollider>();
		c.size = new Vector3( x, y, z);
	}

	public void DisableAllCollider()
	{
		// Scans every active GameObject and toggles only the first BoxCollider on each; other
		// collider types are left as they are.
		var goes = FindObjectsOfType( typeof(GameObject)) as GameObject[];
		foreach( GameObject go in goes)
		{
			var bc = go.GetComponent<BoxCollider>();
			if( bc)
			{
				bc.enabled = false;
			}
		}
	}
	public void EnableAllCollider()
	{
		var goes = FindObjectsOfType( typeof(GameObject)) as GameObject[];
		foreach( GameObject go in goes)
		{
			var bc = go.GetComponent<BoxCollider>();
			if( bc)
			{
				bc.enabled = true;
			}
		}
	}

#endregion
}
}
