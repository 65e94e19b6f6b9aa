/*
 * Fills a gauge image across three score thresholds weighted 35, 35 and 30 percent, and turns on a
 * marker for each threshold reached. Initialize must run before SetScore.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreGauge : MonoBehaviour
{
    public Image Gauge;
    public GameObject[] ScorePoints = new GameObject[3];
    private ulong[] mTargetScores;
    private float[] mTargetScoreRate = { 0.35f, 0.35f, 0.30f };

    public void SetScore(ulong iScore)
    {
        int i = 0;
        float fRate = 0;
        for (; i < mTargetScores.Length; i++)
        {
            ulong aTargetScore = mTargetScores[i];

            if (iScore >= aTargetScore)
            {
                ScorePoints[i].gameObject.SetActive(true);
                fRate += mTargetScoreRate[i];
            }
            else
            {
                break;
            }
        }
        // With thresholds 100, 200, 400 and score 150: i ends at 1, fRate is 0.35, and the partial
        // fill is (150-100)/(200-100) × 0.35, giving 0.525. A score at or above 400 fills the
        // gauge to 1.
        if (mTargetScores[mTargetScores.Length - 1] > iScore)
        {
            double dMaxScore = mTargetScores[i];
            var iCurrentScore = (double)iScore;
            if (i >= 1)
            {
                dMaxScore -= mTargetScores[i - 1];
                iCurrentScore = (double)iScore - mTargetScores[i - 1];
            }

            Gauge.fillAmount = fRate + (float)(iCurrentScore / dMaxScore) * mTargetScoreRate[i];
        }
        else
        {
            Gauge.fillAmount = 1;
        }
    }

    public void Initialize(ulong[] iTargetScores)
    {
        int i = 0;

        mTargetScores = new ulong[iTargetScores.Length];
        foreach (ulong iScore in iTargetScores)
        {
            ScorePoints[i].gameObject.SetActive(false);
            mTargetScores[i] = iScore;
            i++;
        }
    }
}
