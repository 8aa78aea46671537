/*
 * Caches the prefabs listed one per line in the PrefabList text resource, loading each path once.
 * Load serves from the cache after Init, and straight from Resources before it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrefabManager : MonoBehaviour
{
    public const string FileName = "PrefabList";
    public const string Filter = "prefab";

    private static Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
    private static bool isInit = false;

    void Awake()
    {
        Init();
    }

    public static void Init()
    {
        if (isInit) return;
        string s = Resources.Load<TextAsset>(FileName).text;
        string[] ss = s.Split('\n');
        foreach (var item in ss)
        {
            Prefabs[item] = Resources.Load<GameObject>(item);
        }
        isInit = true;
    }

    public static GameObject Load(string path)
    {
        // After Init, a path that is not in the list throws KeyNotFoundException instead of being
        // loaded.
        if (isInit)
            return Prefabs[path];
        else
            return Resources.Load<GameObject>(path);
    }

    public static GameObject New(string path)
    {
        return Instantiate(Load(path));
    }
}
