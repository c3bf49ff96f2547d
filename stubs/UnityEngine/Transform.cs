// Stand-in for UnityEngine.Transform: parent, children and plain stored positions and scales (no rotation).
// Find makes blank children along the path when they are missing, as a prefab placeholder would hold them.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Unlink();
				parentTransform = value;
				if (value is null)
					Engine.Roots.Add(gameObject);
				else
					value.children.Add(this);
				gameObject.Wake();
			}
		}

		internal void Unlink()
		{
			if (parentTransform is null)
				Engine.Roots.Remove(gameObject);
			else
				parentTransform.children.Remove(this);
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform child = t.children.Find(c => c.name == part);
				if (child is null)
				{
					child = new GameObject(part).transform;
					child.parent = t;
				}
				t = child;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}
	}
}
