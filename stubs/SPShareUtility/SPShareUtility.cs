// Stand-in for the native share plugin: prints the message it would share.
using UnityEngine;

public static class SPShareUtility
{
	public static void TwitterShare(string message)
	{
		Debug.Log("Share on Twitter: " + message);
	}
}
