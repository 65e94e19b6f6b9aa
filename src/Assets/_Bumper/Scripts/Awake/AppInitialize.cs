/*
 * Fetches the app's start configuration from the game server and decides whether the installed
 * build must update. A caller registers three callbacks with initializeAwakeScene and then calls
 * loadInformation, which posts this build's bundle descriptor. The response handler copies the
 * server URLs, version numbers and feature flags into properties and fires one callback: forced
 * update, optional update or normal continue.
 */
using UnityEngine;
using MiniJSON;

public class AppInitialize : SingletoneMonobehaviour<AppInitialize>
{
	System.Action callBackReseive;
	System.Action callBackNeedAppUpdate;
	System.Action callBackNeedAppForceUpdate;

	public static bool isLoadSuccess{ get; private set;}
	public string bundleUrl{ get; private set;}
	public string gameServerUrl{ get; private set;}
	public string gameClientUrl{ get; private set;}
	public int currentVer{ get; private set;}
	public int minVer{ get; private set;}
	public bool isPresent{ get; private set;}
	public bool isGameEvent{ get; private set;}
	public bool isFriend{ get; private set;}
	public bool isBundleOn{ get; private set;}
	public bool isEquipment{ get; private set;}
	public string continue_url{ get; private set;}
	public string regist_url{ get; private set;}

	string bundleType = "Production";

	AppInitialize()
	{
		// isLoadSuccess is static, so constructing an instance resets it for every reader.
		isLoadSuccess = false;
		initializeURL();
	}
	
	void initializeURL()
	{
		// The default server URL is set only while no server response has been applied.
		if(isLoadSuccess){return;}
		gameServerUrl = "https://api.gameserver.example/phpDaemon/Bumper/";
	}

	public void initializeAwakeScene(System.Action callBackReseive, System.Action callBackNeedAppUpdate, System.Action callBackNeedAppForceUpdate)
	{
		this.callBackReseive = callBackReseive;
		this.callBackNeedAppUpdate = callBackNeedAppUpdate;
		this.callBackNeedAppForceUpdate = callBackNeedAppForceUpdate;
	}
	
	public void loadInformation()
	{
		BumperSettings Settings = BumperSettings.GetInstance();
		
		// For example, Version "1.2" with CountryCode "KR" gives "1.2_Production_KR_android".
		string bundle = string.Format("{0}_{1}_{2}_{3}", Settings.Version, bundleType, Settings.CountryCode, "android");

		QPacket Packet = new QPacket("getAppStartInfo", PACKET_TYPE.POST);
		Packet.Params.Add("bundle_info", bundle);
		Packet.open_popup = false;
		SingletoneMonobehaviour<TestServer>.Instance.Send(Packet, onReceiveInformation, false);
	}

	void onReceiveInformation(object[] obj)
	{
		getAppStartInfo getInfo = obj[0] as getAppStartInfo;

		isLoadSuccess = true;
		gameServerUrl = getInfo.GameServerURL;
		bundleUrl = getInfo.BundleURL;
		currentVer = getInfo.CurrentVer;
		minVer = getInfo.MinVer;
		gameClientUrl = getInfo.GameClientURL;
		isPresent = getInfo.Present;
		isGameEvent = getInfo.GameEvent;
		isFriend = getInfo.Friend;
		isBundleOn = getInfo.BundleON;
		isEquipment = getInfo.Equipment;
		continue_url = getInfo.Continue_url;
		regist_url = getInfo.Regist_url;
		
		// The forced check must run first, because a build below minVer is usually also below
		// currentVer. With VersionCode 5, minVer 6 and currentVer 8, only the forced-update
		// callback fires.
		if(isNeedAppForceUpdate())
		{
			Util.Invoke(callBackNeedAppForceUpdate);
			return;
		}
		
		if(isNeedAppUpdate())
		{
			Util.Invoke(callBackNeedAppUpdate);
			return;
		}

		Util.Invoke(callBackReseive);
	}

	//앱업데이트 필요
	bool isNeedAppUpdate()
	{
		bool isUpdate = true;
		
		// A VersionCode equal to currentVer counts as up to date.
		if(BumperSettings.GetInstance().VersionCode >= currentVer)
		{
			isUpdate = false;
		}
		
		return isUpdate;
	}
	
	//앱업데이트 필수
	bool isNeedAppForceUpdate()
	{
		bool isUpdate = true;
		
		if(BumperSettings.GetInstance().VersionCode >= minVer)
		{
			isUpdate = false;
		}
		
		return isUpdate;
	}
}
