/*
 * Fades a UI Graphic's alpha each frame toward a target, which is the alpha limit for a fade-in or
 * zero for a fade-out, at a speed in alpha per second. Init reads the Graphic's color lazily, so
 * any method may be called first. Every change is written back through Apply.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 이미지 알파 페이드 : SetFade(true) 는 알파 한계까지 나타나고, SetFade(false) 는 사라진다
/// 속도는 초당 알파 변화량 (시간을 주면 1 / 시간)
/// </summary>
public class ImageFade : MonoBehaviour
{
	private Graphic mGraphic;
	private Color mColor = Color.white;
	private float mSpeed = 1.0f;
	private float mAlphaLimite = 1.0f;
	private float mTargetAlpha;
	private bool mIsFading = false;

	private bool mIsInit = false;

	void Init()
	{
		if (mIsInit)
		{
			return;
		}
		mIsInit = true;
		mGraphic = GetComponent<Graphic>();
		if (mGraphic != null)
		{
			mColor = mGraphic.color;
		}
	}

	public void SetFade(bool iIsFadeIn)
	{
		Init();
		mTargetAlpha = iIsFadeIn ? mAlphaLimite : 0.0f;
		mIsFading = true;
	}

	public void SetFade(bool iIsFadeIn, float iTime)
	{
		// A time of 2 gives speed 0.5, so alpha 0 to 1 takes two seconds; a zero or negative time
		// reaches the target in one frame.
		SetSpeed(iTime > 0.0f ? 1.0f / iTime : float.MaxValue);
		SetFade(iIsFadeIn);
	}

	public void SetFade(bool iIsFadeIn, float iTime, Color iColor)
	{
		SetColor(iColor);
		SetFade(iIsFadeIn, iTime);
	}

	public bool IsFading()
	{
		return mIsFading;
	}

	public void SetColor(Color iColor)
	{
		Init();
		// Only the RGB changes; the current fade alpha is kept.
		mColor = new Color(iColor.r, iColor.g, iColor.b, mColor.a);
		Apply();
	}

	public Color GetColor()
	{
		Init();
		return mColor;
	}

	public void SetAlphaLimite(float iAlpha)
	{
		mAlphaLimite = iAlpha;
	}

	public void SetSpeed(float iSpeed)
	{
		mSpeed = iSpeed;
	}

	void Update()
	{
		if (!mIsFading)
		{
			return;
		}

		Init();
		mColor.a = Mathf.MoveTowards(mColor.a, mTargetAlpha, mSpeed * Time.deltaTime);
		if (mColor.a == mTargetAlpha)
		{
			mIsFading = false;
		}
		Apply();
	}

	void Apply()
	{
		if (mGraphic != null)
		{
			mGraphic.color = mColor;
		}
	}
}
