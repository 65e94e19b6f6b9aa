/*
 * SetString looks up each character's index in Characters and takes the sprite at that index. It
 * fills child Images in order, creating more as needed, then shows only the used ones and spaces
 * them Width apart around the local origin.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//! 文字列を画像で表示する (スコア・ダメージ・コンボの数字): 1文字ごとに Image を横に並べ、中央に揃える
public class ST_ImageString : MonoBehaviour {
  //! 表示できる文字　Sprites と同じ順
  public string       Characters  = "0123456789";
  //! 文字の画像
  public Sprite[]     Sprites;
  //! 1文字の幅
  public float        Width       = 32.0f;

  //! 文字の Image　足りなければ作る
  [SerializeField]
  private List<Image> mImages     = new List<Image>();


  public List<Image> Images {
    get { return mImages; }
  }

  //-----------------------------------------------------------------------------------
  //! @brief 文字列を設定する　画像の無い文字は飛ばす
  //===================================================================================
  public void SetString(string iString) {
    int lCount = 0;
    // Characters with no sprite are skipped without leaving a gap: with the default set, "1,234"
    // shows four images.
    foreach (char lChar in iString) {
      int lIndex = Characters.IndexOf(lChar);
      if (lIndex < 0 || lIndex >= Sprites.Length) {
        continue;
      }
      GetImage(lCount).sprite = Sprites[lIndex];
      lCount++;
    }

    for (int i = 0; i < mImages.Count; i++) {
      mImages[i].gameObject.SetActive(i < lCount);
      // Offsets are centered on zero: four characters at width 32 sit at -48, -16, 16 and 48; an
      // empty result hides every image.
      mImages[i].rectTransform.localPosition = new Vector3((i - (lCount - 1) * 0.5f) * Width, 0.0f, 0.0f);
    }
  }

  private Image GetImage(int iIndex) {
    // Indexes arrive in increasing order, so a miss is always the next slot and the list stays
    // contiguous.
    if (iIndex < mImages.Count) {
      return mImages[iIndex];
    }

    GameObject lObject = new GameObject("Char_" + iIndex, typeof(RectTransform));
    // New images inherit this object's layer and keep local coordinates under it.
    lObject.layer = gameObject.layer;
    lObject.transform.SetParent(transform, false);
    Image lImage = lObject.AddComponent<Image>();
    mImages.Add(lImage);
    return lImage;
  }
}
