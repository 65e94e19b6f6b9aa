using UnityEngine;
using UnityEngine.UI;

public class Menu_Tips : BaseUIFrame
{
    #region Data Fields.

    /// <summary> 튜토리얼 이미지가 있는 경로. </summary>
    private const string TUTORIAL_IMAGE_PATH = "Image/Ui/ETC/";

    /// <summary> 팁 이미지가 있는 경로. </summary>
    private const string TIPS_IMAGE_PATH = "Images/";

    /// <summary> 헤더 이미지. </summary>
    public Image HeaderTitle;

    /// <summary> 제목. </summary>
    public Text Title;

    /// <summary> 팁 이미지. </summary>
    public Image TipsImage;

    /// <summary> 설명. </summary>
    public Text Description;

    /// <summary> 페이지 수. </summary>
    public Text PageCount;

    /// <summary> 현재 페이지. </summary>
    private int mCurrentPage;

    /// <summary> 마지막 페이지. </summary>
    private int mMaxPage;

    #endregion


    #region Initialize.

    /// <summary> 확인 버튼 기능. </summary>
    public void OnClickConfirmButton()
    {
        // ClosePopUp is called without an id here, unlike the other popups.
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp();
    }

    /// <summary> Enable Function. </summary>
    private void OnEnable()
    {
        InputManager.OnClickBackButtonEvent += OnClickConfirmButton;
    }

    /// <summary> Disable Function. </summary>
    private void OnDisable()
    {
        InputManager.OnClickBackButtonEvent -= OnClickConfirmButton;
    }

    public override void Open(object param)
    {
        base.Open(param);
    }

    #endregion

    #region Set Data.

    /// <summary>
    /// The page counter starts at 0, and each SetDescription call raises it before display, so the
    /// first description reads 1/iPageMax. The first tip image comes from Resources under
    /// TIPS_IMAGE_PATH with no extension. Later images load from TUTORIAL_IMAGE_PATH as .png.
    /// </summary>
    public void SetUp(string iTitle, int iPageMax, string iHeaderName, string iImageName)
    {
        // 초기화.
        mCurrentPage = 0;
        mMaxPage = iPageMax;
        Title.text = iTitle;
        PageCount.text = string.Format("{0}/{1}", mCurrentPage, mMaxPage);

        // 헤더 설정.
        HeaderTitle.sprite =  Util.LoadTextureToSprite(TUTORIAL_IMAGE_PATH + iHeaderName + ".png");

        // 첫번째 이미지 설정.
        TipsImage.sprite = Resources.Load<Sprite>(TIPS_IMAGE_PATH + iImageName);
    }

    public void SetImage(string iImageName)
    {
        // A null or empty name keeps the current image.
        if (!string.IsNullOrEmpty(iImageName))
        {
            TipsImage.sprite = Util.LoadTextureToSprite(TUTORIAL_IMAGE_PATH + iImageName + ".png");
        }
    }

    public void SetDescription(string iDescription)
    {
        Description.text = iDescription;
        // Every call moves to the next page. Calls beyond iPageMax show a count above the maximum,
        // such as 4/3.
        PageCount.text = string.Format("{0}/{1}", ++mCurrentPage, mMaxPage);
    }

    #endregion
}
