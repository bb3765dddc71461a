/*
 * Moves the object around a circle of radius _r, one full turn every _durationPerCirculate
 * seconds. The angle is in radians, with x from sin and y from cos, so angle 0 is the top of the
 * circle and a growing angle turns clockwise. Nothing here sets IsFinished, so it keeps running.
 */
using UnityEngine;

namespace PrisaRia.Animation
{
public class Circulate : AnimationBase
{
	protected bool	_clockwise;
	public Vector2	_centerPos;
	protected float	_durationPerCirculate;
	protected float	_currentDeglee;
	protected Vector2	_currentPos;
	protected float _r;
    public Circulate(){}

    public void Setup( bool clockwise, float duration, float r, float defaultDeglee)
    {
	 	_currentDeglee = defaultDeglee * Mathf.Deg2Rad;
		ResetCenter();
		_clockwise = clockwise;
		_durationPerCirculate = duration;
	   	_r = r;
    }

    protected override void UpdateInternal()
    {
		// The center is rebuilt from where the object is now, so the circle follows any other
		// movement of the object between frames.
		ResetCenter();

        float delta = Time.deltaTime;
		float rate = delta / _durationPerCirculate * 2.0f * Mathf.PI;

		_currentDeglee += _clockwise ? rate : -rate;
	   	float x = _centerPos.x + _r * Mathf.Sin( _currentDeglee);
	   	float y = _centerPos.y + _r * Mathf.Cos( _currentDeglee);	
		_currentPos = new Vector2( x, y);
        gameObject.transform.localPosition = new Vector3(_currentPos.x, _currentPos.y, gameObject.transform.localPosition.z);
    }

	protected void ResetCenter()
	{
		// get current position;
		_currentPos = new Vector3( gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
		_centerPos = new Vector2( _currentPos.x - _r * Mathf.Sin( _currentDeglee), _currentPos.y - _r * Mathf.Cos( _currentDeglee));
	}
}
}
