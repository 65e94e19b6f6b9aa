/*
 * Holds the current language, taken from the system language when initialized (English if
 * unsupported), and registers with ST_GameData under SAVE_KEY so the choice is saved and restored
 * by name. Initialize also disables the component.
 */
#region Using Statements
using System;
using UnityEngine;
#endregion



public class ST_Localize : ST_Singleton<ST_Localize>, ST.ISaveLoad
{
	public const String SAVE_KEY = "LCZ";
	private const String KEY_LANGUAGE = "Language";
	
	
	private ST.Language mLanguage;
	
	
	void ST.ISaveLoad.Load( ST_GameData iGameData )
	{
		var language = iGameData.GetString( KEY_LANGUAGE, String.Empty );
		// An empty string means nothing was saved, so the system-derived language stays. An
		// unknown name makes Enum.Parse throw.
		if( language != String.Empty ) mLanguage = ( ST.Language )Enum.Parse( typeof(ST.Language), language );
		
		SetLanguage( mLanguage );
	}
	
	void ST.ISaveLoad.Save( ST_GameData iGameData )
	{
		iGameData.SetString( KEY_LANGUAGE, mLanguage.ToString() );
	}
	
	void ST.ISaveLoad.ResetBegin( ST_GameData iGameData )
	{
	}
	
	void ST.ISaveLoad.ResetEnd( ST_GameData iGameData )
	{
	}
	
	
	public ST.Language GetLanguage()
	{
		return mLanguage;
	}
	
	public void SetLanguage( String iLanguage )
	{
		SetLanguage( ( ST.Language )Enum.Parse( typeof(ST.Language), iLanguage ) );
	}
	
	public void SetLanguage( ST.Language iLanguage )
	{
		mLanguage = iLanguage;
	}
	
	
	public String GetLocalizeResourcePath( String iResourcePath )
	{
		// A suffix is appended to the path, e.g. "Text/Title" under JAPANESE becomes
		// "Text/Title_JPN"; unlisted languages get "_ENG".
		var path = iResourcePath;
		
		switch( mLanguage )
		{
			case ST.Language.ENGLISH:
				path += "_ENG";
				break;
			
			case ST.Language.JAPANESE:
				path += "_JPN";
				break;
			
			case ST.Language.KOREAN:
				path += "_KOR";
				break;
			
			default:
				path += "_ENG";
				break;
		}
		
		return path;
	}
	
	
	protected override void Initialize()
	{
		switch( Application.systemLanguage )
		{
			case SystemLanguage.English:   mLanguage = ST.Language.ENGLISH;   break;
			case SystemLanguage.Japanese:  mLanguage = ST.Language.JAPANESE;  break;
			case SystemLanguage.Korean:    mLanguage = ST.Language.KOREAN;    break;
			default:                       mLanguage = ST.Language.ENGLISH;   break;
		}
		
		ST_Singleton<ST_GameData>.GetInstance().Register( SAVE_KEY, this );
		
		enabled = false;
	}
}
