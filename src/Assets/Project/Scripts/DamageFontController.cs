/*
 * Shows a floating damage or heal number. SetDamageValue hides both fonts, shows one, writes the
 * value and starts its "dmg" animation at a point set by the number's length. Critical non-heal
 * hits use the combo font and critical animation when a combo font is assigned; every other case
 * uses the normal font.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageFontController : MonoBehaviour {
	public ST_ImageString NormalDamageFont;
	public ST_ImageString ComboDamageFont;

	public Animator NormalDamageAnimation;
	public Animator CriticalDamageAnimation;
	bool mIsCritical = false;
	/// <summary>
	/// Normalized animation start, indexed by character count minus one, so longer numbers start
	/// earlier in the clip.
	/// </summary>
	float[] mPlayPoint = {0.4f, 0.3f, 0.2f, 0.1f, 0.0f};

	void Awake ()
	{
		NormalDamageFont.gameObject.SetActive(false);
		if(ComboDamageFont != null){
			ComboDamageFont.gameObject.SetActive(false);
		}
	}

	public void SetDamageValue(int iDamageValue, bool iIsCritical, bool iIsHeal)
	{
		float failurePoint = 0.0f;
		int length = iDamageValue.ToString().Length;
		// For 1234 the length is 4, giving 0.1. Strings longer than five characters keep 0.0, and
		// a minus sign counts as a character.
		if(iDamageValue.ToString().Length <= mPlayPoint.Length)
		{
			failurePoint = mPlayPoint[length - 1];
		}

		NormalDamageFont.gameObject.SetActive(false);
		if(ComboDamageFont != null){
			ComboDamageFont.gameObject.SetActive(false);
		}	

		mIsCritical = iIsCritical;

		if(iIsCritical && !iIsHeal)
		{
			if(ComboDamageFont != null)
			{
				ComboDamageFont.gameObject.SetActive(true);
				ComboDamageFont.SetString(iDamageValue.ToString());

				if(CriticalDamageAnimation != null)
				{
					CriticalDamageAnimation.Play("dmg", 0, failurePoint);
				}
			}
			else{
				NormalDamageFont.gameObject.SetActive(true);
				NormalDamageFont.SetString(iDamageValue.ToString());	

				if(NormalDamageAnimation != null)
				{
					NormalDamageAnimation.Play("dmg", 0, failurePoint);
				}				
			}
		}
		else {
			NormalDamageFont.gameObject.SetActive(true);
			NormalDamageFont.SetString(iDamageValue.ToString());

			if(NormalDamageAnimation != null)
			{
				NormalDamageAnimation.Play("dmg", 0, 0.0f);
				NormalDamageAnimation.Play("dmg", 0, failurePoint);
			}

			// Heal values tint every image of the normal font with the configured heal colour.
			if(iIsHeal == true)
			{
				foreach(Image image in NormalDamageFont.Images)
					image.color = StaticValues.Values.HealFontColor;
			}
		}
	}
}
