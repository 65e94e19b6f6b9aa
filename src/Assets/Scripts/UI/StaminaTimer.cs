/*
 * Singleton that refills stamina over time, counted from the last charge time. Init reads the
 * charge interval and charge amount from the game config; it must run before Update calls
 * CalcStamina, which divides by the interval. While stamina is below max, Update checks at most
 * once per interval seconds. Each check converts elapsed time into whole charges and updates
 * stamina, the last charge time and the remaining-time text in UserDataManager.
 */
using SimpleJSON;
using UnityEngine;

public class StaminaTimer : SingletoneMonobehaviour<StaminaTimer>
{
    public int interval = 1;
    private int config_chargeTime;
    private int config_chargeAmount;

    /// <summary>
    /// Time.time of the next check; it advances by interval only when a check runs.
    /// </summary>
    float nextTime = 0;
    //public
    public void Init()
    {
        // A value that fails to parse is logged, and its field is left at 0.
        var data = DataTableManager.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_STAMIA);

        if (false == int.TryParse(data["chargeTime"].Value, out config_chargeTime))
        {
            JJDebug.LogError("Stamina Can't parse : " + data["chargeTime"].Value);
        }
        if (false == int.TryParse(data["chargeAmount"].Value, out config_chargeAmount))
        {
            JJDebug.LogError("Stamina Can't parse : " + data["chargeAmount"].Value);
        }
    }

    #region unity method
    void Update()
    {
        if (Time.time >= nextTime && UserDataManager.Stemina.Value < UserDataManager.MaxStemina.Value)
        {
            CalcStamina();
            nextTime += interval;
        }
    }
    #endregion

    private void CalcStamina()
    {
        var timeDiff = TimeManager.Instance.Now() - UserDataManager.LastChargeTime.Value; //마지막 충전 시점과 현재 시간과의 차이
        // Integer division drops partial periods, e.g. 650 s with a 300 s interval and amount 1
        // gives 650 / 300 * 1 = 2.
        int charge = (int)timeDiff.TotalSeconds / config_chargeTime * config_chargeAmount;

        if (0 == charge)
        {

        }
        //캡을 넘어서는 충전
        else if (charge + UserDataManager.Stemina.Value > UserDataManager.MaxStemina.Value)
        {
            // Past the cap, stamina is set to max and the charge clock restarts from now.
            UserDataManager.Stemina.Value = UserDataManager.MaxStemina.Value;
            UserDataManager.LastChargeTime.Value = TimeManager.Instance.Now();            
        }
        else
        {
            //서버에 호출
            QPacket temp = new QPacket("addStaminaPage", PACKET_TYPE.POST);
            temp.open_popup = false;

            TestServer.Instance.Send(temp, null);

            UserDataManager.Stemina.Value += charge;
            // The clock moves forward by whole periods only, so the remainder carries over: the 2
            // charges above move it by 600 s and keep the last 50 s.
            UserDataManager.LastChargeTime.Value = UserDataManager.LastChargeTime.Value.AddSeconds(charge / config_chargeAmount * config_chargeTime);
        }

        // Computed from the elapsed time measured at the start of this call.
        var leftChargeTime = new System.TimeSpan(0, 0, config_chargeTime) - timeDiff;
        UserDataManager.LeftChargeTime.Value = string.Format("{0}:{1:00}", leftChargeTime.Minutes, leftChargeTime.Seconds);
    }
}
