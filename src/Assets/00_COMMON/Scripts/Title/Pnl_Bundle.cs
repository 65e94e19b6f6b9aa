/*
 * Drives the asset bundle download panel. Open checks for a stored UUID and chooses between two
 * displays: a narration sequence when none is stored, or rotating tips. Every frame, Update copies
 * the AssetBundleManager's load count into the progress widgets. Awake creates the manager on this
 * object and subscribes to its per-bundle and completion events. Start then hands the error
 * callback stored by Open to both TestServer and the manager. When the manager reports completion,
 * the handler unsubscribes, raises OnFinishBundleEvent and hides the panel.
 */
using UnityEngine;
using uTools;
using System.Collections;
using System;
using System.Text;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine.UI;

public class Pnl_Bundle : MonoBehaviour
{
	#region Variable
	private bool isLoadComplte = false;

	/// <summary>
	/// Seconds left before the next tip change. It starts at 0, so the first Update in tip mode
	/// shows a tip at once, and each shown tip sets it back to 5.
	/// </summary>
	private float _remainChangeTipsCoolTime;
	[SerializeField]
	private Text Tips;
	[SerializeField]
	private Image Tips_Image;
	public GameObject Tip;

	public Image NarrationProgressBar;
	public Text NarrationProgressText;
	public Text NarrationProgressPercentage;
	public Text NarrationTextNowDownloading;
	public GameObject Narration;
	public NarrationTextController NarrationText;
	public ImageFade FleetBahamut;
	public ImageFade[] Heroes;
	public ImageFade[] Lights;
	public GameObject LastCut;
	public ImageFade Fade;
	
	/// <summary>
	/// These indexes are used on both Heroes and Lights, so the two arrays must list the characters
	/// in the same order and hold at least five entries each.
	/// </summary>
	private const int HappyBomb = 0;
	private const int CoolPurine = 1;
	private const int PureLamia = 2;
	private const int CoeurlAce = 3;
	private const int GargoylePrince = 4;

	private int mFrameCount;
	private Action<int> callback;
	private List<string> Tips_List;
	private AssetBundleManager mAssetBundleManager;
	private Coroutine mNarrationCoroutine;
	#endregion

	#region Function
	/// <summary>
	/// Stores the callback and activates the panel. Start passes on whatever callback is stored at
	/// the moment it runs, so Open has to come first for errors to reach this callback.
	/// </summary>
	public void Open(Action<int> errorcallBack, List<string> tip)
	{
		callback = errorcallBack;

		this.gameObject.SetActive(true);
		// A null or empty UUID counts as a first download. It switches the panel to the narration
		// view, and Update checks the same flag every frame.
		var isFirst = string.IsNullOrEmpty(Util.Get_UUID());
		mIsFirstDownload = isFirst;

		if (isFirst)
		{
			this.Tip.SetActive(false);
			this.Narration.SetActive(true);
		}
		else
		{
			this.Tip.SetActive(true);
			this.Narration.SetActive(false);
            // Resetting paging makes the first tip after opening a freshly chosen random tip
            // rather than the next page of an old one.
            mIsPaging = false;
            mIndexKey = string.Empty;
        }

		NarrationTextNowDownloading.text = Singletone<TemporaryLocalizeStrings>.Instance.GetString("FIRST_DOWNLOAD_DOWNLOADING");
	}


	public Action OnFinishBundleEvent;

	public void Awake ()
	{
		// The manager lives on the panel's own GameObject. Both subscriptions made here are
		// removed again in assetbundleLoadCompleteHandler.
		mAssetBundleManager = this.gameObject.AddComponent<AssetBundleManager>();
		mAssetBundleManager.OnAssetBundleLoadComplete += assetbundleLoadCompleteHandler;
		mAssetBundleManager.OnAssetBundleLoaded += OnAssetBundleLoaded;
	}
	// Use this for initialization
	void Start ()
	{
		isLoadComplte = false;
		mFrameCount = 0;

		SingletoneMonobehaviour<TestServer>.Instance.Set_Exception_CallBack(callback);
		mAssetBundleManager._onException = callback;
	}

	/// <summary>
	/// Runs when the manager reports that all bundles are loaded. It unsubscribes first so later
	/// manager events no longer reach this panel, notifies any listener, and only then hides the
	/// panel.
	/// </summary>
	private void assetbundleLoadCompleteHandler()
	{
		isLoadComplte = true;
		mAssetBundleManager.OnAssetBundleLoaded -= OnAssetBundleLoaded;
		mAssetBundleManager.OnAssetBundleLoadComplete -= assetbundleLoadCompleteHandler;

		if (OnFinishBundleEvent != null)
		{
			OnFinishBundleEvent();
		}

		this.gameObject.SetActive(false);
	}


	void OnAssetBundleLoaded(string assetbundleName)
	{
		// Shows the running count per loaded bundle, e.g. "3 / 12" after the third of twelve
		// bundles.
		this.NarrationProgressText.text = string.Format("{0} / {1}", this.mAssetBundleManager.LoadCount, this.mAssetBundleManager.TotalCount);
	}



	private bool mIsFirstDownload = false;

	// Update is called once per frame
	void Update ()
	{
		if (mIsFirstDownload == true)
		{
			// mIsNarrationStart is cleared again at the end of NarrationCoroutine. While this is
			// still a first download, the sequence therefore starts over from a clean scene.
			if (this.mIsNarrationStart == false)
			{
				FleetBahamut.gameObject.SetActive(false);
				this.LastCut.SetActive(false);
				
				// Lights is indexed with Heroes.Length, so it must be at least as long as Heroes.
				for (int i = 0; i < Heroes.Length; ++i)
				{
					this.Heroes[i].gameObject.SetActive(false);
					this.Lights[i].gameObject.SetActive(false);
				}
				
				StartCoroutine(NarrationCoroutine());

				mIsNarrationStart = true;
			}
		}
		else
		{
			this._remainChangeTipsCoolTime -= Time.deltaTime;
			if (_remainChangeTipsCoolTime <= 0.0f)
			{
				var table = Singletone<TemporaryLocalizeStrings>.Instance.GetTips();

				var tipString = string.Empty;

                // Paging trace: a tip with 3 pages shows page 0, then 1, then 2, five seconds
                // apart. Then 2 + 1 >= 3 ends paging and a new random tip is picked. A one-page
                // tip sets mMaxPage to 1 and never pages.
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
                // A missing key or an empty page returns without resetting the cool time, so the
                // next frame tries again with a new random tip.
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

                // The image is looked up under Resources/Images using the tip key; when no sprite
                // exists, the image object is hidden.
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

		if (this.mAssetBundleManager != null)
		{
			float currCount = this.mAssetBundleManager.LoadCount;
			float downProgress = 0.0f;

			// Until the first bundle is counted the bar stays at 0. Example: 3 of 12 loaded gives
			// 0.25 fill and "25％".
			if (currCount != 0)
			{
				downProgress = Mathf.Clamp(currCount / this.mAssetBundleManager.TotalCount, 0.0f, 1.0f);
			}

			this.NarrationProgressBar.fillAmount = downProgress;
			this.NarrationProgressPercentage.text = ((int)Mathf.Clamp(downProgress * 100.0f, 0.0f, 100.0f)).ToString() + "％";
		}
	}

	private bool mIsNarrationStart = false;

    private int mToolTipIndex;
    private int mCurrentPage;
    private int mMaxPage;
    private string mIndexKey;
    private bool mIsPaging;

    /// <summary>
    /// Plays the first-download narration. Six localized lines are typed out in turn, and each is
    /// waited on until typing completes. The sequence shows the fleet image, then the four heroes
    /// with their lights, then the last cut, and closes on a black fade.
    /// </summary>
    IEnumerator NarrationCoroutine()
	{
		var localizeStrings = Singletone<TemporaryLocalizeStrings>.Instance;
		
		Fade.SetColor(Color.black);
		Fade.SetFade(true, 0.1f);
		// Each Fade step is awaited through IsFading before the next one starts, unless stated
		// otherwise below.
		while (Fade.IsFading())
		{
			yield return null;
		}
		
		NarrationText.SetDescription(string.Empty);
		NarrationText.TextAlphaSending.SetAlphaSpeed(0.7f);
		
		Fade.SetSpeed(3.0f);
		Fade.SetFade(false);
		while (Fade.IsFading())
		{
			yield return null;
		}

		NarrationText.SetDescription(localizeStrings.GetString("FIRST_DOWNLOAD_NARRATION_1"));
		while (NarrationText.GetIsCompleteTyping() == false)
		{
			yield return null;
		}
		
		yield return new WaitForSeconds(3.0f);
		
		

		NarrationText.SetDescription(localizeStrings.GetString("FIRST_DOWNLOAD_NARRATION_2"));
		FleetBahamut.gameObject.SetActive(true);
		FleetBahamut.SetFade(true, 2.0f, Color.white);
		while (FleetBahamut.IsFading())
		{
			yield return null;
		}

		
		while (NarrationText.GetIsCompleteTyping() == false)
		{
			yield return null;
		}
		
		yield return new WaitForSeconds(0.5f);
		
		
		
		Fade.SetFade(true, 2.0f);
		while (Fade.IsFading())
		{
			yield return null;
		}
		
		
		FleetBahamut.gameObject.SetActive(false);

		Fade.SetFade(false, 1.5f);
		while (Fade.IsFading())
		{
			yield return null;
		}
		
		NarrationText.SetDescription(localizeStrings.GetString("FIRST_DOWNLOAD_NARRATION_3"));

		Lights[CoeurlAce].gameObject.SetActive(true);
		Heroes[CoeurlAce].gameObject.SetActive(true);
		Lights[CoeurlAce].SetFade(true, 4.0f, Color.white);
		Heroes[CoeurlAce].SetFade(true, 2.0f);
		
		Lights[PureLamia].gameObject.SetActive(true);
		Heroes[PureLamia].gameObject.SetActive(true);
		Lights[PureLamia].SetFade(true, 6.0f, Color.white);
		Heroes[PureLamia].SetFade(true, 6.0f);
		
		Lights[CoolPurine].gameObject.SetActive(true);
		Heroes[CoolPurine].gameObject.SetActive(true);
		Lights[CoolPurine].SetFade(true, 8.0f, Color.white);
		Heroes[CoolPurine].SetFade(true, 7.0f);
		
		Lights[HappyBomb].gameObject.SetActive(true);
		Heroes[HappyBomb].gameObject.SetActive(true);
		Lights[HappyBomb].SetFade(true, 10.0f, Color.white);
		Heroes[HappyBomb].SetFade(true, 6.0f);
		while (NarrationText.GetIsCompleteTyping() == false)
		{
			yield return null;
		}
		
		yield return new WaitForSeconds(1.0f);
		
		NarrationText.SetDescription(localizeStrings.GetString("FIRST_DOWNLOAD_NARRATION_4"));
		while (NarrationText.GetIsCompleteTyping() == false)
		{
			yield return null;
		}
		
		
		Fade.SetFade(true, 6.0f, Color.white);
		
		
		yield return new WaitForSeconds(3.0f);
		
		
		NarrationText.SetDescription(localizeStrings.GetString("FIRST_DOWNLOAD_NARRATION_5"));
		while (NarrationText.GetIsCompleteTyping() == false)
		{
			yield return null;
		}
		
		yield return new WaitForSeconds(2.0f);
		while (Fade.IsFading())
		{
			yield return null;
		}
		
		for (int i = 0; i < Heroes.Length; ++i)
		{
			this.Heroes[i].gameObject.SetActive(false);
			this.Lights[i].gameObject.SetActive(false);
		}
		
		this.LastCut.SetActive(true);
		
		Fade.SetFade(false, 1.0f);
		
		NarrationText.SetDescription(localizeStrings.GetString("FIRST_DOWNLOAD_NARRATION_6"));
		while (NarrationText.GetIsCompleteTyping() == false)
		{
			yield return null;
		}
		
		yield return new WaitForSeconds(3.0f);




        while (Fade.IsFading())
		{
			yield return null;
		}
		
		Fade.SetFade(true, 5.0f, Color.black);
		while (Fade.IsFading())
		{
			yield return null;
		}
		
		this.mIsNarrationStart = false;
		
	}
	#endregion End of Function
}
