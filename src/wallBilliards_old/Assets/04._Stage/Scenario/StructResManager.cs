/*
 * Declares serializable inspector containers that pair a group name with a list of textures,
 * GameObjects, sprites or generic Objects. The generic container converts implicitly into any
 * typed one by casting each element, in order, into a newly created list.
 */
using UnityEngine;
using System.Collections.Generic;


namespace StructResManager
{
    [System.Serializable]
    public class stResTexture2D
    {
        public string groupName;

        public List<Texture2D> listData = new List<Texture2D>();
    }


    [System.Serializable]
    public class stResGameObject
    {
        public string groupName;

        public List<GameObject> listData = new List<GameObject>();
    }

    [System.Serializable]
    public class stResSprite
    {
        public string groupName;

        public List<Sprite> listData = new List<Sprite>();
    }

    [System.Serializable]
    public class stResScanObject
    {
        public string groupName;
        /// <summary>
        /// Entries keep their order through each conversion, and a null entry stays null in the
        /// result.
        /// </summary>
        public List<Object> listData = new List<Object>();

        /// <summary>
        /// Each element cast throws InvalidCastException when an entry is a non-null object of
        /// another type, so a single wrong-typed entry makes the whole conversion fail.
        /// </summary>
        public static implicit operator stResTexture2D(stResScanObject m)
        {
            stResTexture2D retValue = new stResTexture2D();
            retValue.groupName = m.groupName;
            for (int i = 0; i < m.listData.Count; i++)
            {
                retValue.listData.Add((Texture2D)m.listData[i]);
            }
            return retValue;
        }

        public static implicit operator stResGameObject(stResScanObject m)
        {
            stResGameObject retValue = new stResGameObject();
            retValue.groupName = m.groupName;
            for (int i = 0; i < m.listData.Count; i++)
            {
                retValue.listData.Add((GameObject)m.listData[i]);
            }
            return retValue;
        }

        public static implicit operator stResSprite(stResScanObject m)
        {
            stResSprite retValue = new stResSprite();
            retValue.groupName = m.groupName;
            for (int i = 0; i < m.listData.Count; i++)
            {
                retValue.listData.Add((Sprite)m.listData[i]);
            }
            return retValue;
        }
    }
}
