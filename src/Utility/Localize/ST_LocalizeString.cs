/*
 * An asset holding one text per language. Get, ToString and the implicit string conversion all
 * return the field that matches ST_Localize's current language, or null for a language with no
 * case. OnEnable marks the asset as not editable.
 */
#region Using Statements
using System;
using UnityEngine;
#endregion



public class ST_LocalizeString : ScriptableObject
{
	public String   English;
	public String   Japanese;
	public String   Korean;
	
	
	public String Get()
	{
		String result = null;
		
		switch( ST_Singleton<ST_Localize>.GetInstance().GetLanguage() )
		{
			case ST.Language.ENGLISH:   result = English;   break;
			case ST.Language.JAPANESE:  result = Japanese;  break;
			case ST.Language.KOREAN:    result = Korean;    break;
			
		}
		
		return result;
	}
	
	public override String ToString()
	{
		return Get();
	}
	
	public void OnEnable()
	{
		hideFlags = HideFlags.NotEditable;
	}
	
	public static implicit operator String( ST_LocalizeString iValue ) { return iValue.Get(); }
}
