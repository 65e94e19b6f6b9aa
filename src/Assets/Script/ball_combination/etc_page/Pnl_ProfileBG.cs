/*
 * Keeps the top profile bar in step with user data: stamina, its refill timer, coins, golden
 * balls, name, level and the experience bar. OnEnable subscribes a handler to each UserDataManager
 * value's change event and then calls Refresh. OnDisable removes the same handlers. The buttons
 * open the main menu popup, the item list or a shop tab, and other code can lock them through the
 * Set* methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pnl_ProfileBG : BaseUIFrame
{
    [SerializeField]
    private Text _stemina_Label;

    [SerializeField]
    private Text _steminatime_Label;

    [SerializeField]
    private Image _stemina_Progress;

    [SerializeField]
    private Text _coinLabel;

    [SerializeField]
    private Text _goldenBallLabel;

    
    [SerializeField]
    private Text _userNameFieldLabel;

    
    [SerializeField]
    private Text _level_Label;

    [SerializeField]
    private Text _nextlevel_Label;

    
    [SerializeField]
    private Image _exp_Progress;

    [SerializeField]
    private Text menu_newcount;

    [SerializeField]
    private Animator stamina_ani;

    [SerializeField]
    private Button Menu;

    [SerializeField]
    private Button StaminaShop;

    [SerializeField]
    private Button GBShop;

    public void SetMenu(bool iIs)
    {
        Menu.interactable = iIs;
    }

    public void SetStaminaShop(bool iIs)
    {
        StaminaShop.interactable = iIs;
    }

    public void SetGBShop(bool iIs)
    {
        GBShop.interactable = iIs;
    }

    /// <summary>
    /// Returns the stamina animator's transform, not the stamina text label.
    /// </summary>
    public Transform GetStaminaLabel()
    {
        return stamina_ani.transform;
    }
    public void OnClickMenuButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        // The menu popup closes through OnCloseMenu.
        SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dig_mainmenu", OnCloseMenu);
    }

    public void OnClickSteminaButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);

        //체력 아이템이 있다면..
        if (Util.IsStockSteminaItem())
        {
            // If stamina items are in stock, the item list opens instead of the shop. Otherwise
            // the shop opens on tab 3.
            GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_Itemlist);
            return;
        }

        GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_shop, 3);
    }

    public void OnClickCoinButton()
    {
    }

    public void OnClickGoldenBallButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);

        // When the shop is already showing, its current UI is cast to Shop_Menu and switched to
        // tab 2 instead of reopening the screen.
        if (GameSceneController.Instance.CurrentState == GAME_UI_STATE.prefab_ui_shop)
        {
            Shop_Menu t_oCurrentUI = (Shop_Menu)GameSceneController.Instance.CurrentUI();
            t_oCurrentUI.Btn_Menu(2);
        }
        else
        {
            GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_shop, 2);
        }
    }

    private void OnCloseMenu(int popUpId, object value)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popUpId);
    }

    private void OnChangeStemina(int stemina)
    {
        if (_stemina_Label != null)
        {
            // Shows stamina over the maximum, for example 35 and 50 give "35/50".
            _stemina_Label.text = string.Format("{0}/{1}", stemina, UserDataManager.MaxStemina.Value);
        }

        // stamina_ani is used only when the timer label exists.
        if (_steminatime_Label != null)
        {
            // At or above the maximum, for example 50/50, the refill timer is hidden and is_swap
            // is false. Below it, for example 35/50, the timer is shown and is_swap is true.
            if(stemina >= UserDataManager.MaxStemina.Value)
            {
                stamina_ani.SetBool("is_swap", false);
                _steminatime_Label.gameObject.SetActive(false);
            }
            else
            {
                stamina_ani.SetBool("is_swap", true); 
                _steminatime_Label.gameObject.SetActive(true);
            }
        }
    }

    private void OnChangeMaxStemina(int maxstemina)
    {
        if (_stemina_Label != null)
        {
            // Uses the current stamina with the new maximum, so either change gives the same "x/y"
            // text.
            _stemina_Label.text = string.Format("{0}/{1}", UserDataManager.Stemina.Value, maxstemina);
        }
    }

    private void OnChangeLeftChargeTime(string leftChargeTime)
    {
        if (_steminatime_Label != null)
        {
            _steminatime_Label.text = leftChargeTime;
        }
    }

    private void OnChangeCoin(int coin)
    {
        _coinLabel.text = string.Format("{0}", coin);
    }

    private void OnChangeGoldenBall(int goldenBall)
    {
        // The total is read from both values instead of from the argument. Both events route here,
        // so a change to either one shows the sum, for example 100 + 20 shows "120".
        int total = UserDataManager.GoldenBall.Value + UserDataManager.GiftGoldenBall.Value;
        _goldenBallLabel.text = total.ToString();
    }

    private void OnChangeExp(int exp)
    {
        // The level cap comes from the in-game config entry max_user_level. At or above the cap,
        // the bar is full. Otherwise the fill comes from Next_ExpBar_Vale.
        int Max_Lv = int.Parse(Singletone<DataTableManager>.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_INGAME)["max_user_level"]);
        if (UserDataManager.Level.Value >= Max_Lv)
        {
            _exp_Progress.fillAmount = 1f;
            return;
        }

        _exp_Progress.fillAmount = Singletone<UserDataManager>.Instance.Next_ExpBar_Vale();
    }

    private void OnChangeName(string name)
    {
        _userNameFieldLabel.text = name;
    }

    private void OnChangLevel(int level)
    {
        // Without a level label, the update is skipped.
        if ( _level_Label != null)
            _level_Label.text = string.Format("{0}", level);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        UserDataManager.Stemina.OnChangeEvent += OnChangeStemina;
        UserDataManager.MaxStemina.OnChangeEvent += OnChangeMaxStemina;
        UserDataManager.LeftChargeTime.OnChangeEvent += OnChangeLeftChargeTime;
        UserDataManager.Coin.OnChangeEvent += OnChangeCoin;
        UserDataManager.GoldenBall.OnChangeEvent += OnChangeGoldenBall;
        UserDataManager.GiftGoldenBall.OnChangeEvent += OnChangeGoldenBall;
        UserDataManager.Exp.OnChangeEvent += OnChangeExp;
        UserDataManager.Name.OnChangeEvent += OnChangeName;
        UserDataManager.Level.OnChangeEvent += OnChangLevel;
        // Refresh runs after all handlers are attached, so any change events it raises reach this
        // panel.
        Singletone<UserDataManager>.Instance.Refresh();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UserDataManager.Stemina.OnChangeEvent -= OnChangeStemina;
        UserDataManager.MaxStemina.OnChangeEvent -= OnChangeMaxStemina;
        UserDataManager.LeftChargeTime.OnChangeEvent -= OnChangeLeftChargeTime;
        UserDataManager.Coin.OnChangeEvent -= OnChangeCoin;
        UserDataManager.GoldenBall.OnChangeEvent -= OnChangeGoldenBall;
        UserDataManager.GiftGoldenBall.OnChangeEvent -= OnChangeGoldenBall;
        UserDataManager.Exp.OnChangeEvent -= OnChangeExp;
        UserDataManager.Name.OnChangeEvent -= OnChangeName;
        UserDataManager.Level.OnChangeEvent -= OnChangLevel;
    }

    public void Refresh_NewCount()
    {
        int newCnt = Singletone<UserDataManager>.Instance.Get_NewCount(NEWCOUNT_TYPE.ACHIEVEMENT);
        // Adds the weekly count to the regular achievement count, for example 2 + 1 shows 3 on the
        // menu badge.
        newCnt = newCnt + Singletone<UserDataManager>.Instance.Get_NewCount(NEWCOUNT_TYPE.WEEKACHIEVEMENT);

        Util.Set_NewCount(menu_newcount, newCnt);
    }
}
