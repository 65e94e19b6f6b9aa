/*
 * Holds one shared T per subclass: GetInstance finds one in the scene or creates a persistent one,
 * and Awake adopts the first component and calls Initialize.
 */
using UnityEngine;

public class ST_Singleton<T> : MonoBehaviour where T : ST_Singleton<T>
{
    static T mInstance;

    public static T GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = FindObjectOfType<T>();

            if (mInstance == null)
            {
                GameObject lObject = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(lObject);
                mInstance = lObject.AddComponent<T>();
            }
        }
        return mInstance;
    }

    void Awake()
    {
        // Later duplicates are not adopted and skip Initialize.
        if (mInstance == null || mInstance == this)
        {
            mInstance = this as T;
            Initialize();
        }
    }

    protected virtual void Initialize()
    {
    }
}
