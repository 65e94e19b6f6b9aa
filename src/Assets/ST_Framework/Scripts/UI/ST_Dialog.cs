/*
 * SetUp matches child ST_ButtonAction objects to the Button enum by GameObject name, shows only
 * the requested ones and tags each with its Button value. A press records the result and
 * terminates the menu, so the resume object's OnResume can read GetResult.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ST;

//! メッセージとボタン(OK / YES / NO)のダイアログ: ボタンは同名の ST_ButtonAction、押されると結果を覚えて終了する
public class ST_Dialog : ST_Menu {
  //! ボタン
  public enum Button {
    OK,
    YES,
    NO,
  }

  //! メッセージ
  public Text Message;

  //! 表示するボタン　先頭がキャンセル(ESCAPE)扱い
  private Button[]  mButtons;
  //! 押されたボタン
  private Button    mResult;


  public Button GetResult() {
    return mResult;
  }

  //-----------------------------------------------------------------------------------
  //! @brief メッセージとボタンを設定する　ボタンが無ければfalse
  //===================================================================================
  public bool SetUp(string iMessage, params Button[] iButtons) {
    if (iButtons == null || iButtons.Length == 0) {
      return false;
    }

    int lFound = 0;
    // Includes inactive children, so buttons hidden by a previous SetUp can be shown again.
    foreach (ST_ButtonAction lAction in GetComponentsInChildren<ST_ButtonAction>(true)) {
      Button lButton;
      if (Enum.TryParse<Button>(lAction.name, out lButton) == false) {
        continue;
      }
      bool lIsUse = Array.IndexOf(iButtons, lButton) >= 0;
      lAction.gameObject.SetActive(lIsUse);
      if (lIsUse == true) {
        lAction.SetParameter<Button>(lButton);
        lFound++;
      }
    }
    // lFound counts matching objects, not distinct buttons. On failure the button visibility has
    // already changed, but the message and button list have not.
    if (lFound < iButtons.Length) {
      return false;
    }

    Message.text = iMessage;
    mButtons     = iButtons;
    return true;
  }

  //===================================================================================
  // ST_Menu
  //===================================================================================
  protected override bool OnButtonPressed(ST_ButtonAction iButton) {
    if (iButton.ButtonType == ST_ButtonAction.Type.ESCAPE) {
      // An escape press maps to the first listed button: SetUp(msg, NO, YES) makes escape answer
      // NO.
      mResult = mButtons[0];
    } else {
      mResult = iButton.GetParameter<Button>();
    }
    Terminate();
    return true;
  }
}
