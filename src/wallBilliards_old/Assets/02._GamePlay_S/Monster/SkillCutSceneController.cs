/*
 * Plays a skill cut-in. setTexture looks up the ball's active skill ID and its localized name,
 * shows the name on this object's text and on the in-game skill title, sets the sprite, plays the
 * skill sound and starts a two-second timer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class SkillCutSceneController : MonoBehaviour
{
    [SerializeField]
    private Text mText;
    [SerializeField]
    private SpriteRenderer mRenderer;

    public void setTexture(Sprite aTexture, int aBallID, Action actFinish = null)
    {
        var data = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(aBallID);
        string lData = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.active_skill_name_locale, data.active_skill_id);

        Debug.Log(data.active_skill_id);
        Debug.Log(lData);
        mText.text = lData;
        mRenderer.sprite = aTexture;

        InGameScene.Instance.InGameUi.showSkilTitle(lData);
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_skill_invoke);
        StartCoroutine(finishHandler(actFinish));

    }

    IEnumerator finishHandler(Action actFinish = null)
    {


        yield return new WaitForSeconds(2f);

        // The optional finish callback runs once after the wait. The object then hides itself, so
        // it has to be reactivated before a later setTexture call can start its coroutine.
        if (actFinish != null)
        {
            actFinish();
        }

        gameObject.SetActive(false);
    }

}
