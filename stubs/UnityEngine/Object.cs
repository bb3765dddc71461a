// Stand-in for the Unity engine: Object, GameObject and the component base classes, written from the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return (a ? (object)a : null) == (b ? (object)b : null); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }
		internal Object Clone() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original)
		{
			var go = original as GameObject;
			if (go == null)
			{
				// A component is copied alone here and keeps its old game object, unlike Unity,
				// which clones the component's whole game object and returns the copy's matching
				// component.
				return original.Clone();
			}
			var map = new Dictionary<Object, Object>();
			var copy = go.Copy(null, map);
			copy.name = go.name + "(Clone)";
			foreach (var c in map.Values)
			{
				if (c is Component)
				{
					Remap(c, map);
				}
			}
			copy.Awaken();
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// References into the copied hierarchy point at the copy, as in Unity.
		static void Remap(Object c, Dictionary<Object, Object> map)
		{
			for (var t = c.GetType(); t.Namespace != "UnityEngine"; t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var v = f.GetValue(c);
					Object o;
					if (v is Object && map.TryGetValue((Object)v, out o))
					{
						f.SetValue(c, o);
					}
					else if (v is Object[])
					{
						var a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
						{
							var e = (Object)a.GetValue(i);
							if (!(e is null) && map.TryGetValue(e, out o))
							{
								a.SetValue(o, i);
							}
						}
						f.SetValue(c, a);
					}
				}
			}
		}

		public static void Destroy(Object obj)
		{
			if (obj)
			{
				Engine.doomed.Add(obj);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			var c = target as Component;
			var go = c ? c.gameObject : (GameObject)target;
			// A child makes its root object kept here, unlike Unity, which only keeps root objects
			// and warns when given a child.
			while (go.transform.parent)
			{
				go = go.transform.parent.gameObject;
			}
			go.kept = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var go in Engine.objects)
			{
				if (go.activeInHierarchy)
				{
					if (type.IsInstanceOfType(go))
					{
						found.Add(go);
					}
					foreach (var c in go.components)
					{
						if (type.IsInstanceOfType(c))
						{
							found.Add(c);
						}
					}
				}
			}
			var a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < a.Length; i++)
			{
				a.SetValue(found[i], i);
			}
			return (Object[])a;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool prefab;
		internal bool kept;
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject()
		{
			name = "New Game Object";
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent ? transform.parent.gameObject.activeInHierarchy : !prefab); }
		}

		/// <summary>
		/// Only the flag changes here and no Awake, OnEnable or OnDisable runs, unlike Unity, which
		/// calls them as an object enters or leaves the active hierarchy.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T AddComponent<T>() where T : Component
		{
			var c = (T)Activator.CreateInstance(typeof(T));
			// Unity's serializer gives a script's public arrays and strings empty values.
			for (var t = typeof(T); t.Namespace != "UnityEngine"; t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType == typeof(string)))
					{
						f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : "");
					}
				}
			}
			Attach(c);
			if (activeInHierarchy)
			{
				c.Awaken();
			}
			return c;
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Engine.components.Add(c);
		}

		public T GetComponent<T>()
		{
			foreach (var c in components)
			{
				if (c is T && !c.destroyed)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy)
			{
				return default(T);
			}
			var found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.childCount; i++)
			{
				found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			bool received = false;
			foreach (var c in components.ToArray())
			{
				if (c is MonoBehaviour && Engine.Call(c, methodName, value, true))
				{
					received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
		{
			var copy = (GameObject)Clone();
			map[this] = copy;
			copy.prefab = copy.kept = false;
			copy.components = new List<Component>();
			foreach (var c in components)
			{
				var k = (Component)c.Clone();
				k.started = k.awake = false;
				map[c] = k;
				copy.Attach(k);
			}
			copy.transform = (Transform)map[transform];
			copy.transform.children = new List<Transform>();
			copy.transform.parentTransform = null;
			if (parent)
			{
				copy.transform.parentTransform = parent;
				parent.children.Add(copy.transform);
			}
			Engine.objects.Add(copy);
			foreach (var child in transform.children)
			{
				child.gameObject.Copy(copy.transform, map);
			}
			return copy;
		}

		internal void Awaken()
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (var c in components.ToArray())
			{
				c.Awaken();
			}
			foreach (var child in transform.children.ToArray())
			{
				child.gameObject.Awaken();
			}
		}
	}

	public class Component : Object
	{
		internal bool started, awake;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

		internal void Awaken()
		{
			if (!awake && this is MonoBehaviour)
			{
				awake = true;
				Engine.Call(this, "Awake", null, false);
			}
			// An audio source plays on awake, as Unity's does by default.
			if (!awake && this is AudioSource)
			{
				awake = true;
				((AudioSource)this).Play();
			}
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so switching it calls no OnEnable or OnDisable, unlike Unity's
		/// enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Returns nothing here, unlike Unity, which returns a Coroutine handle.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}

		public void StartCoroutine(string methodName)
		{
			var m = Engine.Method(GetType(), methodName, false);
			if (m != null)
			{
				StartCoroutine((IEnumerator)m.Invoke(this, null));
			}
		}
	}
}
