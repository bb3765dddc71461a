/*
 * Base component for per-frame animations. A subclass fills its fields in its own Setup, and
 * StartAnimation arms it either at once or after a delay. While it is armed, Update calls
 * UpdateInternal every frame. Once a subclass sets IsFinished, Update runs the finish callback,
 * destroys the object if that was requested, and disarms unless IsLoop is set.
 */
using UnityEngine;

namespace PrisaRia.Animation
{
/// <summary>
/// create animation from prepared anim data.
/// </summary>
public abstract class AnimationBase : MonoBehaviour
{
    protected bool IsReadyToMove;               // this is when start motion
    protected bool IsFinished;

    protected bool IsLoop;
    protected float _currentTime = 0;
    protected float _duration;
    protected Vector3 _defaultPos;
    protected float animationWaitTimer;

    bool isDestroyOnAnimationEnd = false;

    public delegate void OnMoveFinishDelegate();
    public event OnMoveFinishDelegate _onMoveFinishDelegate;

	public static T AttachTo<T>(GameObject go) where T : AnimationBase
	{
		var component = go.AddComponent<T>();
		return component;
	}

    public void Update()
    {
		// The delay counts down by frame time. On the frame it reaches zero, the first animation
		// step also runs.
		if( 0 < animationWaitTimer)
		{
			animationWaitTimer -= Time.deltaTime;
			if ( animationWaitTimer <= 0)
			{
				IsReadyToMove = true;
			}
		}
		if ( IsReadyToMove)
		{
            UpdateInternal();

            if (IsFinished)
            {
                if (_onMoveFinishDelegate != null)
                {
                    _onMoveFinishDelegate();
                }
                if (isDestroyOnAnimationEnd)
                {
                    // The finish callback has already run by the time the object is destroyed.
                    Destroy(gameObject);
                }
                if (!IsLoop)
                {
                    IsReadyToMove = false;
                }
            }
		}
    }

    public void SetDestroyOnAnimationEnd()
    {
        isDestroyOnAnimationEnd = true;
    }

    public void SetOnMoveFinishDelegate( OnMoveFinishDelegate onMoveFinishDelegate)
    {
        // Replaces any handler added earlier instead of adding to it.
        _onMoveFinishDelegate = onMoveFinishDelegate;
    }

    protected virtual void UpdateInternal()
    {

    }
    public void StartAnimation( float timer = 0)
    {
		if( 0 < timer)
		{
			animationWaitTimer = timer;
		}else{
        	IsReadyToMove = true;
		}
    }
}
}
