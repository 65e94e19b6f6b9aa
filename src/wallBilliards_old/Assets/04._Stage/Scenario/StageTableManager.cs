/*
 * Keeps inspector-filled groups of sprites and prefabs and resolves them by name. Awake registers
 * the scene instance and flattens every group into two dictionaries keyed by lowercase name.
 * GetResSprite and GetResPrefab then resolve either a "group/name" by scanning the matching group,
 * or a bare name through the dictionary. A miss falls back to the serialized default sprite or
 * object with a warning. The static Instance is cleared on destroy and on quit, and is otherwise
 * found by searching all loaded Transforms.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using StructResManager;





public class StageTableManager : MonoBehaviour
{
    [SerializeField]
    private Sprite defaultSprite;
    [SerializeField]
    private GameObject defaultObject;
    
    
    /// <summary>
    /// Each entry is a named group. Every asset name inside the groups feeds DicResSprite, while
    /// the group name only matters for "group/name" lookups.
    /// </summary>
    public List<StructResManager.stResSprite> ListResSprite = new List<StructResManager.stResSprite>();
    private Dictionary<string, Sprite> DicResSprite = new Dictionary<string, Sprite>();

    public List<StructResManager.stResGameObject> ListResPrefab = new List<StructResManager.stResGameObject>();
    private Dictionary<string, GameObject> DicResPrefab = new Dictionary<string, GameObject>();






    // static instance, looked up in the scene when not yet set.
    private static StageTableManager instance = null;
    /// <summary>
    /// When no instance is set, FindObjectsOfTypeAll also returns inactive objects. A
    /// StageTableManager on a disabled GameObject can therefore be returned before its Awake has
    /// filled the dictionaries, which the lazy rebuild in the getters covers.
    /// </summary>
    public static StageTableManager Instance
    {
        get
        {
            if (instance == null)
            {
                Transform[] trList = Resources.FindObjectsOfTypeAll(typeof(Transform)) as Transform[];

                foreach (Transform tr in trList)
                {
                    instance = tr.GetComponent<StageTableManager>();
                    if (null != instance)
                    {
                        return instance;
                    }
                }

                // If it is still null, report it
                if (!instance)
                {
                    Debug.LogError("There needs to be one active " + "StageTableManager" + " script on a GameObject in your scene.");
                }
            }
            return instance;
        }
    }




    public void OnApplicationQuit()
    {
        instance = null;
    }



    void Awake()
    {
        // Assigned unconditionally, so a manager that runs Awake replaces any instance found
        // earlier by the search.
        instance = this;
        
        Init_Dictionary();
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Rebuilds both dictionaries from scratch. Null entries are skipped, names are lowercased, and
    /// on a duplicate name the first entry is kept and a warning is logged. For example, "Rock" in
    /// group A and "rock" in group B both map to "rock", and only A's asset is stored.
    /// </summary>
    public void Init_Dictionary()
    {
       
        DicResSprite.Clear();
        for (int i = 0; i < ListResSprite.Count; i++)
        {
            for (int j = 0; j < ListResSprite[i].listData.Count; j++)
            {
                Sprite lResSprite = ListResSprite[i].listData[j];
                if (lResSprite == null)
                {
                    continue;
                }

                string lChangeName = lResSprite.name.ToLower();

                if (DicResSprite.ContainsKey(lChangeName))
                {
                    Debug.LogWarning("*** StageTableManager::Init_Dictionary() #1 Same Name -> " + lChangeName);
                }
                else
                {
                    DicResSprite.Add(lChangeName, lResSprite);
                }
            }
        }



       
        DicResPrefab.Clear();
        for (int i = 0; i < ListResPrefab.Count; i++)
        {
            for (int j = 0; j < ListResPrefab[i].listData.Count; j++)
            {
                GameObject lResGameObject = ListResPrefab[i].listData[j];
                if (lResGameObject == null)
                {
                    continue;
                }

                string lChangeName = lResGameObject.name.ToLower();

                if (DicResPrefab.ContainsKey(lChangeName))
                {
                    Debug.LogWarning("*** StageTableManager::Init_Dictionary() #2 Same Name -> " + lChangeName);
                }
                else
                {
                    DicResPrefab.Add(lChangeName, lResGameObject);
                }
            }
        }
    }

    public Sprite GetResSprite(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return defaultSprite;
        }

        // An empty dictionary with a non-empty list means Init_Dictionary has not run yet. If
        // every listed sprite is null, the dictionary stays empty and this rebuild repeats on each
        // call.
        if (DicResSprite.Count == 0 && ListResSprite.Count > 0)
        {
            Init_Dictionary();
        }

        string lfullname = name.ToLower();
        // Only the first slash splits the name: "stage/rock01" gives group "stage" and file
        // "rock01", while "a/b/c" gives group "a" and file "b/c".
        int lindex = lfullname.IndexOf("/");

        if (lindex > -1)
        {
            string lgroupname = lfullname.Substring(0, lindex);
            string lfilename = lfullname.Substring(lindex + 1);

            for (int i = 0; i < ListResSprite.Count; i++)
            {
                // Only the requested name is lowercased, and groupName is compared as stored, so a
                // group can only match when its serialized name is lowercase. Asset names are
                // lowercased per entry, and the first match in list order wins.
                if (lgroupname == ListResSprite[i].groupName)
                {
                    for (int j = 0; j < ListResSprite[i].listData.Count; j++)
                    {
                        if (ListResSprite[i].listData[j] != null && lfilename == ListResSprite[i].listData[j].name.ToLower())
                        {
                            return ListResSprite[i].listData[j];
                        }
                    }
                }
            }
        }
        else
        {
            if (DicResSprite.ContainsKey(lfullname))
            {
                return DicResSprite[lfullname];
            }
        }

        // Reached both for an unknown bare name and for a failed group search. A "group/name" miss
        // never falls back to the bare-name dictionary.
        Debug.LogWarning("*** Warning StageTableManager::GetResSprite() -> [" + name + "] Count[" + DicResSprite.Count + "]");
        
        return defaultSprite;
    }


    /// <summary>
    /// Mirrors GetResSprite for prefabs, with the same lazy rebuild, slash split, case rules and
    /// fallback, here to defaultObject.
    /// </summary>
    public GameObject GetResPrefab(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return defaultObject;
        }

        if (DicResPrefab.Count == 0 && ListResPrefab.Count > 0)
        {
            Init_Dictionary();
        }

        string lfullname = name.ToLower();
        int lindex = lfullname.IndexOf("/");

        if (lindex > -1)
        {
            string lgroupname = lfullname.Substring(0, lindex);
            string lfilename = lfullname.Substring(lindex + 1);

            for (int i = 0; i < ListResPrefab.Count; i++)
            {
                if (lgroupname == ListResPrefab[i].groupName)
                {
                    for (int j = 0; j < ListResPrefab[i].listData.Count; j++)
                    {
                        if (ListResPrefab[i].listData[j] != null && lfilename == ListResPrefab[i].listData[j].name.ToLower())
                        {
                            return ListResPrefab[i].listData[j];
                        }
                    }
                }
            }
        }
        else
        {
            if (DicResPrefab.ContainsKey(lfullname))
            {
                return DicResPrefab[lfullname];
            }
        }

        Debug.LogWarning("*** Warning StageTableManager::GetResPrefab() -> [" + name + "], DicResPrefab Count=" + DicResPrefab.Count + ", ListResPrefab Count=" + ListResPrefab.Count);

        return defaultObject;
    }
}
