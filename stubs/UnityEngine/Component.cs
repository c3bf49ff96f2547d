// Stand-in for UnityEngine.Component: something attached to a GameObject.
namespace UnityEngine
{
	/// <summary>
	/// Delegates to its GameObject, so GetComponent adds a missing component; Unity returns null
	/// instead.
	/// </summary>
	public abstract class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;

		public GameObject gameObject
		{
			get { return go; }
		}

		public Transform transform
		{
			get { return go.transform; }
		}

		public override string name
		{
			get { return go.name; }
			set { go.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return go.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T found = (T)go.Get(typeof(T));
			foreach (Transform child in transform.children)
				found ??= child.GetComponentInChildren<T>();
			return found;
		}

		internal void Destroy()
		{
			go.components.Remove(this);
			MarkDestroyed(true);
		}

		internal void MarkDestroyed(bool notify)
		{
			destroyed = true;
			if (notify && awoken)
				Engine.Send(this, "OnDestroy");
		}
	}
}
