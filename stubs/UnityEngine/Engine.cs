// Stand-in for the Unity engine: the player loop that the host (examples/Play or a test) drives frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
			public int frame;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<Object> doomed = new List<Object>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static int frameCount;
		internal static string pendingLevel;

		public static Dictionary<string, Action> Levels = new Dictionary<string, Action>();
		public static Dictionary<string, Object> Assets = new Dictionary<string, Object>();
		public static string Level { get; private set; }

		public static GameObject Prefab(string name)
		{
			return new GameObject { name = name, prefab = true };
		}

		public static void Reset()
		{
			foreach (var go in objects.ToArray())
			{
				Doom(go);
			}
			components.Clear();
			doomed.Clear();
			routines.Clear();
			touching.Clear();
			Assets.Clear();
			pendingLevel = Level = null;
			PlayerPrefs.DeleteAll();
			Input.touches = new Touch[0];
			Input.mouseButton = false;
			Input.keys.Clear();
			Time.time = 0;
			Time.timeScale = 1;
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 30); i > 0; i--)
			{
				Frame(1f / 30);
			}
		}

		public static void Frame(float dt)
		{
			frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.NextFrame();
			Physics.Triggers(touching);
			foreach (var c in Live())
			{
				if (!c.started)
				{
					c.started = true;
					Call(c, "Start", null, false);
				}
			}
			foreach (var c in Live())
			{
				if (c.started)
				{
					Call(c, "Update", null, false);
				}
			}
			foreach (var r in routines.ToArray())
			{
				if (r.frame < frameCount && Time.time >= r.resumeAt - 1e-4f)
				{
					Step(r);
				}
			}
			foreach (var c in Live())
			{
				Call(c, "OnGUI", null, false);
			}
			GUI.click = null;
			EndOfFrame();
		}

		// Enabled scripts on active objects, in the order they were added.
		static List<Component> Live()
		{
			// Scripts run in the order they were added, whereas Unity sets no order between
			// scripts unless a script execution order is given.
			return components.FindAll(c => c is MonoBehaviour && ((MonoBehaviour)c).enabled && c.gameObject.activeInHierarchy);
		}

		static void EndOfFrame()
		{
			foreach (var o in doomed.ToArray())
			{
				Doom(o);
			}
			doomed.Clear();
			if (pendingLevel != null)
			{
				Level = pendingLevel;
				pendingLevel = null;
				foreach (var go in objects.ToArray())
				{
					if (!go.transform.parent && !go.kept)
					{
						Doom(go);
					}
				}
				// A level name with no registered builder throws KeyNotFoundException here,
				// whereas Unity logs an error for a level it cannot load.
				Levels[Level]();
			}
		}

		static void Doom(Object o)
		{
			o.destroyed = true;
			var c = o as Component;
			if (!(c is null))
			{
				components.Remove(c);
				c.gameObject.components.Remove(c);
				return;
			}
			var go = (GameObject)o;
			objects.Remove(go);
			if (go.transform.parent)
			{
				go.transform.parent.children.Remove(go.transform);
			}
			foreach (var k in go.components)
			{
				k.destroyed = true;
				components.Remove(k);
			}
			foreach (var child in go.transform.children.ToArray())
			{
				Doom(child.gameObject);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		// Runs a coroutine to its next yield; it stops with its object.
		static void Step(Routine r)
		{
			bool more = false;
			if (r.owner && r.owner.gameObject.activeInHierarchy)
			{
				try
				{
					more = r.body.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(e.ToString());
				}
			}
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			// Only WaitForSeconds delays a coroutine here. Any other yielded value,
			// WaitForEndOfFrame or a started coroutine included, resumes it on the next frame,
			// whereas Unity waits for the end of the frame or for that coroutine to finish.
			var wait = r.body.Current as WaitForSeconds;
			r.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
			r.frame = frameCount;
		}

		// Finds the method a script declares under this name, from the most derived class up; a
		// message takes one argument or none, a callback none.
		internal static MethodInfo Method(Type type, string name, bool withArgument)
		{
			MethodInfo found;
			var key = type.FullName + "." + name + withArgument;
			if (methods.TryGetValue(key, out found))
			{
				return found;
			}
			for (var t = type; found == null && t.Namespace != "UnityEngine"; t = t.BaseType)
			{
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var n = m.GetParameters().Length;
					if (m.Name == name && (n == 0 || (n == 1 && withArgument)) && (found == null || n == 1))
					{
						found = m;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		internal static bool Call(Component c, string name, object value, bool withArgument)
		{
			var m = Method(c.GetType(), name, withArgument && value != null);
			if (m == null)
			{
				return false;
			}
			try
			{
				var ps = m.GetParameters();
				var args = ps.Length == 0 ? null : new[] { ps[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, ps[0].ParameterType) };
				var result = m.Invoke(c, args);
				if (result is IEnumerator)
				{
					StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
				}
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
			}
			return true;
		}
	}
}
