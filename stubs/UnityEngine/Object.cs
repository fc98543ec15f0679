// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, MonoBehaviour, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed, keep;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool(Object exists)
		{
			return exists != null;
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Equals stays reference equality, so a destroyed object is not Equals(null) here, while
		/// in Unity Equals treats a destroyed object as null, just as == does.
		/// </summary>
		public override bool Equals(object o)
		{
			return base.Equals(o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static void Destroy(Object obj)
		{
			if (obj != null)
				Player.Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Component c = target as Component;
			(c != null ? c.gameObject : target).keep = true;
		}

		// Copies the component with its game object (or the game object) and returns the copy.
		public static T Instantiate<T>(T original) where T : Object
		{
			Component c = original as Component;
			GameObject g = c != null ? c.gameObject : (GameObject)(Object)original;
			// Only this game object is copied, not the objects whose transform has it as parent;
			// Unity's Instantiate copies the whole hierarchy.
			GameObject copy = g.Clone();
			return (T)(Object)(c != null ? copy.components[g.components.IndexOf(c)] : copy);
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public bool activeSelf = true;
		public readonly Transform transform = new Transform();

		public GameObject(string name)
		{
			this.name = name;
			Attach(transform);
			Player.objects.Add(this);
		}

		internal bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; (object)t != null; t = t.parent)
					if (!t.gameObject.activeSelf)
						return false;
				return true;
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null)
					AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && activeInHierarchy && !Player.building)
				b.Enable();
			return c;
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour)
				Player.behaviours.Add((MonoBehaviour)c);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		internal Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		// Inactive objects and everything under them get no Start, Update or coroutine steps.
		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			List<GameObject> tree = Player.objects.FindAll(o => o.transform.IsUnder(transform));
			List<bool> was = tree.ConvertAll(o => o.activeInHierarchy);
			activeSelf = value;
			for (int i = 0; i < tree.Count; i++)
				if (tree[i].activeInHierarchy != was[i])
					foreach (Component c in tree[i].components.ToArray())
					{
						MonoBehaviour b = c as MonoBehaviour;
						if (b == null)
							continue;
						if (was[i] && b.awake)
						{
							b.Send("OnDisable");
							Player.routines.ForEach(r => r.done |= r.owner == b);
						}
						else if (!was[i])
							b.Enable();
					}
		}

		// Unity's copy: the transform's values (at the root), and each component's serialized fields
		// (public or [SerializeField]; all fields of the engine's own components), with references to
		// the original object and its components pointed at the copies.
		internal GameObject Clone()
		{
			GameObject g = new GameObject(name + "(Clone)");
			g.activeSelf = activeSelf;
			g.transform.localPosition = transform.localPosition;
			g.transform.localScale = transform.localScale;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> { { this, g }, { transform, g.transform } };
			foreach (Component c in components)
				if (c != transform)
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					map[c] = n;
					g.Attach(n);
				}
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && p.Key != transform)
					for (Type t = p.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Object).Assembly))
							{
								object v = f.GetValue(p.Key);
								Object o = v as Object, m;
								if ((object)o != null && map.TryGetValue(o, out m))
									v = m;
								else if (v is Array)
									v = ((Array)v).Clone();
								f.SetValue(p.Value, v);
							}
			if (g.activeInHierarchy)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour)
						((MonoBehaviour)c).Enable();
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// A plain field: setting it only changes the link, while Unity's parent setter keeps the
		/// world position by changing localPosition.
		/// </summary>
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		internal bool IsUnder(Transform t)
		{
			for (Transform x = this; (object)x != null; x = x.parent)
				if ((object)x == t)
					return true;
			return false;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awake, started;
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		internal bool live { get { return awake && !destroyed && gameObject.activeInHierarchy; } }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// The coroutine starts and runs to its first yield even when the game object is
			// inactive, where Unity refuses to start it and logs an error.
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Player.routines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Player.routines)
				if (c.owner == this && c.routine == routine)
					c.done = true;
		}

		internal void Enable()
		{
			if (!awake)
			{
				awake = true;
				Send("Awake");
			}
			Send("OnEnable");
		}

		// Calls a message method (public or private, here or in a base class); an exception is logged
		// and the frame goes on, as in Unity.
		internal object Send(string message)
		{
			Type type = GetType();
			MethodInfo m;
			if (!messages.TryGetValue((type, message), out m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[(type, message)] = m;
			}
			try
			{
				return m == null ? null : m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
			catch (Exception e)
			{
				Player.Log.WriteLine(e);
				return null;
			}
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal double until;
		internal int frame;
		internal bool done;
		internal Coroutine waiter;

		// Runs to the next yield; a nested IEnumerator starts as a coroutine and this one waits for it.
		internal void Step()
		{
			while (true)
			{
				try
				{
					if (!routine.MoveNext())
						break;
				}
				catch (Exception e)
				{
					Player.Log.WriteLine(e);
					break;
				}
				object y = routine.Current;
				if (y is IEnumerator)
					y = owner.StartCoroutine((IEnumerator)y);
				Coroutine c = y as Coroutine;
				if (c != null && c.done)
					continue;
				wait = y;
				frame = Player.frameCount;
				if (c != null)
					c.waiter = this;
				else if (y is WaitForSeconds)
					until = Player.clock + ((WaitForSeconds)y).seconds - 1e-5;
				return;
			}
			done = true;
			if (waiter != null && !waiter.done && !waiter.owner.destroyed)
				waiter.Step();
		}

		internal bool due
		{
			get
			{
				WWW w = wait as WWW;
				return Player.frameCount > frame && !(wait is Coroutine) && (w == null || w.isDone) && (!(wait is WaitForSeconds) || Player.clock >= until);
			}
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
