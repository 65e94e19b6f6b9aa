/*
 * Plays the game-over animation, and once it has run for two seconds, a tap on this object's
 * Button quits the in-game scene and destroys the object.
 */
using UnityEngine;


using UnityEngine.UI;


public class GameOverController : MonoBehaviour 
{
    private bool mIsBoot = false;
    private bool mActiveTouch = false;
    private Animator mAnimator = null;
    private Button mTouchArea = null;
    private float mAnimationCounter = 0.0f;
	private static float mWaiteTime = 2.0f;

    void Start()
    {
        Boot();
    }

    public void Boot()
    {
        // If either component is missing, Boot returns before setting mIsBoot, so Update never
        // enables touch.
        if (mAnimator == null)
        {
            mAnimator = GetComponent<Animator>();
            if(mAnimator == null) { return; }
        }

        // The null check stops the click listener from being added twice when Boot is called
        // again.
        if (mTouchArea == null)
        {
            mTouchArea = GetComponent<Button>();
            if (mTouchArea == null) { return; }

            mTouchArea.onClick.AddListener(OnTouchEvent);
        }
        
        mIsBoot = true;
        mActiveTouch = false;
        mAnimationCounter = 0.0f;
        mAnimator.Play("prefab_eff_ui_GameOver", 0, 0.0f);
    }

    void Update()
    {
        if(!mIsBoot) { return; }

        mAnimationCounter += Time.deltaTime;
        if(mAnimationCounter >= mWaiteTime)
        {
            mActiveTouch = true;
        }
    }

    public void OnTouchEvent()
    {
        if(!mActiveTouch) { return; }
        
        InGameScene.Instance.QuitInGame();
        Destroy(this.gameObject);
    }
}
