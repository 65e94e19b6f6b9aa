/*
 * A singleton that keeps push-registration state and received notification payloads in static
 * fields and relays them to static callbacks. When a payload arrives, it logs each key/value pair,
 * appends the dictionary to ReceiveDatas and invokes OnReceiveEvent if one is set. A registration
 * success stores the id and raises OnRegistrationEvent(true, id); a failure clears the id and
 * raises it with false and the message. Because the state is static, it is shared by every
 * instance and outlives them; Init clears only the payload list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NotificationManager : SingletoneMonobehaviour<NotificationManager>
{
    private static string _registrationId = string.Empty;

    public static string RegistrationId
    {
        get { return _registrationId; }
    }

    public static Action<bool, string> OnRegistrationEvent = null;
    public static Action<Dictionary<string,object>> OnReceiveEvent = null;

    public override void Init()
    {
        base.Init();

        ReceiveDatas.Clear();
    }

    /// <summary>
    /// Grows by one entry per received notification and is emptied only by Init.
    /// </summary>
    public static List<Dictionary<string,object>> ReceiveDatas = new List<Dictionary<string, object>>();

    public void CheckForNotification()
    {
    }

    public void CancelAllNotification()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void OnNotificationReceived(Dictionary<string,object> datas)
    {
        JJDebug.Log("Notification Received");

        foreach(var d in datas)
        {
            Debug.Log("[JJDebug]"+d.Key + " : " + d.Value);
        }

        ReceiveDatas.Add(datas);

        if (OnReceiveEvent != null)
        {
            OnReceiveEvent(datas);
        }
    }

    /// <summary>
    /// Registration fail callback method
    /// </summary>
    /// <param name="value"></param>
    void OnRegistrationFail(string value)
    {
        _registrationId = string.Empty;

        if (OnRegistrationEvent != null)
        {
            OnRegistrationEvent(false, value);
        }
    }

    /// <summary>
    /// Registration success callback method
    /// </summary>
    /// <param name="registrationId"></param>
    void OnRegistrationSuccess(string registrationId)
    {
        JJDebug.Log("RegistrationId : " + registrationId);

        _registrationId = registrationId;

        if (OnRegistrationEvent != null)
        {
            OnRegistrationEvent(true, registrationId);
        }
    }
}
