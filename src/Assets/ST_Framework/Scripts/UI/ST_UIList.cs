/*
 * Lays out RectTransform items in a grid on a content RectTransform, which is this object's own by
 * default, and resizes the content to fit. Add, Remove and Clear change the item list and then run
 * UpdateContent followed by UpdateStatus. UpdateStatus is an empty virtual hook. Items are placed
 * in groups of ListSize: HORIZONTAL fills each column downward and then moves right, while
 * VERTICAL fills each row rightward and then moves down. Awake creates the list, so no member may
 * be used before Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using ST;

//! ST_UIList コンポーネントを追加する
[AddComponentMenu("ST Framework/UI/List")]
public class ST_UIList : ST_UIBase {

  //===================================================================================
  // 定義
  //===================================================================================
  public enum ListDirection {
    /// <summary>
    /// HORIZONTAL stacks ListSize items downward per column and adds columns to the right.
    /// </summary>
    HORIZONTAL,
    /// <summary>
    /// VERTICAL places ListSize items rightward per row and adds rows downward.
    /// </summary>
    VERTICAL,
  }
  
  //===================================================================================
  // メンバ変数
  //===================================================================================
  //! リストのサイズ。HORIZONTALなら縦に何個、VERTICALなら横に何個並ぶか。
  public int              ListSize                  = 1;
  //! @brief 並ぶ方向
  public ListDirection    Direction;
  //! @brief リストの親
  private RectTransform   mContent                  = null;
  //! @brief リストの親のサイズ
  private Vector2         mContentSize;
  //! @brief アイテムのリスト
  private List<RectTransform> mItems                = null;
  

  //===================================================================================
  // 関数
  //===================================================================================
  //-----------------------------------------------------------------------------------
  //! @brief リストの親を取得する
  //===================================================================================
  public RectTransform GetContent() {
    return mContent;
  }

  //-----------------------------------------------------------------------------------
  //! @brief リストの親のサイズを取得する
  //===================================================================================
  public Vector2 GetSize() {
    return mContentSize;
  }

  //-----------------------------------------------------------------------------------
  //! @brief リストを取得する
  //===================================================================================
  public IEnumerable<RectTransform> GetItems() {
    // Returns the live list itself. Enumerating it while Add, Remove or Clear runs throws
    // InvalidOperationException.
    return mItems;
  }

  //-----------------------------------------------------------------------------------
  //! @brief リストの数を取得する
  //===================================================================================
  public int GetCount() {
    return mItems.Count;
  }

  //-----------------------------------------------------------------------------------
  //! @brief 指定番号のアイテムを取得する。
  //===================================================================================
  public RectTransform Get(int iIndex) {
    // An index outside 0..GetCount()-1 throws ArgumentOutOfRangeException.
    return mItems[iIndex];
  }
  
  //-----------------------------------------------------------------------------------
  //! @brief アイテムリストを空にする。
  //===================================================================================
  public void Clear(bool iIsDestroy = false) {
    // Unity destroys the GameObjects at the end of the frame, but the list is emptied at once.
    if (iIsDestroy == true) {
      foreach (RectTransform lItem in mItems) {
        GameObject.Destroy(lItem.gameObject);
      }
    }
    mItems.Clear();

    UpdateContent();
    UpdateStatus();
  }

  //-----------------------------------------------------------------------------------
  //! @brief アイテムを追加する。
  //===================================================================================
  public void Add(RectTransform iItem) {
    // SetParent with worldPositionStays = true rescales the item to keep its world size. Restoring
    // the saved localScale keeps the item's own scale values under the content instead.
    Vector3 lScale = iItem.localScale;
    iItem.SetParent(mContent, true);
    // The position is only a starting value, since UpdateContent overwrites anchoredPosition right
    // after.
    iItem.localPosition = Vector3.zero;
    iItem.localScale    = lScale;
    mItems.Add(iItem);

    UpdateContent();
    UpdateStatus();
  }

  //-----------------------------------------------------------------------------------
  //! @brief リストからアイテムを削除する。
  //===================================================================================
  public void Remove(RectTransform iItem, bool iIsDestroy = false) {
    // An item that is not in the list leaves the list unchanged, but the item is still destroyed
    // when asked and the layout still reruns. The null check keeps Destroy from being called on
    // null.
    mItems.Remove(iItem);
    if (iIsDestroy == true && iItem != null) {
      GameObject.Destroy(iItem.gameObject);
    }
    UpdateContent();
    UpdateStatus();
  }



  //===================================================================================
  // 関数 (sub)
  //===================================================================================

  //-----------------------------------------------------------------------------------
  //! @brief リスト親のサイズを更新する
  //===================================================================================
  public virtual void UpdateContent() {
    // The layout is rebuilt from scratch on every call.
    mContentSize = Vector2.zero;
    // i counts groups. ListSize 3 with 7 items gives groups of 3, 3 and 1. ListSize must be at
    // least 1, because with 0 and any item the outer condition never becomes false.
    for (int i = 0; i * ListSize < mItems.Count; i++) {
      Vector2 lLast = Vector2.zero;
      for (int j = 0; j < ListSize && i * ListSize + j < mItems.Count; ++j) {
        RectTransform lItem     = mItems[i * ListSize + j];
        // sizeDelta is taken as the item's width and height.
        Vector2       lItemSize = lItem.sizeDelta;
        if (Direction == ListDirection.HORIZONTAL) {//横に左詰め
          // Example: HORIZONTAL, ListSize 2, with items sized 100x40, 80x60 and 50x30. The first
          // two go to (0,0) and (0,-40), the column is 100 wide and 100 tall, and the third item
          // starts a new column at (100,0). The content ends at 150x100.
          lItem.anchoredPosition  = new Vector2(mContentSize.x, -lLast.y);
          lLast.x                 = Mathf.Max(lItemSize.x, lLast.x);
          lLast.y                 += lItemSize.y;
        } else {//縦に下詰め
          // The VERTICAL mirror: items advance by width along a row, the row height is the tallest
          // item, and each new row starts below the total height so far.
          lItem.anchoredPosition  = new Vector2(lLast.x, -mContentSize.y);
          lLast.x                 += lItemSize.x;
          lLast.y                 = Mathf.Max(lItemSize.y, lLast.y);
        }
      }
      if (Direction == ListDirection.HORIZONTAL) {//横に左詰め
        mContentSize.x += lLast.x;
        mContentSize.y = Mathf.Max(lLast.y, mContentSize.y);
      } else {//縦に下詰め
        mContentSize.x = Mathf.Max(lLast.x, mContentSize.x);
        mContentSize.y += lLast.y;
      }
    }
    // The content's sizeDelta becomes the total extent of all groups, or zero for an empty list.
    mContent.sizeDelta  = mContentSize;
  }

  //-----------------------------------------------------------------------------------
  //! @brief リガーメソッド
  //===================================================================================
  public virtual void UpdateStatus() {
    //do nothing
  }


  //===================================================================================
  // MonoBehaviour
  //===================================================================================
  protected override void Awake() {
    // Lays out on this object's own RectTransform. A subclass can call the overload to lay out on
    // another RectTransform.
    Awake(GetComponent<RectTransform>());
  }
  
  //-----------------------------------------------------------------------------------
  //! @brief Awake
  //===================================================================================
  protected void Awake(RectTransform iContent) {
    // base.Awake runs before mContent and mItems are set, so an overridden SetUp reached through
    // SetUpOnAwake still sees them null.
    base.Awake();
    mContent      = iContent;
    mContentSize  = Vector2.zero;
    mItems        = new List<RectTransform>();
    mContent.sizeDelta = mContentSize;
  }
}
