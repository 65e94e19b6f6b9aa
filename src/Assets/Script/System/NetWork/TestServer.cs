/*
 * Each request form-encodes the packet's params, merges its headers, and waits in a coroutine. On
 * success, Server_CallBack gets the raw text together with the packet and callback. Network errors
 * skip the callback and report through the handler set by Set_Exception_CallBack. Account chains
 * three requests, each started from the previous one's callback, then runs the stored finish
 * action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 게임 서버 통신 : QPacket 을 서버주소 + 패킷이름 으로 POST 하고, 응답을 RecivePacket 으로 넘긴다
/// </summary>
public class TestServer : SingletoneMonobehaviour<TestServer>
{
    public PacketAES RecivePacketAES;
    // 키 교환 전 (retcodec 100) 의 키. 교환 뒤 (101) 에는 Bridge_Native 로 받은 sharedSecurityKey
    public string snedPublicSecrity_Key = "YOUR_32_CHARACTER_AES_KEY_HERE__";
    public string IV32key = "00000000000000000000000000000000";

    private bool _isUseEncrypt = true;
    private Action<int> _exceptionCallBack;
    private Action _onFinishAccount;

    /// <summary>
    /// Every Init switches encryption back on and replaces the receive decryptor.
    /// </summary>
    public override void Init()
    {
        base.Init();

        _isUseEncrypt = true;
        InitReceivePacketAES();
    }

    #region Encrypt
    public bool IsUseEncrypt()
    {
        return _isUseEncrypt;
    }

    public void SetUseEncrypt(bool isUse)
    {
        _isUseEncrypt = isUse;
    }

    public void InitReceivePacketAES()
    {
        // The new instance has no key or IV until its Setting is called.
        RecivePacketAES = new PacketAES();
    }
    #endregion

    #region Exception
    public void Set_Exception_CallBack(Action<int> callback)
    {
        _exceptionCallBack = callback;
    }

    public void Call_Exception(int errorcode)
    {
        // If no callback is registered, the error code is dropped.
        if (_exceptionCallBack != null)
        {
            _exceptionCallBack(errorcode);
        }
    }
    #endregion

    #region Send
    public void Send(QPacket packet, Action<object[]> callback, bool flag = false)
    {
        // Each call starts an independent coroutine on this object; nothing here orders concurrent
        // requests.
        StartCoroutine(Send_Packet(packet, callback));
    }

    /// <summary>
    /// getAppStartInfo 를 받기 전에는 설정(BumperSettings)의 주소, 받은 뒤에는 서버가 알려준 주소
    /// </summary>
    string Get_ServerURL()
    {
        if (AppInitialize.isLoadSuccess)
        {
            return SingletoneMonobehaviour<AppInitialize>.Instance.gameServerUrl;
        }
        return BumperSettings.GetInstance().ServerURL;
    }

    IEnumerator Send_Packet(QPacket packet, Action<object[]> callback)
    {
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> param in packet.Params)
        {
            form.AddField(param.Key, param.Value);
        }

        // Starts from the form's own headers so its content type stays, then adds packet headers,
        // overwriting any with the same name.
        Dictionary<string, string> headers = form.headers;
        foreach (KeyValuePair<string, string> header in packet.Headers)
        {
            headers[header.Key] = header.Value;
        }

        STS.WWW www = new STS.WWW(new WWW(Get_ServerURL() + packet.packet_name, form.data, headers));
        yield return www;

        // On error the request callback is never called; only the exception callback learns of it,
        // through the NET_ERROR code.
        if (!string.IsNullOrEmpty(www.error))
        {
            JJDebug.LogError(string.Format("{0} : {1}", packet.packet_name, www.error));
            www.Dispose();
            Call_Exception((int)Dlg_Awake_Popup.AWAKE_EXCEPTION_KIND.NET_ERROR);
            yield break;
        }

        packet_info info = new packet_info();
        info.packetinfo = packet;
        // The text is read before Dispose releases the request.
        info.recive_data = www.text;
        info.recive = callback;
        www.Dispose();

        SingletoneMonobehaviour<RecivePacket>.Instance.Server_CallBack(info);
    }
    #endregion

    #region Account
    /// <summary>
    /// 로그인 : createNativeToken -> Bridge_Native -> getLoginPage
    /// 계정이 없으면 (EMPTY_USER) RecivePacket 이 닉네임 팝업을 열고, joinUserPage 가 로그인을 마친다
    /// </summary>
    public void Account(Action onFinish)
    {
        // Only one finish action is kept; calling Account again before login completes replaces
        // it.
        _onFinishAccount = onFinish;

        QPacket packet = new QPacket("createNativeToken", PACKET_TYPE.POST);
        packet.Params.Add("uuid", Util.Get_UUID());
        packet.open_popup = false;
        Send(packet, CreateNativeToken_CallBack);
    }

    void CreateNativeToken_CallBack(object[] obj)
    {
        // Each step reads obj[0] as the typed response of the request it answers.
        createNativeToken token = obj[0] as createNativeToken;

        QPacket packet = new QPacket("Bridge_Native", PACKET_TYPE.POST);
        packet.Params.Add("nativeToken", token.nativeToken);
        packet.open_popup = false;
        Send(packet, BridgeNative_CallBack);
    }

    void BridgeNative_CallBack(object[] obj)
    {
        Bridge_Native bridge = obj[0] as Bridge_Native;
        // The values are stored before getLoginPage, because that request sends the session id as
        // its nativesessionid header.
        UserDataManager.nativeSessionId = bridge.nativeSessionId;
        UserDataManager.sharedSecurityKey = bridge.sharedSecurityKey;

        QPacket packet = new QPacket("getLoginPage", PACKET_TYPE.POST);
        packet.Headers.Add("nativesessionid", UserDataManager.nativeSessionId);
        Send(packet, Login_CallBack);
    }

    void Login_CallBack(object[] obj)
    {
        getLoginPage login = obj[0] as getLoginPage;
        Singletone<UserDataManager>.Instance.Set_User_Data(login.userbase);

        Util.Invoke(_onFinishAccount);
    }
    #endregion
}
