// Stand-in for the Unity engine: Object, GameObject and the component base classes, written from
// what the game's scripts call. A destroyed object compares equal to null, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }

		internal virtual bool Gone => destroyed;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Player.Copy((GameObject)original, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			Player.Doom((GameObject)obj);
		}

		static bool Dead(Object o) => o is null || o.Gone;

		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);

		public static bool operator !=(Object a, Object b) => !(a == b);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;

		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Player.all.Add(this);
		}

		public Transform transform => (Transform)components[0];

		public GameObject gameObject => this;

		/// <summary>In the scene: not destroyed and not under a prefab that the start keeps out.</summary>
		internal bool live
		{
			get
			{
				if (destroyed) return false;
				Transform t = transform;
				while (!(t.parent is null)) t = t.parent;
				return !t.gameObject.prefab;
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public static GameObject Find(string name) => Player.all.FirstOrDefault(g => g.live && g.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public string tag => gameObject.tag;

		internal override bool Gone => gameObject.destroyed;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		/// <summary>
		/// Instantiate's field copy: engine components copy all their state, scripts their public
		/// fields; a reference into the copied hierarchy points at its copy.
		/// </summary>
		internal virtual void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			Assembly engine = typeof(Component).Assembly;
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && t.Assembly != engine) continue;
					object v = f.GetValue(src);
					if (v is Object o && map.TryGetValue(o, out Object copy)) v = copy;
					f.SetValue(this, v);
				}
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			base.CopyFrom(src, map);
			awoken = false;
			started = false;
		}

		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Calls one of Unity's messages (Awake, Start, Update, OnTriggerStay) if the script has it.</summary>
		internal void Send(string message, params object[] args)
		{
			MethodInfo m;
			lock (messages)
			{
				if (!messages.TryGetValue((GetType(), message), out m))
				{
					m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					messages[(GetType(), message)] = m;
				}
			}
			try
			{
				m?.Invoke(this, args.Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
