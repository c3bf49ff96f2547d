// Stand-in for UnityEngine.Resources: text files come from Engine.ResourcesFolder; any other path is a prefab,
// given as a blank template named after the path's last part and carrying the component class of that name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();

		public static Object Load(string path)
		{
			string full = Path.Combine(Engine.ResourcesFolder, path);
			string folder = Path.GetDirectoryName(full);
			if (Directory.Exists(folder))
			{
				string file = File.Exists(full + ".txt") ? full + ".txt" : Directory.GetFiles(folder, Path.GetFileName(full) + ".*").FirstOrDefault();
				if (file != null)
					return new TextAsset(File.ReadAllText(file));
			}
			if (!templates.TryGetValue(path, out GameObject template))
			{
				template = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
				Type type = Engine.FindType(template.name);
				if (type != null)
					template.AddComponent(type);
				templates[path] = template;
			}
			return template;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}
	}
}
