// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour:
// not Unity itself, only the members that the project's scripts and the example host call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		internal bool keptOnLoad;

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			while (go.parent != null) go = go.parent;
			go.keptOnLoad = true;
		}
	}

	public class GameObject : Object
	{
		public readonly GameObject parent;
		public readonly List<GameObject> children = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		private bool active = true;

		/// <summary>A new object is active and, without a parent, a root of the loaded scene.</summary>
		public GameObject(string name, GameObject parent = null)
		{
			this.name = name;
			this.parent = parent;
			if (parent == null) Player.roots.Add(this);
			else parent.children.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && !destroyed && (parent == null || parent.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			if (activeInHierarchy) Player.AwakeAll(this);
		}

		/// <summary>Adds the components named by RequireComponent first; Awake runs at once on an active object.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.type) == null) AddComponent(req.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			if (activeInHierarchy) Player.Awake(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public IEnumerable<Component> GetComponents()
		{
			return components;
		}

		/// <summary>The active object at a path of names such as "Managers/PanelMain", or null.</summary>
		public static GameObject Find(string path)
		{
			List<GameObject> level = Player.roots;
			GameObject found = null;
			foreach (string part in path.Split('/'))
			{
				found = level.Find(g => g.name == part && g.activeInHierarchy);
				if (found == null) return null;
				level = found.children;
			}
			return found;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
