/*
 * Declares P/Invoke entry points into the native sdlib_android library. They cover creating,
 * releasing, suspending and resuming a sound system; adding and removing sound data; creating
 * sounds from a bank and index; and controlling those sounds with start, stop, pause, volume,
 * pitch and panning. Loop and play-time queries and master volume are also included. Calls refer
 * to banks and sounds by plain int IDs. The class holds no state and is used only through its
 * static members, even though it derives from MonoBehaviour.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;

public class SdLibAPI : MonoBehaviour {
	/// <summary>
	/// Zero is the value this class names as an invalid bank ID and an invalid sound ID.
	/// </summary>
	public const int INVALID_BANK_ID = 0;
	public const int INVALID_SOUND_ID = 0;

	[DllImport ("sdlib_android")]
	public static extern int SdSoundSystem_Create( string config);

	[DllImport ("sdlib_android")]
	public static extern void SdSoundSystem_Release();

	[DllImport ("sdlib_android")]
	public static extern int SdSoundSystem_Suspend();

	[DllImport ("sdlib_android")]
	public static extern int SdSoundSystem_Resume();


	[DllImport ("sdlib_android")]
	public static extern int SdSoundSystem_AddData( IntPtr akb );

	[DllImport ("sdlib_android")]
	public static extern int SdSoundSystem_AddStreamDataFromPath( string akbpath );

	[DllImport ("sdlib_android")]
	public static extern int SdSoundSystem_RemoveData( int bankID );


	/// <summary>
	/// Takes a bank ID plus a sound index within that bank and returns an int sound ID. The
	/// SoundCtrl_ calls below take that ID.
	/// </summary>
	[DllImport ("sdlib_android")]
	public static extern int SdSoundSystem_CreateSound( int bankID, int soundIndex );
	[DllImport ("sdlib_android")]
	public static extern int SdSoundSystem_SoundCtrl_Start( int soundID, int transTimeMSec );
	[DllImport ("sdlib_android")]
	public static extern void SdSoundSystem_SoundCtrl_Stop( int soundID, int transTimeMSec);
	[DllImport ("sdlib_android")]
	public static extern int SdSoundSystem_SoundCtrl_IsExist( int soundID );
	/// <summary>
	/// pauseOn is an int, not a bool. Yes/no results such as IsExist, IsPaused and IsLoop also come
	/// back as ints, matching the native signatures declared here.
	/// </summary>
	[DllImport ("sdlib_android")]
	public static extern void SdSoundSystem_SoundCtrl_SetPause( int soundID, int pauseOn, int transTimeMSec);
	[DllImport ("sdlib_android")]
	public static extern int SdSoundSystem_SoundCtrl_IsPaused( int soundID );
	[DllImport ("sdlib_android")]
	public static extern void SdSoundSystem_SoundCtrl_SetVolume( int soundID, float volume, int transTimeMSec);
	[DllImport ("sdlib_android")]
	public static extern float SdSoundSystem_SoundCtrl_GetVolume( int soundID );
	[DllImport ("sdlib_android")]
	public static extern void SdSoundSystem_SoundCtrl_SetPitch( int soundID, float pitch, int transTimeMSec);
	[DllImport ("sdlib_android")]
	public static extern void SdSoundSystem_SoundCtrl_SetPanning( int soundID, float panning, int transTimeMSec);


	[DllImport ("sdlib_android")]
	public static extern int SdSoundSystem_BankCtrl_IsLoop( int bankID, int soundIndex );
	/// <summary>
	/// These Akb_ queries take the same IntPtr form that AddData accepts, instead of a bank ID like
	/// the BankCtrl_ variants.
	/// </summary>
	[DllImport ("sdlib_android")]
	public static extern int SdSoundSystem_Akb_GetSoundIsLoop( IntPtr akb, int soundIndex );
	[DllImport ("sdlib_android")]
	public static extern int SdSoundSystem_Akb_GetSoundPlayTime( IntPtr akb, int soundIndex );
	[DllImport ("sdlib_android")]
	public static extern int SdSoundSystem_BankCtrl_GetPlayTime( int bankID, int soundIndex );
	[DllImport ("sdlib_android")]
	public static extern int SdSoundSystem_SoundCtrl_GetPlayTime( int soundID );

	[DllImport ("sdlib_android")]
	public static extern int SdSoundSystem_SetMasterVolume( float masterVolume, int transTimeMSec);
	[DllImport ("sdlib_android")]
	public static extern float SdSoundSystem_GetMasterVolume();

	[DllImport ("sdlib_android")]
	public static
	extern int SdSoundSystem_AddStreamDataFromFile( string scdPath );

	/// <summary>
	/// Receives an IntPtr handle to an Android asset manager obtained on the Java side.
	/// </summary>
	[DllImport ("sdlib_android")]
	public static 
	extern int SdSoundSystem_SetAssetManagerFromJava( IntPtr assetMgr );

}
