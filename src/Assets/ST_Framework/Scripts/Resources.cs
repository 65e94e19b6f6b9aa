/*
 * Thin wrappers over UnityEngine.Resources. One is a typed load by extension-less path; the other
 * loads a ScriptableObject from a file name that may carry an extension and can fall back to a
 * fresh instance.
 */
using System.IO;
using UnityEngine;

namespace ST
{
    //! リソース読み込み
    public static class Resources
    {
        //-----------------------------------------------------------------------------------
        //! @brief リソースを読み込む　パスは拡張子なし
        //===================================================================================
        public static T_TYPE Get<T_TYPE>(string iPath) where T_TYPE : Object
        {
            return UnityEngine.Resources.Load<T_TYPE>(iPath);
        }

        //-----------------------------------------------------------------------------------
        //! @brief ScriptableObjectを読み込む　見つからなければiIsCreateで新しく作る
        //===================================================================================
        public static T_TYPE GetScriptable<T_TYPE>(string iFileName, bool iIsCreate) where T_TYPE : ScriptableObject
        {
            // ChangeExtension with null strips the extension, e.g. "Settings.asset" becomes
            // "Settings".
            T_TYPE lAsset = UnityEngine.Resources.Load<T_TYPE>(Path.ChangeExtension(iFileName, null));
            if (lAsset == null && iIsCreate)
            {
                // The new instance exists only in memory, and this method does not save it;
                // without iIsCreate a missing asset returns null.
                lAsset = ScriptableObject.CreateInstance<T_TYPE>();
            }
            return lAsset;
        }
    }
}
