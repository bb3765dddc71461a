/*
 * Scales the object linearly on all three axes from its scale at Setup to a target scale over a
 * duration, setting the exact target on the last frame.
 */
using UnityEngine;

namespace PrisaRia.Animation
{
public class Strech : AnimationBase
{
    protected Vector3 _strechTo;
    protected Vector3 _delta;
    public Strech(){}

    public void Setup( Vector3 strechto, float duration)
    {
        _duration = duration;
        // Here _defaultPos holds the starting scale, not a position.
        _defaultPos = new Vector3( gameObject.transform.localScale.x, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
        _strechTo = strechto;
		_delta = new Vector3( _strechTo.x - _defaultPos.x, _strechTo.y - _defaultPos.y, _strechTo.z - _defaultPos.z);
    }

    protected override void UpdateInternal()
    {
        var delta = Time.deltaTime;
        _currentTime += delta;
        if( _duration <= _currentTime)
        {
            IsFinished = true;
    		gameObject.transform.localScale = _strechTo;
        }else{
        	// Example: going from scale 1 to 3 over 2 seconds, the scale at 0.5 seconds is 1 + 2 *
        	// 0.25 = 1.5.
        	var rate = _currentTime / _duration;
    		gameObject.transform.localScale = new Vector3( _defaultPos.x + _delta.x * rate, _defaultPos.y + _delta.y * rate, _defaultPos.z + _delta.z * rate);
        }
    }
}
}
