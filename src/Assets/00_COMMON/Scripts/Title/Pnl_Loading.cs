/*
 * Loads the downloaded data tables and locale tables into their managers, showing row progress and
 * rotating tips meanwhile. Open stores the error callback, registers it with TestServer and asks
 * DataTableManager to load with Get_DataCallBack. That callback starts one coroutine per table
 * set. The locale coroutine waits for the flag set at the end of the data coroutine, so the two
 * use the shared progress widgets one after the other. When the locale tables are stored,
 * Load_Check is set and OnFinishPatchEvent(true) is raised if a listener is attached.
 */
using UnityEngine;
using uTools;
using System.Collections;
using System;
using System.Text;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine.UI;

public class Pnl_Loading : MonoBehaviour
{
    #region Variable
    public Action<bool> OnFinishPatchEvent;

    [SerializeField]
    private Text Tips;
    [SerializeField]
    private Image Tips_Image;
    [SerializeField]
    private Image progress_bar;
    [SerializeField]
    private Text progress_text;
    [SerializeField]
    private Text ProgressPercentage;
    [SerializeField]
    private Text TextNowChecking;

    /// <summary>
    /// Set when every data table row has been stored; Start_LoadLocaleTable polls it before doing
    /// any work.
    /// </summary>
    private bool Datatable_Load_Check;
    Action<int> callback = null;
    private float _remainChangeTipsCoolTime;

    private int mToolTipIndex;
    private int mCurrentPage;
    private int mMaxPage;
    private string mIndexKey;
    private bool mIsPaging;

    private List<string> Tips_List = null;
    #endregion

    #region Function
    /// <summary>
    /// Starts the data table load as soon as the panel opens. The tip list is kept, but tips are
    /// taken from TemporaryLocalizeStrings in Update.
    /// </summary>
    public void Open(Action<int> errorcallBack, List<string> tip)
    {
        Tips_List = tip;
        callback = errorcallBack;
        this.gameObject.SetActive(true);
        SingletoneMonobehaviour<TestServer>.Instance.Set_Exception_CallBack(callback);
        Singletone<DataTableManager>.Instance.Load_DataTable(Get_DataCallBack, 0);
        TextNowChecking.text = Singletone<TemporaryLocalizeStrings>.Instance.GetString("AWAKE_SCENE_DATA_CHECK");
    }

    public void Get_DataCallBack(object[] obj)
    {
        // obj[0] must be the data table dictionary and obj[1] the locale dictionary. Starting a
        // coroutine by name allows exactly one argument, which each of these takes.
        this.StartCoroutine("Start_LoadDataTable", obj[0]);
        this.StartCoroutine("Start_LoadLocaleTable", obj[1]);
    }

    IEnumerator Start_LoadDataTable(Dictionary<string, List<JSONNode>> table)
    {
        int max_count = table.Count;
        int cur_count = 0;

        this.progress_bar.fillAmount = 0f;
        foreach (KeyValuePair<string, List<JSONNode>> pair in table)
        {
            // Progress restarts for each sheet, so the widgets show rows of the current sheet
            // rather than of the whole set.
            this.progress_bar.fillAmount = 0f;
            cur_count = 0;
            max_count = pair.Value.Count;

            for (int i = 0; i < pair.Value.Count; ++i)
            {
                Singletone<DataTableManager>.Instance.Set_DataTable(pair.Key, pair.Value[i]);

                cur_count++;
                float aDownloadProgress = (float)cur_count / (float)max_count;

                this.progress_bar.fillAmount = aDownloadProgress;
                this.progress_text.text = string.Format("{0} / {1}", cur_count, max_count);

                this.ProgressPercentage.text = ((int)Mathf.Clamp(aDownloadProgress * 100.0f, 0.0f, 100.0f)).ToString() + "％";

                // Yields one frame per 50 rows. Trace for a 120-row sheet: it pauses after rows 50
                // and 100, and at row 60 shows fill 0.5, "60 / 120" and "50％".
                if (cur_count % 50 == 0)
                {
                    yield return null;
                }
            }
        }

        this.Datatable_Load_Check = true;
        yield break;
    }

    IEnumerator Start_LoadLocaleTable(Dictionary<string, List<JSONNode>> table)
    {
        while (this.Datatable_Load_Check == false)
            yield return null;

        int max_count = table.Count;
        int cur_count = 0;

        this.progress_bar.fillAmount = 0f;
        foreach (KeyValuePair<string, List<JSONNode>> pair in table)
        {
            this.progress_bar.fillAmount = 0f;
            cur_count = 0;
            max_count = pair.Value.Count;

            locale_data_sheet sheet = new locale_data_sheet();
            // Each key must be a LOCALE_DATA name. Otherwise Enum.Parse throws, and the coroutine
            // stops before the finish event.
            sheet.Type = (LOCALE_DATA)Enum.Parse(typeof(LOCALE_DATA), pair.Key);
            // Only ui_locale sheets use string ids; every other sheet is read with integer ids.
            sheet.IsIntId = !(sheet.Type == LOCALE_DATA.ui_locale);

            for (int i = 0; i < pair.Value.Count; ++i)
            {
                locale_data_Item item = new locale_data_Item(sheet.IsIntId, pair.Value[i]);
                sheet.List.Add(item);

                cur_count++;
                float aDownloadProgress = (float)cur_count / (float)max_count;

                this.progress_bar.fillAmount = aDownloadProgress;
                this.progress_text.text = cur_count + " / " + max_count;

                this.ProgressPercentage.text = ((int)Mathf.Clamp(aDownloadProgress * 100.0f, 0.0f, 100.0f)).ToString() + "％";

                if (cur_count % 50 == 0)
                {
                    yield return null;
                }
            }

            // A sheet reaches LocaleDataManager only after all its rows are added.
            Singletone<LocaleDataManager>.Instance.Set_LocaleTable(sheet);
        }

        // Load_Check is set only when a listener is attached, and both are done after the last
        // sheet is stored.
        if (this.OnFinishPatchEvent != null)
        {
            Singletone<DataTableManager>.Instance.Load_Check = true;
            this.OnFinishPatchEvent(true);
        }
    }

    IEnumerator DelayShow()
    {
        // Raises the finish event with true after five seconds, without loading anything.
        yield return new WaitForSeconds(5f);

        if (this.OnFinishPatchEvent != null)
            this.OnFinishPatchEvent(true);
    }


    // Use this for initialization
    void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{
        this._remainChangeTipsCoolTime -= Time.deltaTime;
		if (_remainChangeTipsCoolTime <= 0.0f)
		{

			var table = Singletone<TemporaryLocalizeStrings>.Instance.GetTips();
            
			var tipString = string.Empty;

            // Same tip rotation as the bundle panel. A page of a multi-page tip is shown every 5
            // seconds, then a new random tip is picked once the last page is reached.
            if (mCurrentPage + 1 >= mMaxPage)
            {
                mIsPaging = false;
            }


            // 팁 제시
            if (!mIsPaging)
            {
                mToolTipIndex = UnityEngine.Random.Range(0, table.Count);
                mIndexKey = string.Format(Popup_Tips.TIPS_NAME_FORMAT, mToolTipIndex);
                mCurrentPage = 0;
            }
            else
            {
                mCurrentPage++;
            }

            
            LocalizeString[] localizeStrs;
            // A missing key or an empty page returns with the cool time still expired, so another
            // random tip is tried on the next frame.
            if (table.TryGetValue(mIndexKey, out localizeStrs))
            {
                tipString = Singletone<TemporaryLocalizeStrings>.Instance.GetTipsString(mIndexKey, mCurrentPage);
                mMaxPage = localizeStrs.Length;
                if (mMaxPage > 1)
                {
                    mIsPaging = true;
                }

                if (string.IsNullOrEmpty(tipString))
                {
                    mIsPaging = false;
                    return;
                }
            }
            else
            {
                mIsPaging = false;
                return;
            }
            Tips.text = tipString;

            // The tip image comes from Resources/Images under the tip key and is hidden when no
            // sprite is found.
            var sprite = Resources.Load<Sprite>("Images/" + mIndexKey);
			var isActive = sprite != null ? true : false;
            if (isActive)
            {
                Tips_Image.sprite = sprite != null ? sprite : null;
            }
            Tips_Image.gameObject.SetActive(isActive);
            _remainChangeTipsCoolTime = 5.0f;
        }
    }
    #endregion
}
