/*
 * Moves the object linearly from where it is at Setup to an absolute local target over a duration,
 * placing it exactly on the target when time runs out.
 */
using UnityEngine;

namespace PrisaRia.Animation
{
public class MoveTo : AnimationBase
{
    protected Vector2            _destinationVector;
    public MoveTo(){}

    public void Setup( Vector2 destinaion, float duration)
    {
        _duration = duration;
        _defaultPos = new Vector3( gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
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
            // Position is worked out from the start each frame, so uneven frame times add no
            // drift. Halfway through a move from (0,0) to (10,4), the object sits at (5,2).
            gameObject.transform.localPosition = new Vector3( _defaultPos.x + _currentTime / _duration * _destinationVector.x, _defaultPos.y + _currentTime / _duration * _destinationVector.y, gameObject.transform.localPosition.z);
        }
    }
}
}
