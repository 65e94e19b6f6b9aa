/*
 * Each frame, copies the chosen axes of position, rotation and scale from a target Transform onto
 * this object's Transform. Three TraceType bit-flag fields pick the axes for each channel.
 * SetTarget supplies the target and Awake clears it, so a SetTarget call made before Awake runs is
 * lost. Position and rotation are read and written in world space, scale in local space.
 */
using UnityEngine;

//! ST_TransformTracer コンポーネントを追加する
[AddComponentMenu("ST Framework/Utilities/Transform Tracer")]
public class ST_TransformTracer : MonoBehaviour {
  //===================================================================================
  // 定義
  //===================================================================================
  //! 追尾方法
  [System.Flags]
  public enum TraceType {
    /// <summary>
    /// NONE has no bits set, and Update skips a whole channel when its flag equals NONE.
    /// </summary>
    NONE  = 0,
    X     = (1 << 0),
    Y     = (1 << 1),
    Z     = (1 << 2),
    /// <summary>
    /// The combined values are ORs of the single-axis bits. For example, XZ is 1|4 = 5, so the
    /// channel takes x and z from the target and keeps its own y.
    /// </summary>
    XY    = (X|Y),
    XZ    = (X|Z),
    YZ    = (Y|Z),
    XYZ   = (X|Y|Z),
  }

  //===================================================================================
  // メンバ変数
  //===================================================================================
  //! 位置の追尾方法
  public TraceType PositionType;
  //! 回転角度の追尾方法
  public TraceType RotationType;
  //! スケール値の追尾方法
  public TraceType ScaleType;
  //! 自身の Transform コンポーネント
  private Transform mTransform;
  //! 追尾対象
  private Transform mTarget;


  //===================================================================================
  // 関数
  //===================================================================================
  //! 追尾対象をセットする
  public void SetTarget(Transform iTarget) {
    mTarget = iTarget;
  }



  //-----------------------------------------------------------------------------------
  // MonoBehaviour
  //-----------------------------------------------------------------------------------
  private void Awake() {
    mTransform  = transform;
    mTarget     = null;
  }

  private void Update() {
    // With no target nothing is changed. Unity's overloaded == also treats a destroyed target as
    // null here.
    if (mTarget == null) {
      return;
    }

    if (PositionType != TraceType.NONE) {
      // Start from this object's own world position so that unflagged axes keep their current
      // values. The vector is written back once, after all three axis checks.
      Vector3 lMyPosition     = mTransform.position;
      Vector3 lTargetPosition = mTarget.position;
      if ((PositionType & TraceType.X) != 0) {
        lMyPosition.x           = lTargetPosition.x;
      }
      if ((PositionType & TraceType.Y) != 0) {
        lMyPosition.y           = lTargetPosition.y;
      }
      if ((PositionType & TraceType.Z) != 0) {
        lMyPosition.z           = lTargetPosition.z;
      }
      mTransform.position     = lMyPosition;
    }

    if (RotationType != TraceType.NONE) {
      // Works axis by axis on world-space Euler angles. With RotationType = Y, only the y angle is
      // taken from the target.
      Vector3 lMyRotation     = mTransform.eulerAngles;
      Vector3 lTargetRotation = mTarget.eulerAngles;
      if ((RotationType & TraceType.X) != 0) {
        lMyRotation.x           = lTargetRotation.x;
      }
      if ((RotationType & TraceType.Y) != 0) {
        lMyRotation.y           = lTargetRotation.y;
      }
      if ((RotationType & TraceType.Z) != 0) {
        lMyRotation.z           = lTargetRotation.z;
      }
      mTransform.eulerAngles  = lMyRotation;
    }

    if (ScaleType != TraceType.NONE) {
      // Scale uses localScale on both sides, so the numbers match but the visible sizes differ
      // when the two parents are scaled differently.
      Vector3 lMyScale     = mTransform.localScale;
      Vector3 lTargetScale = mTarget.localScale;
      if ((ScaleType & TraceType.X) != 0) {
        lMyScale.x           = lTargetScale.x;
      }
      if ((ScaleType & TraceType.Y) != 0) {
        lMyScale.y           = lTargetScale.y;
      }
      if ((ScaleType & TraceType.Z) != 0) {
        lMyScale.z           = lTargetScale.z;
      }
      mTransform.localScale = lMyScale;
    }
  }

}
