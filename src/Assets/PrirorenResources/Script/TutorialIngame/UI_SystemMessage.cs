/*
 * Shows a system message and grows the window when the text needs more than half the default
 * height. For example, with a 200-high window the limit is 100, so text preferring 160 makes the
 * window 260 high. Width stays at the default, and text under the limit leaves the current size as
 * it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_SystemMessage : MonoBehaviour
{
    public Text Description;
    
    public RectTransform RectTransform;

    private float mAdjustLimiteHeight;
    private Vector2 mDefaultWindowSize;

    // Use this for initialization
    void Awake ()
	{
        mDefaultWindowSize = RectTransform.sizeDelta;
        mAdjustLimiteHeight = mDefaultWindowSize.y * .5f;
	}

    public void SetDescription(string iDescription)
    {
        Description.text = iDescription;

        float aSetDescriptionHeight = Description.preferredHeight;

        if (aSetDescriptionHeight > mAdjustLimiteHeight)
        {
            float aAdjustHeight = aSetDescriptionHeight - mAdjustLimiteHeight;

            RectTransform.sizeDelta = new Vector2(mDefaultWindowSize.x, mDefaultWindowSize.y + aAdjustHeight);
        }
    }
}
