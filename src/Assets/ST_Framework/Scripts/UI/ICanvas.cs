/*
 * Implementers report their scale factor and convert positions between screen and canvas space.
 */
using UnityEngine;

namespace ST
{
  //! UIの親キャンバス: スクリーン位置とキャンバス位置の変換 (ST_UIBase が上方向に探す)
  public interface ICanvas {
    float GetScaleFactor();
    Vector3 ScreenToCanvasPosition(Vector3 iScreen);
    Vector3 CanvasToScreenPosition(Vector3 iCanvas);
  }
}
