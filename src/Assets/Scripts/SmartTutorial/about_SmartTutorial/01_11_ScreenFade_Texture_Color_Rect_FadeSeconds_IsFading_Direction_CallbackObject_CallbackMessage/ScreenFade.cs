/*
 * Covers the screen with a one-pixel texture that OnGUI stretches to full size; the colour comes
 * from the texture and the opacity from mColor.a. Fade sets the start alpha and direction, and
 * Update moves alpha by deltaTime / mFadeSeconds each frame until it reaches 0 or 1. At that point
 * the fade stops, the component disables itself if fully clear, and an optional callback message
 * is sent once.
 */
using UnityEngine;

public class ScreenFade : SingletoneMonobehaviour<ScreenFade>
{
	Texture2D mTexture2D;
	Rect mRect;
	Color mColor;

	float mFadeSeconds;
	bool mIsFading;
	float mDirection;

	GameObject mCallbackObject;
	string mCallbackMessage;

	protected override void Awake()
	{
		mTexture2D = new Texture2D( 1, 1, TextureFormat.ARGB32, false );
		mTexture2D.SetPixel( 0, 0, Color.black );
		mTexture2D.Apply();

		mRect.x = 0f;
		mRect.y = 0f;
		mRect.width = Screen.width;
		mRect.height = Screen.height;

		mColor = Color.white;
		mColor.a = 1f;

		mFadeSeconds = 0.5f;
		mIsFading = false;
		mDirection = 1f;
	}
		
	public void SetSeconds( float iSeconds )
	{
		mFadeSeconds = iSeconds;
	}

	public float GetSeconds()
	{
		return mFadeSeconds;
	}

	public bool IsFading()
	{
		return mIsFading;
	}

	public void SetColor( Color iColor )
	{
		mTexture2D.SetPixel( 0, 0, iColor );
		mTexture2D.Apply();
	}

	void Update()
	{
		if( mIsFading )
		{
			// Example: with 0.5 seconds and a 0.02-second frame, alpha moves 0.04 per frame and
			// reaches the end after about 25 frames.
			mColor.a = Mathf.Clamp( mColor.a + (Time.deltaTime / mFadeSeconds * mDirection), 0f, 1f );

			if( 0f == mColor.a || 1f == mColor.a )
			{
				mIsFading = false;

				Instance.enabled = ( 0f == mColor.a ? false : true );

				if( null != mCallbackObject )
				{
					GameObject callback_object = mCallbackObject;
					string callback_message = mCallbackMessage;

					// Cleared before SendMessage so that a handler which starts a new Fade keeps
					// its own callback.
					mCallbackObject = null;
					mCallbackMessage = null;

					callback_object.SendMessage( callback_message );
				}
			}
		}
	}

	void OnGUI()
	{
		mRect.width = Screen.width;
		mRect.height = Screen.height;
		
		Color old_color = GUI.color;

		GUI.color = mColor;
		GUI.DrawTexture( mRect, mTexture2D );

		GUI.color = old_color;
	}

	public void Fade( bool iIn )
	{
		Fade( iIn, null, null );
	}

	public void Fade( bool iIn, GameObject iCallbackObject, string iCallbackMessage )
	{
		Instance.enabled = true;

		mIsFading = true;
		mDirection = ( iIn ? -1f : 1f );
		mCallbackObject = iCallbackObject;
		mCallbackMessage = iCallbackMessage;

		mColor.a = ( iIn ? 1f : 0f );
	}
}
