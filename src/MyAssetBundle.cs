/*
 * Keeps a static cache from name to bundle: LoadAssetBundleFromBytes reads a bundle file from the
 * persistent data folder into it, and Load takes an asset out of a cached bundle. A missing file
 * only logs a warning and leaves the cache as it was.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class MyAssetBundle {

    private static Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

    public static bool IsLoad(string name)
    {
        return bundles.ContainsKey(name);
    }

    /// <summary>
    /// The bundle's bytes are in Application.persistentDataPath, under its name.
    /// </summary>
    public static void LoadAssetBundleFromBytes(string name)
    {
        string path = Application.persistentDataPath + "/" + name;

        if (!File.Exists(path))
        {
            Debug.LogWarning("* file path not found - " + path);
            return;
        }

        // The indexer, unlike Add, lets a second load of the same name replace the cached bundle;
        // the earlier one is not unloaded here.
        bundles[name] = AssetBundle.LoadFromMemory(File.ReadAllBytes(path));
    }

    public static T Load<T>(string name, string path) where T : Object
    {
        AssetBundle bundle;
        // A bundle that was never loaded gives null rather than an exception.
        if (!bundles.TryGetValue(name, out bundle))
        {
            return null;
        }
        return bundle.LoadAsset<T>(path);
    }
}
