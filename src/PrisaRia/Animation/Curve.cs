/*
 * Moves the object in a straight line to an absolute target while pushing it sideways along a
 * parabola, so it arcs and lands exactly on the target when the duration ends.
 */
using UnityEngine;
using System;

namespace PrisaRia.Animation
{
public class Curve : AnimationBase
{	
	public enum CurveType
	{
		Quadratic,
	}
	protected Vector2 		_v2curve;
	protected float 	_peak;
   	protected Vector2	_destinationVector;
    public Curve(){}

    public void Setup( Vector2 destinaion, float duration, float peak, CurveType type = CurveType.Quadratic)
    {
	    _duration = duration;
	    _peak = peak;
		_defaultPos = new Vector3( gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
		// Stored as an offset from the start so each step can scale it by the elapsed share.
		_destinationVector = new Vector2( destinaion.x - _defaultPos.x, destinaion.y - _defaultPos.y);
    }

    protected override void UpdateInternal()
    {
        var delta = Time.deltaTime;
        _currentTime += delta;
        if( _duration <= _currentTime)
        {
            IsFinished = true;
    		gameObject.transform.localPosition = new Vector3( _destinationVector.x + _defaultPos.x, _destinationVector.y + _defaultPos.y, _defaultPos.z);
        }else{
    		gameObject.transform.localPosition = new Vector3( _defaultPos.x + _currentTime / _duration * _destinationVector.x, _defaultPos.y + _currentTime / _duration * _destinationVector.y, gameObject.transform.localPosition.z);
			float time = _currentTime / _duration;

			// The parabola is 0 at both ends and peaks halfway: time 0.5 gives -0.5 * (0.5 - 1) =
			// 0.25, so the largest sideways push is a quarter of _peak.
			float parabola = -time * (time - 1.0f);

			// (-y, x) is the path turned a quarter turn anticlockwise; for a move to the right it
			// points straight up.
			Vector2 direction = new Vector2( -_destinationVector.y, _destinationVector.x);
			direction.Normalize();
			// A positive _peak bends the path to the left of the direction of travel, a negative
			// one to the right.
			direction *= _peak;
    		gameObject.transform.localPosition = new Vector3( gameObject.transform.localPosition.x + direction.x * parabola, gameObject.transform.localPosition.y + direction.y * parabola, gameObject.transform.localPosition.z);
        }
    }
}
}
