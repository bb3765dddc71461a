using UnityEngine;
using PrisaRia.Util;

namespace PrisaRia.NguiObject
{
/// <summary>
/// A sprite on its own child object, its image taken from an atlas through ResourceLoader.
/// </summary>
public class CocoSprite : Base
{
	public static CocoSprite AttachTo( GameObject parent)
	{
		var go = NGUITools.AddChild( parent);
		return go.AddComponent<CocoSprite>();
	}

	public void Setup( string atlasName, string spriteName, int depth)
	{
		ResourceLoader.instance.LoadImage( gameObject, atlasName, spriteName, depth);
	}
}
}
