// ids of the dial_locale sheet rows (Util.Dial_Locale); the ids below 300 are used as numbers in the code
public enum LOCALE_INDEX
{
    // common
    notice = 300,
    /// <summary>
    /// Every value is written out, so moving or adding members changes no existing id; a new row
    /// needs its own unused number.
    /// </summary>
    max = 301,
    amount = 302,
    day = 303,
    cooltime = 304,
    check_server = 305,
    quit_game = 306,
    provision_agree_msg = 307,
    skip_tutorial = 308,
    web_registacount = 309,
    game_information = 310,

    // status names
    health = 311,
    attack = 312,
    defence = 313,
    tech = 314,
    lucky = 315,
    speed = 316,
    all_status = 317,

    // ball and equipment states in lists
    object_using = 318,
    object_lock = 319,
    max_level = 320,
    using_char = 321,
    using_msg = 322,
    using_target = 323,
    party_use = 324,
    empty_party_slot = 325,
    empty_skill = 326,
    no_regist_char = 327,
    no_regist_item = 328,
    no_regist_material = 329,

    // upgrade
    ball_upgrade = 330,
    equip_upgrade = 331,
    skill_upgrade = 332,
    start_upgrade = 333,
    target_upgrade = 334,
    upgrade_material = 335,
    success_upgrade = 336,
    char_maxlevel_msg = 337,
    lock_char_msg = 338,
    lock_equip_msg = 339,
    material_upgrade_up_msg = 340,
    material_upgarde_skill_msg = 341,

    // awakening, limit break
    start_awake = 342,
    target_awake = 343,
    not_awake = 344,
    awake_warring = 345,
    awake_open_slot = 346,
    limitless = 347,
    start_limitless = 348,
    success_limite = 349,
    lick_level = 350,
    lick_limite = 351,
    lick_msg = 352,

    // sell
    sell = 353,
    start_sell_1 = 354,
    start_sell_2 = 355,
    start_sell_3 = 356,
    target_sell = 357,
    success_sell = 358,
    send_sell_post = 359,

    // equipment
    equip = 360,
    equip_item_msg = 361,
    extend_inven = 362,
    max_extend = 363,
    open_itemslot = 364,
    delete_already_item = 365,

    // shop
    shop = 366,
    /// <summary>
    /// The shop and gacha rows use the golden ball and coin names that COST_TYPE gives.
    /// </summary>
    GoldenBall = 367,
    coin_gacha = 368,
    goldenball_gacha = 369,
    use_item = 370,
    buy = 371,
    buy_item = 372,
    success_item = 373,
    free_goldenball = 374,
    buy_coin_gacha_msg = 375,
    buy_golden_gacha_msg = 376,
    limite_payment = 377,
    month_limite_payment = 378,
    over_month_payment = 379,
    get_count = 380,

    // profile, friends
    myprofile = 381,
    friend_profile = 382,
    Next_nickname_time = 383,
    not_use_string = 384,
    over_max_char_count = 385,
    friend_request_msg = 386,
    max_friend = 387,
    agree_friend_msg = 388,
    denial_friend_msg = 389,
    all_denial = 390,
    all_friend_denie = 391,
    empty_denial_friend = 392,
    empty_send_friend = 393,
    delete_friend_1 = 394,
    delete_friend_2 = 395,
    send_present_friend = 396,
    send_friend_present = 397,
    all_send_monpin = 398,
    get_monpin_msg = 399,

    // mail, achievements
    empty_mail_box = 400,
    get_achivement_reward = 401,

    // quest, in-game
    stage_close = 402,
    next_advent = 403,
    ingame_continue = 404,
    continue_game = 405,
    continue_use_goldenball = 406,
    continue_giveup_game = 407,
    pause_giveup_game = 408,
    lick_gotoshop_msg = 409,

    // adventure
    adventure = 410,
    explore_ing = 411,
    explore_complete = 412,
    Get_Adventure_Reward = 413,
    /// <summary>
    /// The plain rows stop at 414, and 415 to 499 are unused here. The four blocks that follow sit
    /// back to back: tribe_type 13 maps to 503 + 12 = 515, one below develop_type_1. So a block
    /// given more rows would run into the next block's first id.
    /// </summary>
    Failed_Adventure = 414,

    // 3 rows: charge_type + (spin_type - 1), spin types 1..3
    charge_type = 500,
    // 13 rows: tribe_type_1 + (tribe_type - 1), UnitTribeType 1..13
    tribe_type_1 = 503,
    // 7 rows: develop_type_1 + (develop_type - 1), UnitClassType 1..7
    develop_type_1 = 516,
    // 10 rows: notice_CriticalNotice + infoCategoryId - 1, Item_Notice.NOTICE_TYPE 1..10
    notice_CriticalNotice = 523,
}
