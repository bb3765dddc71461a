/*
 * Fades the first UIWidget on the object or its children linearly from one alpha to another over a
 * duration, setting the exact target alpha on the last frame.
 */
using UnityEngine;

namespace PrisaRia.Animation
{
public class Fade : AnimationBase
{
	protected UIWidget _widget;
   	protected float _alphaFrom;
   	protected float _alphaTo;
    public Fade(){}

    /// <summary>
    /// The target alpha comes before the starting alpha.
    /// </summary>
    public void Setup( float alphato, float alphafrom, float duration)
    {
		_alphaTo = alphato;
		_alphaFrom = alphafrom;
	    _duration = duration;
		_defaultPos = new Vector3( gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
		_widget = GetComponentInChildren<UIWidget>();
    }

    protected override void UpdateInternal()
    {
        var delta = Time.deltaTime;
        _currentTime += delta;
        if( _duration <= _currentTime)
        {
            IsFinished = true;
            _widget.alpha = _alphaTo;
        }else{
			_widget.alpha = _alphaFrom + (_alphaTo - _alphaFrom) * (_currentTime / _duration);
        }
    }
}
}
