// Stand-in for the Unity engine loop (not a Unity API): runs frames, calls message methods by name, and holds the scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Roots, coroutines and a message cache are shared static state; callers advance time with
	/// Frame or Frames and clear the scene with Reset. Frame gathers components of active objects
	/// depth-first, sends Start then Update, steps each coroutine at most once per frame, ends
	/// those whose owner is destroyed or inactive, then steps tweens. Send finds message methods by
	/// reflection and caches them by type and name, misses included.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> Roots = new List<GameObject>();
		public static Action<GameObject> BeforeAwake;
		public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

		internal static int frame;
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static Dictionary<string, Type> types;
		static int assemblyCount;

		// Pending Start calls, then Update on every active component, then coroutine steps, then tweens.
		public static void Frame()
		{
			frame++;
			List<Component> all = ActiveObjects().SelectMany(go => go.components).ToList();
			foreach (Component c in all)
			{
				if (c.awoken && !c.started && Live(c))
				{
					c.started = true;
					Send(c, "Start");
				}
			}
			foreach (Component c in all)
				if (c.started && Live(c))
					Send(c, "Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
					c.done = true;
				else if (c.frame < frame)
				{
					c.frame = frame;
					c.Step();
				}
			}
			coroutines.RemoveAll(c => c.done);
			Holoville.HOTween.HOTween.Step();
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
				Frame();
		}

		public static void Reset()
		{
			foreach (GameObject go in Roots)
				go.MarkDestroyed(false);
			Roots.Clear();
			coroutines.Clear();
			Holoville.HOTween.HOTween.tweens.Clear();
			UIRoot.list.Clear();
			Resources.templates.Clear();
			PlayerPrefs.DeleteAll();
		}

		public static void Click(GameObject go)
		{
			UIEventListener listener = (UIEventListener)go.Get(typeof(UIEventListener));
			if (!(listener is null) && listener.onClick != null)
				Run(() => listener.onClick(go));
			UIToggle toggle = (UIToggle)go.Get(typeof(UIToggle));
			if (!(toggle is null))
				toggle.value = true;
			go.SendMessage("OnClick");
		}

		static bool Live(Component c)
		{
			return !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
		}

		internal static List<GameObject> ActiveObjects()
		{
			List<GameObject> found = new List<GameObject>();
			Stack<GameObject> open = new Stack<GameObject>(Enumerable.Reverse(Roots));
			while (open.Count > 0)
			{
				GameObject go = open.Pop();
				if (!go.activeInHierarchy)
					continue;
				found.Add(go);
				for (int i = go.transform.childCount - 1; i >= 0; i--)
					open.Push(go.transform.GetChild(i).gameObject);
			}
			return found;
		}

		// As Unity does: the method of that name on the most derived class declaring it, whatever its visibility.
		internal static void Send(Component c, string name, object value = null)
		{
			Type type = c.GetType();
			if (!messages.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				messages[(type, name)] = m;
			}
			if (m == null)
				return;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		internal static void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
		}

		internal static Type FindType(string name)
		{
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			if (types == null || assemblies.Length != assemblyCount)
			{
				assemblyCount = assemblies.Length;
				types = new Dictionary<string, Type>();
				foreach (Assembly a in assemblies)
				{
					Type[] all;
					try
					{
						all = a.GetTypes();
					}
					catch (ReflectionTypeLoadException e)
					{
						all = e.Types;
					}
					foreach (Type t in all)
						if (t != null && !t.IsAbstract && t.IsSubclassOf(typeof(Component)))
							types.TryAdd(t.Name, t);
				}
			}
			types.TryGetValue(name, out Type found);
			return found;
		}
	}
}
