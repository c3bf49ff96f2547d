// Stand-in for UnityEngine.GameObject: a named node of the scene holding components. A template (a prefab loaded by
// Resources.Load) is kept out of the scene: it is never active in the hierarchy, so nothing on it wakes or updates.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Construction attaches a Transform and puts non-template objects in Engine.Roots. SetActive
	/// and AddComponent call Wake, which sends Awake once per component across the active subtree.
	/// Destroy unlinks the transform and marks the subtree destroyed, sending OnDestroy to awoken
	/// components; CopyTree copies names, activity, position, scale and component types, mapping
	/// each original to its copy.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool template;
		readonly Transform trans;

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool template)
		{
			this.name = name;
			this.template = template;
			trans = (Transform)Attach(typeof(Transform));
			if (!template)
				Engine.Roots.Add(this);
		}

		public Transform transform
		{
			get { return trans; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (trans.parent is null ? !template : trans.parent.gameObject.activeInHierarchy); }
		}

		public bool active
		{
			get { return activeSelf; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Wake();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(string className)
		{
			Type type = Engine.FindType(className);
			return type == null ? null : AddComponent(type);
		}

		// Public fields of a GameObject or Component type still null get a blank child named after the field.
		internal Component AddComponent(Type type)
		{
			Component c = Attach(type);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.GetValue(c) != null || (f.FieldType != typeof(GameObject) && !f.FieldType.IsSubclassOf(typeof(Component))))
					continue;
				GameObject child = new GameObject(f.Name);
				child.transform.parent = trans;
				f.SetValue(c, f.FieldType == typeof(GameObject) ? child : child.GetComponent(f.FieldType));
			}
			Wake();
			return c;
		}

		internal Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			return c;
		}

		internal Component Get(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		internal Component GetComponent(Type type)
		{
			// A missing component of a concrete type is added here and returned, unlike Unity,
			// which returns null.
			return Get(type) ?? (type.IsAbstract ? null : AddComponent(type));
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				Engine.Send(c, methodName, value);
		}

		// "Name" finds any active object of that name, "/A/B/C" starts from a root named A.
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in Engine.ActiveObjects())
			{
				if (go.name != parts[0] || (name.StartsWith("/") && !(go.trans.parent is null)))
					continue;
				Transform t = go.trans;
				for (int i = 1; i < parts.Length && !(t is null); i++)
					t = t.children.Find(c => c.name == parts[i] && c.gameObject.activeInHierarchy);
				if (!(t is null))
					return t.gameObject;
			}
			return null;
		}

		internal void Wake()
		{
			if (!activeInHierarchy)
				return;
			foreach (Component c in components.ToArray())
			{
				if (c.awoken || c.destroyed)
					continue;
				c.awoken = true;
				Engine.Send(c, "Awake");
			}
			foreach (Transform child in trans.children.ToArray())
				child.gameObject.Wake();
		}

		internal void Destroy()
		{
			if (destroyed)
				return;
			trans.Unlink();
			MarkDestroyed(true);
		}

		internal void MarkDestroyed(bool notify)
		{
			destroyed = true;
			foreach (Component c in components)
				c.MarkDestroyed(notify);
			foreach (Transform child in trans.children)
				child.gameObject.MarkDestroyed(notify);
		}

		internal GameObject CopyTree(Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(name, parent is null);
			if (!(parent is null))
				copy.transform.parent = parent;
			copy.activeSelf = activeSelf;
			copy.trans.localPosition = trans.localPosition;
			copy.trans.localScale = trans.localScale;
			map[this] = copy;
			map[trans] = copy.trans;
			foreach (Component c in components)
				if (!(c is Transform))
					map[c] = copy.Attach(c.GetType());
			foreach (Transform child in trans.children)
				child.gameObject.CopyTree(copy.trans, map);
			return copy;
		}
	}
}
