using UnityEngine;

namespace PrisaRia.NguiObject
{
/// <summary>
/// Base of the NGUI objects: runs the end-of-load handler once ResourceLoader has set the image.
/// </summary>
public abstract class Base : Component.Base
{
	public delegate void OnEndOfLoadImageDelegate();
	protected OnEndOfLoadImageDelegate _onEndOfLoadImageDelegate;
	protected bool IsLoaded;

	public void CompleteLoad()
	{
		IsLoaded = true;
		if( _onEndOfLoadImageDelegate != null)
		{
			_onEndOfLoadImageDelegate();
		}
	}

	/// <summary>
	/// With isRunIfLoaded true and the image already loaded, the handler also runs at once.
	/// </summary>
	public void SetOnEndOfLoadImageDelegate( OnEndOfLoadImageDelegate onEndOfLoadImageDelegate, bool isRunIfLoaded)
	{
		_onEndOfLoadImageDelegate = onEndOfLoadImageDelegate;
		if( isRunIfLoaded && IsLoaded)
		{
			_onEndOfLoadImageDelegate();
		}
	}

	public void SetDimention( Vector2 v2)
	{
		gameObject.transform.localScale = new Vector3( v2.x, v2.y, 1);
	}

	public void SetAlpha( float alpha)
	{
		GetComponentInChildren<UIWidget>().alpha = alpha;
	}
}
}
