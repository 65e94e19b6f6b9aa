/*
 * Creates GameObjects from Resources prefabs, with an optional reuse pool. Create resolves a name
 * or path through the prefab list and takes a pooled instance if one exists. Otherwise it loads
 * and instantiates the prefab, recording the resolved path of each pooled instance in
 * _dicPoolPath. Release uses that record to deactivate the object and stack it for reuse, or else
 * destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

// Loads prefabs by bundle path ("Prefab/Ui/PopUp/x.prefab", read from Resources without the
// extension). A prefab named in Txt/Prefab_List ("name path" lines) is found by its name, or by
// any path ending in that name; other paths load as given.
// Objects created with isPool go back to a pool on Release, unless Release is told to destroy.
public class ResourceManager : SingletoneMonobehaviour<ResourceManager>
{
    const string PREFAB_LIST_PATH = "Txt/Prefab_List";
    const string PREFAB_EXT = ".prefab";

    Dictionary<string, string> _dicPrefabPath = null;

    /// <summary>
    /// Idle instances per resolved path; a stack, so the most recently released one is handed out
    /// first.
    /// </summary>
    Dictionary<string, Stack<GameObject>> _dicPool = new Dictionary<string, Stack<GameObject>>();
    /// <summary>
    /// Every instance created with isPool, active or idle; entries stay across pool cycles and
    /// leave only when Release destroys the object.
    /// </summary>
    Dictionary<GameObject, string> _dicPoolPath = new Dictionary<GameObject, string>();

    public static bool isValid
    {
        get
        {
            // Searches the scene on each call rather than checking a cached instance.
            return null != FindObjectOfType<ResourceManager>();
        }
    }

    public Object Prefab_Create( string prefabName, bool isPool = true )
    {
        return Create( prefabName, isPool );
    }

    public Object Create( string path, bool isPool = true )
    {
        if ( string.IsNullOrEmpty( path ) ) return null;

        // Pool keys use the resolved path, so asking by name or by a listed path shares one pool.
        string listedPath = Get_Prefab_Path( path );
        if ( !string.IsNullOrEmpty( listedPath ) )
        {
            path = listedPath;
        }

        if ( isPool )
        {
            GameObject pooledObj = PopPool( path );
            if ( null != pooledObj ) return pooledObj;
        }

        GameObject prefab = Resources.Load( Get_Resource_Path( path ), typeof( GameObject ) ) as GameObject;

        if ( null == prefab )
        {
            JJDebug.LogError( "Load to fail : " + path );
            return null;
        }

        GameObject obj = Instantiate( prefab ) as GameObject;

        if ( isPool )
        {
            // A fresh Instantiate is always a new key, so Add cannot collide.
            _dicPoolPath.Add( obj, path );
        }

        return obj;
    }

    public bool TryCreate( string path, out GameObject obj )
    {
        // Never pooled, so releasing this object destroys it.
        obj = Create( path, false ) as GameObject;
        return null != obj;
    }

    public GameObject CreateGameObject( string path, Transform parent, bool isPool )
    {
        GameObject obj = Create( path, isPool ) as GameObject;

        if ( null != obj )
        {
            Util.LinkTransform( parent, obj.transform );
        }

        return obj;
    }

    public void Release( GameObject obj, bool isDestroy = false )
    {
        if ( null == obj ) return;

        string path;
        // Objects not created with isPool, and any object released with isDestroy, fall through to
        // destruction.
        if ( !isDestroy && _dicPoolPath.TryGetValue( obj, out path ) )
        {
            obj.SetActive( false );
            // Parked under the manager without keeping world position, so it lives as long as the
            // manager does.
            obj.transform.SetParent( transform, false );

            if ( !_dicPool.ContainsKey( path ) )
            {
                _dicPool.Add( path, new Stack<GameObject>() );
            }

            _dicPool[path].Push( obj );
            return;
        }

        _dicPoolPath.Remove( obj );
        Destroy( obj );
    }

    GameObject PopPool( string path )
    {
        Stack<GameObject> pool;
        if ( !_dicPool.TryGetValue( path, out pool ) ) return null;

        while ( pool.Count > 0 )
        {
            GameObject obj = pool.Pop();

            // Skips entries destroyed while idle, since Unity's null check is true for destroyed
            // objects.
            if ( null != obj )
            {
                // Comes back at the scene root and active; the caller re-parents it, as
                // CreateGameObject does.
                obj.transform.SetParent( null, false );
                obj.SetActive( true );
                return obj;
            }
        }

        return null;
    }

    string Get_Prefab_Path( string prefabNameOrPath )
    {
        if ( null == _dicPrefabPath )
        {
            Load_Prefab_List();
        }

        string path;
        // Matches by file name only: "Prefab/Ui/PopUp/x.prefab" and "x" both look up "x".
        if ( _dicPrefabPath.TryGetValue( System.IO.Path.GetFileNameWithoutExtension( prefabNameOrPath ), out path ) )
        {
            return path;
        }

        return null;
    }

    void Load_Prefab_List()
    {
        // Assigned before the load so a missing list file is not retried; with an empty table
        // every path loads as given.
        _dicPrefabPath = new Dictionary<string, string>();

        TextAsset pathFile = Resources.Load( PREFAB_LIST_PATH ) as TextAsset;

        if ( null == pathFile )
        {
            JJDebug.LogError( "Load to fail : " + PREFAB_LIST_PATH );
            return;
        }

        foreach ( string line in pathFile.text.Split( '\n' ) )
        {
            // Trim drops a trailing carriage return. Only the first two space-separated fields are
            // used, and a later line with the same name replaces an earlier one.
            string[] pathItem = line.Trim().Split( ' ' );

            if ( pathItem.Length < 2 ) continue;

            _dicPrefabPath[pathItem[0]] = pathItem[1];
        }
    }

    // "Prefab/Ui/PopUp/x.prefab" -> "Prefab/Ui/PopUp/x"
    string Get_Resource_Path( string path )
    {
        // Backslashes become slashes, so "Prefab\Ui\x.prefab" ends up as "Prefab/Ui/x".
        path = path.Replace( '\\', '/' );

        if ( path.EndsWith( PREFAB_EXT ) )
        {
            path = path.Substring( 0, path.Length - PREFAB_EXT.Length );
        }

        return path;
    }
}
