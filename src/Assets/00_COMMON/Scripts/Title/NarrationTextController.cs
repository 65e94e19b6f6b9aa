/*
 * Times one narration line. SetDescription puts the whole text into the Text component, resets
 * TextAlphaSending and starts a clock. Update advances the clock each frame, and FinishTyping
 * raises OnCompleteTyping once the clock covers every character or a skip is requested.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 나레이션 글자를 한 글자씩 보여주는 텍스트 (화면 표시는 TextAlphaSending, 진행과 완료는 여기서)
/// </summary>
public class NarrationTextController : MonoBehaviour
{
	/// <summary>
	/// Seconds per character: a 40-character line takes 40 × 0.05 = 2 seconds.
	/// </summary>
	private const float CHARACTER_TIME = 0.05f;

	public Action OnCompleteTyping;

	private Text mText;
	private TextAlphaSending mTextAlphaSending;
	private string mDescription = string.Empty;
	private float mTypingTime;
	/// <summary>
	/// Starts true so Update does nothing until the first SetDescription.
	/// </summary>
	private bool mIsCompleteTyping = true;

	public TextAlphaSending TextAlphaSending
	{
		get
		{
			if (mTextAlphaSending == null)
			{
				mTextAlphaSending = GetComponent<TextAlphaSending>();
				if (mTextAlphaSending == null)
				{
					mTextAlphaSending = gameObject.AddComponent<TextAlphaSending>();
				}
			}
			return mTextAlphaSending;
		}
	}

	public void SetDescription(string iText)
	{
		if (mText == null)
		{
			mText = GetComponent<Text>();
		}

		mDescription = iText;
		mText.text = iText;
		mTypingTime = 0.0f;
		mIsCompleteTyping = false;
		TextAlphaSending.Initialize();
	}

	public bool GetIsCompleteTyping()
	{
		return mIsCompleteTyping;
	}

	public void OnRequestTypingSkip()
	{
		if (mIsCompleteTyping)
		{
			return;
		}
		FinishTyping();
	}

	void Update()
	{
		if (mIsCompleteTyping)
		{
			return;
		}

		mTypingTime += Time.deltaTime;
		// An empty description gives a limit of 0 and finishes on the next frame.
		if (mTypingTime >= mDescription.Length * CHARACTER_TIME)
		{
			FinishTyping();
		}
	}

	void FinishTyping()
	{
		// Set before the callback, so a handler can start the next line with SetDescription
		// without it being marked finished; it also keeps skip and Update from raising
		// OnCompleteTyping twice for one line.
		mIsCompleteTyping = true;
		if (OnCompleteTyping != null)
		{
			OnCompleteTyping();
		}
	}
}
