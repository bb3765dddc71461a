/*
 * Draws a button centered on screen and, when it is pressed, dispatches a "click" event carrying
 * "hello".
 */
using UnityEngine;

public class EventButtonExample : EventDispatcher
{
	public static EventButtonExample instance = null;
	
	public float w = 150f;
	public float h = 50f;
	
	private void Awake ()
	{
		instance = this;
	}
	
	private void OnGUI ()
	{
		// Centers the w-by-h rect; for example, a 150-wide button on a 1000-wide screen gets x =
		// 425.
		Rect rect = new Rect ((Screen.width - w) / 2, (Screen.height - h) / 2, w, h);
		
		if (GUI.Button (rect, "click me")) {
			dispatch ("click", "hello");
		}
	}
}
