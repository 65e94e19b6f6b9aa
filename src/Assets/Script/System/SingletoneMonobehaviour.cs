/*
 * Gives each MonoBehaviour subclass one shared instance. Instance returns the cached one, or else
 * the first one found in the scene, or else a new GameObject named after the type that survives
 * scene loads. Awake caches the first instance to wake when none is cached yet, and later
 * instances do not replace it.
 */
using UnityEngine;

public class SingletoneMonobehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// Static fields are separate for each closed generic type, so every T has its own cached
    /// instance.
    /// </summary>
    static T _instance;

    public static T Instance
    {
        get
        {
            // Unity's == also treats a destroyed object as null, so a destroyed instance is looked
            // up or created again.
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();

                if (_instance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(obj);
                    _instance = obj.AddComponent<T>();
                }
            }
            return _instance;
        }
    }

    protected virtual void Awake()
    {
        if (_instance == null)
        {
            _instance = this as T;
        }
    }

    public virtual void Init()
    {
    }
}
