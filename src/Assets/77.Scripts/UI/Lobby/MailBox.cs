/*
 * Fills a scroll view with three placeholder mails in Start. Each row's receive button, and the
 * receive-all button, opens a yes/no popup and removes rows at once. _mailIds mirrors the scroll
 * view's order, so an id's position in that list is the index handed to
 * ScrollViewHelper.RemoveItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MailBox : BaseUIFrame
{
    [SerializeField]
    private ScrollViewHelper _scrollViewHelper;

    #region TEST
    private List<int> _mailIds = new List<int>();

    private void AddItem(int id, string title, string comment, DateTime recvDateTime)
    {
        // Returns early if the prefab or its MailListItem component is missing, leaving the scroll
        // view unchanged.
        GameObject obj = ResourceManager.Instance.Prefab_Create("UIs/Lobby/MailListItem", false) as GameObject;
        if (obj == null)
            return;
        MailListItem mailItem = obj.GetComponent<MailListItem>();
        if (mailItem == null)
            return;

        _scrollViewHelper.AddItem(mailItem);

        mailItem.Set(
            id,
            title,
            comment,
            recvDateTime,
            OnClickReceive);
    }

    #endregion


    private void OnClickReceive(int mailId)
    {
        JJDebug.Log("Recv Mail : " + mailId);
        SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp(
            Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_title_locale, 15),
            Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_locale, 21),
            OnClickConfirm);

        // The row is removed right after the popup opens, whatever the answer, since
        // OnClickConfirm only closes the popup.
        RemoveItem(mailId);
    }

    private void OnClickConfirm(int popupId, object value)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);
    }

    public void OnClickAllReceiveButton()
    {
        JJDebug.Log("Receive All");

        SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp(
            Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_title_locale, 15),
            string.Format(Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_locale, 22), _mailIds.Count),
            OnClickConfirm);

        _scrollViewHelper.Clear();
        _mailIds.Clear();
        
    }

    void RemoveItem(int mailId)
    {
        // Linear search: the first match is removed from both lists and the content size is
        // recalculated, and an unknown id changes nothing.
        for (int i = 0; i < _mailIds.Count; i++)
        {
            if (_mailIds[i] == mailId)
            {
                _mailIds.RemoveAt(i);

                _scrollViewHelper.RemoveItem(i);
                _scrollViewHelper.CalcurateContentSize();
                return;
            }
        }
    }

    public void OnClickBackButton()
    {
        GameSceneController.Instance.CloseUi(this);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        InputManager.OnClickBackButtonEvent += OnClickBackButton;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        InputManager.OnClickBackButtonEvent -= OnClickBackButton;
    }
    // Use this for initialization
    void Start ()
    {
        // Test Code
        _mailIds.Clear();
        for (int i = 0; i < 3; i++)
        {
            AddItem(i, string.Format("title <{0}>", i), string.Format("comment <{0}>", i), DateTime.Now);
            _mailIds.Add(i);
        }

        // Content size is recalculated once after all rows are added rather than once per row.
        _scrollViewHelper.CalcurateContentSize();
        // END TEST CODE
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
