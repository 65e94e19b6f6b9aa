/*
 * Shows one boost target's level for a monster as coloured steps and a level label. While the
 * monster can still be boosted, it offers a boost button with its coin cost. Otherwise a max-level
 * message replaces the cost.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_BoostInfo : MonoBehaviour
{
	private const string LOCALE_LABEL_BOOST = "lb_Boost"; //"강화"
	private const string LOCALE_LABEL_BOOST_MAX = "lb_LevelMax"; //"더이상 강화 할 수 없습니다."

	public BALL_BOOST_TARGET Target;
	public Image[] Steps;
	public Color UnlockColor;
	public Color LockColor;
	public Color DisabledColor;
	public Button BoostButton;
	public Text TextBoost;
	public Text BoostCost;
	public Text BoostLevel; //Current Level
	public Text BoostMax;
	
	public void SetUp(MonsterInfo iInfo)
	{
		BoostInfo iBoostInfo = iInfo.boostInfo;
		int iLevel = iBoostInfo.GetLevel(Target);
		int iMaxLevel = iBoostInfo.GetMaxLevel(Target);

		// e.g. level 2 of max 4 gives "Lv.2/4".
		BoostLevel.text = string.Format("Lv.{0}/{1}", iLevel, iMaxLevel);

		for(int i = 0; i < Steps.Length; ++i)
		{
			// Steps are 1-based: with level 2, max 3 and five images, steps 1 and 2 get
			// UnlockColor, step 3 gets LockColor and steps 4 and 5 get DisabledColor.
			int iStepLevel = i+1;
			if (iStepLevel <= iMaxLevel)
			{
				if (iStepLevel <= iLevel)
					Steps[i].color = UnlockColor;
				else
					Steps[i].color = LockColor;
			}
			else
			{
				Steps[i].color = DisabledColor;
			}
		}

		bool bCanBoost = iInfo.CanBoost(Target);
		BoostButton.enabled = bCanBoost;
		BoostCost.text = string.Empty;
		BoostMax.text = string.Empty;

		// Both the button's enabled flag and its object's active state follow CanBoost, so the
		// button disappears when boosting is not allowed.
		BoostButton.gameObject.SetActive(bCanBoost);
		BoostCost.gameObject.SetActive(bCanBoost);

		if (bCanBoost)
		{
			// 강화
			ball_boost_DataTable iBallBoostData = Singletone<DataTableManager>.Instance.ball_boost_DataTable;
			// The cost comes from the synthesis row for the next level; with no row the cost text
			// stays empty.
			static_synthesis_item iSyntheticData = iBallBoostData.GetSynthesis(Target, iBoostInfo.GetNextLevel(Target));
			if (iSyntheticData != null)
				BoostCost.text = string.Format("×{0}", iSyntheticData.coin_price);
			TextBoost.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LOCALE_LABEL_BOOST);
		}
		else
			BoostMax.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LOCALE_LABEL_BOOST_MAX);
	}
}
