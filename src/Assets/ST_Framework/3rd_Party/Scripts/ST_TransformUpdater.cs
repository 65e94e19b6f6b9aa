/*
 * Sets this object's Transform.hasChanged to true every frame, so any code that polls that flag
 * sees the Transform as changed each frame.
 */
using UnityEngine;

//! ST_TransformUpdater コンポーネントを追加する
[AddComponentMenu("ST Framework/Utilities/Transform Updater")]
public class ST_TransformUpdater : MonoBehaviour {
  //-----------------------------------------------------------------------------------
  // MonoBehaviour
  //-----------------------------------------------------------------------------------
  private void Update() {
    transform.hasChanged = true;
  }
}
