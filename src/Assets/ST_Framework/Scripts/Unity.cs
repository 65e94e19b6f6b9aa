/*
 * Small helpers: destroying a component's whole GameObject and nulling the reference, building
 * layer bit masks, and creating objects under a parent while keeping their local transform values.
 */
using UnityEngine;

namespace ST
{
    //! Unityの便利関数
    public static class Unity
    {
        //-----------------------------------------------------------------------------------
        //! @brief コンポーネントのGameObjectを破棄して参照を空にする
        //===================================================================================
        public static void DestroyGameObject<T_TYPE>(ref T_TYPE iComponent) where T_TYPE : Component
        {
            if (iComponent != null)
            {
                // Destroy is deferred to the end of the frame, so the reference is cleared at once
                // to stop further use; the whole GameObject goes, not only the component.
                Object.Destroy(iComponent.gameObject);
            }
            iComponent = null;
        }

        //-----------------------------------------------------------------------------------
        //! @brief レイヤーのマスク
        //===================================================================================
        public static int GetLayerMask(params Layer[] iLayers)
        {
            // No layers gives 0; layers 5 and 8 give 32 | 256 = 288.
            int lMask = 0;
            foreach (Layer lLayer in iLayers)
            {
                lMask |= GetLayerMask((int)lLayer);
            }
            return lMask;
        }

        public static int GetLayerMask(int iLayer)
        {
            // Meaningful for layers 0 to 31, the bits an int holds.
            return 1 << iLayer;
        }

        //-----------------------------------------------------------------------------------
        //! @brief 親の下に複製する
        //===================================================================================
        public static T_TYPE Instantiate<T_TYPE>(T_TYPE iPrefab, Transform iParent) where T_TYPE : Component
        {
            T_TYPE lObject = Object.Instantiate(iPrefab);
            // false keeps the prefab's local position, rotation and scale, now relative to
            // iParent.
            lObject.transform.SetParent(iParent, false);
            return lObject;
        }

        //-----------------------------------------------------------------------------------
        //! @brief 親の下に空のGameObjectを作る
        //===================================================================================
        public static GameObject CreateGameObject(string iName, Transform iParent)
        {
            GameObject lObject = new GameObject(iName);
            // Same local-space parenting: the new object sits at iParent's origin with identity
            // rotation and unit scale.
            lObject.transform.SetParent(iParent, false);
            return lObject;
        }
    }
}
