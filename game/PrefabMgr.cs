/*
 * Loads prefabs from Resources under the "Prefabs/" root and caches them. loadPrefab serves
 * general prefabs; the screen, dialog and item wrappers add a subfolder and skip the cache by
 * default. Level prefabs use a separate cache that cleanLevelPrefab empties in one step. Both
 * clean methods drop cache entries and then ask Unity to unload assets that are no longer
 * referenced.
 */
using System.Collections.Generic;
using UnityEngine;
using SelbeRix.Utils;
using SelbeRix.App;

public class PrefabMgr : Singleton<PrefabMgr>
{
    public const string FolderPrefabs = "Prefabs/";
    public const string FolderPrefabs_Screen = "Screens/";
    public const string FolderPrefabs_Dialog = "Dialogs/";
    public const string FolderPrefabs_Item = "Items/";

    private Dictionary<string, GameObject> prefabPool = new Dictionary<string, GameObject>();
    private Dictionary<string, GameObject> levelPrefabPool = new Dictionary<string, GameObject>();

    /// <summary>
    /// A cached name returns the cached object even when needAddToPool is false. A failed load logs
    /// an error, returns null and is not cached, so the next call tries again.
    /// </summary>
    public GameObject loadPrefab(string prefabString, bool needAddToPool = true)
    {
        if (!prefabPool.ContainsKey(prefabString))
        {
            GameObject go = Resources.Load(FolderPrefabs + prefabString, typeof(GameObject)) as GameObject;
            if (go == null)
            {
                Debugger.LogDError(FolderPrefabs + prefabString + " does not exists.");
                return null;  
            }

            if (needAddToPool)
                prefabPool.Add(prefabString, go);
            return go;
        }
        else
        {
            return prefabPool[prefabString];
        }
    }

    public GameObject loadScreenPrefab(string prefabName, bool needAddToPool = false)
    {
        // The cache key includes the subfolder, so for example "Screens/Home" is loaded from
        // "Prefabs/Screens/Home".
        return loadPrefab(FolderPrefabs_Screen + prefabName, needAddToPool);
    }

    public GameObject loadDialogPrefab(string p_prefabName, bool needAddToPool = false)
    {
        return loadPrefab(FolderPrefabs_Dialog + p_prefabName, needAddToPool);
    }

    public GameObject loadItemPrefab(string p_prefabName, bool needAddToPool = false)
    {
        return loadPrefab(FolderPrefabs_Item + p_prefabName, needAddToPool);
    }

    /// <summary>
    /// Always caches, keyed by "Screens/" plus the name, in a map separate from the one
    /// loadScreenPrefab uses.
    /// </summary>
    public GameObject loadLevelPrefab(string p_prefabName)
    {
        string str = FolderPrefabs_Screen + p_prefabName;
        if (!levelPrefabPool.ContainsKey(str))
        {
            GameObject go = Resources.Load(FolderPrefabs + str, typeof(GameObject)) as GameObject;
            if (go == null)
            {
                Debugger.LogDError("Prefab \"" + str + "\" does not exists.");
                return null;
            }
            levelPrefabPool.Add(str, go);
            return go;
        }
        else
        {
            return levelPrefabPool[str];
        }
    }

    public void cleanLevelPrefab()
    {
        // Unloading runs only when the level cache had entries to clear.
        if(levelPrefabPool.Count > 0)
        {
			levelPrefabPool.Clear ();
			Resources.UnloadUnusedAssets ();
        }
    }

    public void cleanPrefab(string name)
    {
        if(prefabPool.ContainsKey(name))
        {
            prefabPool.Remove(name);
        }
        Resources.UnloadUnusedAssets();
    }

}
