using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads and instantiates prefabs. Without fresh, the copy made earlier for a path is given again while it exists.
/// </summary>
public class AssetManager
{
    private static AssetManager instance;

    private Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();

    public static AssetManager GetInstances()
    {
        if (instance == null)
        {
            instance = new AssetManager();
        }
        return instance;
    }

    public GameObject GetGameObject(string path, bool fresh = false)
    {
        GameObject go;
        if (!fresh && made.TryGetValue(path, out go) && go)
        {
            return go;
        }
        go = Object.Instantiate(Resources.Load(path)) as GameObject;
        made[path] = go;
        return go;
    }
}
