/*
 * Moves the object by a relative 2D offset over a duration. Each frame adds the part of the offset
 * that matches that frame's share of the duration, and the final frame snaps to the start position
 * plus the offset.
 */
using UnityEngine;

namespace PrisaRia.Animation
{
public class AddPos : AnimationBase
{
    protected Vector2            _destinationVector;
    public AddPos(){}

    public void Setup( Vector2 destinaion, float duration)
    {
        _destinationVector = destinaion;
        _duration = duration;
        _defaultPos = new Vector3( gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
    }

    protected override void UpdateInternal()
    {
        var delta = Time.deltaTime;
        _currentTime += delta;
        if( _duration <= _currentTime)
        {
            IsFinished = true;
            gameObject.transform.localPosition = new Vector3( _defaultPos.x + _destinationVector.x, _defaultPos.y + _destinationVector.y, _defaultPos.z);
        }else{
            // Example: offset (10,0), duration 2 and a frame time of 0.5 give a rate of 0.25, so x
            // grows by 2.5 on that frame.
            var rate = delta / _duration;
            gameObject.transform.localPosition = new Vector3( _destinationVector.x * rate + gameObject.transform.localPosition.x, _destinationVector.y * rate + gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
        }
    }
}
}
