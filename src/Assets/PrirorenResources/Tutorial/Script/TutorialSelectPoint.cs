/*
 * Holds a tutorial record for a selectable point; on the first mouse press after setTutorialData,
 * it clears its armed flag and logs the record's ui path. A pointer down starts the PressHandler
 * coroutine by name only while mIsPress is true, and a click or pointer exit stops it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TutorialSelectPoint : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerExitHandler
{
    private GameObject mUILayer = null;

    private bool mIsNextTutorial = false;
    static_tutorial_master_item mTutorialData = null;

    private bool mIsPress = false;
    private float mClickTime = 0;

    private float mPressTime = 1.0f;

    private void Awake()
    {
        init();
    }

    private void init()
    {
        mClickTime = 0;
        mIsPress = false;
        
        mIsNextTutorial = false;

        // GameObject.Find returns null if no active object has this name.
        mUILayer = GameObject.Find("UI Layer");
    }
    
	public void setTutorialData(static_tutorial_master_item aTutorialData)
    {
        mIsNextTutorial = true;
        mTutorialData = aTutorialData;
    }
    
    public void nextTutorialPlay()
    {
        mIsPress = false;

        Debug.Log(mTutorialData.ui);

    }

    /// <summary>
    /// Unity calls this for a press on this object's collider. The armed flag is cleared first, so
    /// each setTutorialData allows only one call.
    /// </summary>
    void OnMouseDown()
    {
        if (mIsNextTutorial == true && mIsPress == false)
        {
            mIsNextTutorial = false;
            nextTutorialPlay();
        }
    }

    public void OnPointerDown(PointerEventData eventdata)
    {
        mClickTime = 0;
        if (mIsPress == true)
        {
            // Starting the coroutine by string lets StopCoroutine with the same string stop it
            // later.
            StartCoroutine("PressHandler");
        }
    }

    public void OnPointerClick(PointerEventData eventdata)
    {
        if (mIsPress == true)
        {
            StopCoroutine("PressHandler");
        }
    }

    public void OnPointerExit(PointerEventData eventdata)
    {
        if (mIsPress == true)
        {
            StopCoroutine("PressHandler");
        }
    }

}
