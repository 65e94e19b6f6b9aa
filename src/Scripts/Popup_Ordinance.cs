/*
 * Shows a fixed set of ordinance texts. Open fills the title and description from locale entry 1
 * and the three item labels from name entries 2, 3 and 4, then plays the popup sound. The confirm
 * button and the back key both close the topmost popup through UIManager without passing this
 * popup's id.
 */
using UnityEngine;
using UnityEngine.UI;

public class Popup_Ordinance : BasePopUpFrame {

    [SerializeField] private Text title;
    [SerializeField] private Text comment;

    [SerializeField] private Text Ordinance_1;
    [SerializeField] private Text Ordinance_2;
    [SerializeField] private Text Ordinance_3;

    public void OnClickConfirmButton()
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp();
    }

    private void OnEnable()
    {
        InputManager.OnClickBackButtonEvent += OnClickConfirmButton;
    }

    private void OnDisable()
    {
        InputManager.OnClickBackButtonEvent -= OnClickConfirmButton;
    }

    public override void Open(int popupId, System.Action<int, object> onselectEvent)
    {
        base.Open(popupId, onselectEvent);

        // The title and description share index 1 but come from the name table and the description
        // table respectively.
        this.title.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ordinance_name_locale, 1);
        this.comment.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ordinance_desc_locale, 1);

        this.Ordinance_1.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ordinance_name_locale, 2);
        this.Ordinance_2.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ordinance_name_locale, 3);
        this.Ordinance_3.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ordinance_name_locale, 4);
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_popup_creation);
    }
    
    public void Btn_Ordinance(int index)
    {
    }


}
