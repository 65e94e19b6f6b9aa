/*
 * Shows a ball's level as image digits and plays a level-up animation. SetUp only sets the digits.
 * PlayLevelUpEffect also activates the object, sets the animator flag and restarts the font
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallIconEffectController : MonoBehaviour
{
    [SerializeField]
    ST_ImageString BallLevelEffect;//단계별 이펙트
    [SerializeField]
    Animator LevelUpFont;
    public void SetUp(int iLevel)
    {
        BallLevelEffect.SetString(iLevel.ToString());
    }

    public void PlayLevelUpEffect(int iNextLevel)
    {
        // Only this object is activated here; it stays hidden if a parent is inactive.
        if (gameObject.activeInHierarchy == false)
            gameObject.SetActive(true);

        BallLevelEffect.SetString(iNextLevel.ToString());
        // Nothing in this class sets IsLevelUp back to false.
        BallLevelEffect.GetComponent<Animator>().SetBool("IsLevelUp", true);

        // A normalized time of 0 restarts the clip from its first frame even if it is already
        // playing.
        LevelUpFont.Play("prefab_eff_ui_LevelupFont", 0, 0);
    }
}
