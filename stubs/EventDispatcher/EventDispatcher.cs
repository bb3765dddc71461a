// Stand-in for EventDispatcher: listeners added for an event type are called when it is dispatched.
using UnityEngine;
using System;
using System.Collections.Generic;

public class EventDispatcher : MonoBehaviour
{
	Dictionary<string, List<Action<object>>> listeners = new Dictionary<string, List<Action<object>>>();

	public void addEventListener(string type, Action<object> listener)
	{
		if (!listeners.ContainsKey(type))
		{
			listeners[type] = new List<Action<object>>();
		}
		listeners[type].Add(listener);
	}

	public void dispatch(string type, object data)
	{
		List<Action<object>> list;
		if (listeners.TryGetValue(type, out list))
		{
			foreach (Action<object> listener in list)
			{
				listener(data);
			}
		}
	}
}
