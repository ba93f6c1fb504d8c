/// <summary>
/// Gathers the message names used as string keys for game notifications, covering level flow and
/// answers, teaching steps, screen transitions, ads, IAP and Facebook. Each is a const string, so
/// its value is copied into every caller at compile time, and a changed value only reaches code
/// that is rebuilt. The names carry no data of their own. Listeners must match the exact string,
/// case included, so no two constants may share a value.
/// </summary>
public static class GameEventType 
{
        /// <summary>
        /// These button click names have values that repeat the constant names, instead of the msg_
        /// style used below.
        /// </summary>
        public const string MainLevelBtnClick = "MainLevelBtnClick";
        public const string SubLevelBtnClick = "SubLevelBtnClick";
        public const string ReverseNotifyClose = "ReverseNotifyClose";

        /// <summary>
        /// Level-flow names use lowercase msg_ values. Keep new ones unique, since matching is by
        /// exact string.
        /// </summary>
        public const string Msg_LevelOnLoad = "msg_level_on_load";

        /// <summary>
        /// 关卡载入后，开始动画播放结束时触发的消息
        /// </summary>
        public const string Msg_LevelStartAniOver = "msg_levelstart_ani_over";

        /// <summary>
        /// The value has no underscores between init, drop and over, unlike the constant name, so
        /// refer to it through the constant.
        /// </summary>
        public const string Msg_LevelInitDropDownOver = "msg_levelinitdropover";

        /// <summary>
        /// This uses a lowercase msg_ value like the neighbouring level messages.
        /// </summary>
        public const string Msg_PressedNewButton = "msg_pressed_new_button";

        /// <summary>
        /// Paired outcome names; their values differ only by the in before correct.
        /// </summary>
        public const string Msg_OnAnswerCorrect = "msg_on_answer_correct";
        public const string Msg_OnAnswerInCorrect = "msg_on_answer_incorrect";

        public const string Msg_OnLevelSuccess = "msg_on_level_success";

        /// <summary>
        /// The value puts normal before level, the reverse of the constant name.
        /// </summary>
        public const string Msg_LevelWinNormal = "msg_normal_level_win";

        public const string Msg_GameGotStuck = "msg_game_got_stuck";

        /// <summary>
        /// Coin-count change name; the clue and shuffle count names below follow the same
        /// count_changed pattern.
        /// </summary>
        public const string Msg_GoldCoinCountChanged = "msg_goldcoin_count_changed";

        /// <summary>
        /// 当线索数量改变
        /// </summary>
        public const string Msg_ClueCountChanged = "msg_clue_count_changed";

        /// <summary>
        /// 当洗牌数量改变
        /// </summary>
        public const string Msg_ShuffleCountChanged = "msg_shuffle_count_changed";

        /// <summary>
        /// 当颜色主题切换了
        /// </summary>
        public const string Msg_ColorThemeChanged = "msg_color_theme_changed";

        /// <summary>
        /// 改变相应数量的金币文本
        /// </summary>
        public const string Msg_UpdateCoinTextByNum = "msg_update_coin_text";

        /// <summary>
        /// 洗牌结束
        /// </summary>
        public const string Msg_OnShuffleOver = "msg_shuffle_over";

        /// <summary>
        /// 获取了一个额外单词
        /// </summary>
        public const string Msg_OnCollectExtraWord = "msg_on_collect_extra_word";

        /// <summary>
        /// 获取额外词库奖励
        /// </summary>
        public const string Msg_OnGetExtraWordReward = "msg_on_get_extra_word_reward";

        /// <summary>
        /// Teaching-step message names; only the forced slide has a separate Over message here.
        /// </summary>
        public const string Msg_Teach_ForceSlide = "msg_teach_force_slide";
        public const string Msg_Teach_ForceSlideOver = "msg_teach_force_slide_over";
        public const string Msg_Teach_ForceUseClue = "msg_teach_force_use_clue";
        public const string Msg_Teach_FirstExtraWord = "msg_teach_first_extra_word";
        public const string Msg_Teach_HintAndShuffle = "msg_teach_hint_and_shuffle";
        public const string Msg_Teach_LevelGridReward = "msg_teach_level_grid_reward";
        public const string Msg_Teach_NoAds = "msg_teach_noads";
        public const string Msg_Teach_RateUs = "msg_teach_rate_us";

        /// <summary>
        /// 屏幕转场开始
        /// </summary>
        public const string Msg_ScreenTransEffect_Exit_Start = "msg_screentrans_exit_start";

        /// <summary>
        /// 屏幕转场结束
        /// </summary>
        public const string Msg_ScreenTransEffect_Exit_Over = "msg_screentrans_exit_over";

        /// <summary>
        /// 屏幕进入的开始
        /// </summary>
        public const string Msg_ScreenTransEffect_Enter_Start = "msg_screentrans_enter_start";

        /// <summary>
        /// 屏幕进入的完成
        /// </summary>
        public const string Msg_ScreenTransEffect_Enter_Over = "msg_screentrans_enter_over";

        /// <summary>
        /// 获取了焦点，当Dialog界面关闭的时候
        /// </summary>
        public const string Msg_Focus_PlayGroundScreen = "msg_focus_playgroudscreen";

        /// <summary>
        /// 弹出弹窗
        /// </summary>
        public const string Msg_ViewPopDialog = "msg_pop_dialog";

        /// <summary>
        /// 切换ViewScreen
        /// </summary>
        public const string Msg_ViewExchangeScreen = "msg_exchange_screen";

        /// <summary>
        /// Focus gain pairs with the LostFocus name below, whose value keeps a capital F, and exact
        /// matching makes case significant.
        /// </summary>
        public const string Msg_PlayGroudUI_GotFocus = "msg_playground_ui_got_focus";

        /// <summary>
        /// PlayGround上的组件失去焦点
        /// </summary>
        public const string Msg_PlayGroudUI_LostFocus = "msg_playground_ui_lost_Focus";

        /// <summary>
        /// 展示线索奖励动画结束
        /// </summary>
        public const string Msg_ShowClueAnimationOver = "msg_showclue_animation_over";

        public const string Msg_Effect_LevelStart = "msg_effect_level_start";

        /// <summary>
        /// 运行指定作弊指令后
        /// </summary>
        public const string Msg_CheatCommandOver = "msg_cheat_command_over";

        /// <summary>
        /// 由Game类触发，返回键被按下了
        /// </summary>
        public const string Msg_Android_BackKeyUp = "android_back_key_up";
    #region 用于Hisdk的广告,IAP弹窗
    /// <summary>
    /// 该消息任何打算通过该类弹窗后，都要发送相应消息，以便对Game进行相应控制
    /// </summary>
    public const string Msg_Game_Restart = "msg_game_restart";

        /// <summary>
        /// 当一个插页广告关闭的时候
        /// </summary>
        public const string Msg_Interstitial_Ads_Close = "msg_interstitial_ads_close";

        /// <summary>
        /// 视频视频广告关闭时
        /// </summary>
        public const string Msg_Reward_Ads_Close = "msg_reward_ads_close";

        /// <summary>
        /// 第一次游戏弹窗关闭时
        /// </summary>
        public const string Msg_FirstGamePopupClose = "first_game_popup_close";

        /// <summary>
        /// 第一次游戏结束弹窗关闭
        /// </summary>
        public const string Msg_FirstGameOverPopupClose = "first_game_over_popup_close";
    #endregion

    #region 关于Facebook消息定义部分
        /// <summary>
        /// Facebook connection results use short camelCase values without the msg_ prefix.
        /// </summary>
        public const string Msg_FacebookConnected = "fbConnected";
        public const string Msg_Fail2ConnectFB = "fbFail2Connect";
    #endregion

    #region 关于IAP消息定义部分
    /// <summary>
    /// IAP names use camelCase or underscored values without msg_, so only the constant keeps them
    /// apart.
    /// </summary>
    public const string Msg_OnAfterUnlockPack = "on_after_unlock_pack";
    /// <summary>
    /// 当成功Buy了一个IAP流程，以便刷新相应数据
    /// </summary>
    public const string Msg_OnIAPSuceess = "onIapSuccess";

    /// <summary>
    /// 当成功Buy了一个IAP流程并飞金币之后
    /// </summary>
    public const string Msg_AfterIAPSuceessFlyCoin = "afterIAPSuceessFlyCoin";
        #endregion

    #region 关于store
    /// <summary>
    /// Store data message; its camelCase value matches the constant name minus the Msg_ prefix.
    /// </summary>
    public const string Msg_OnAfterUpdateLocalData = "onAfterUpdateLocalData";
    #endregion

    #region 其他方面
    /// <summary>
    /// 显示并展示BoardDetail信息之后
    /// </summary>
    public const string Msg_OnAfterShowBoardDetail = "onAfterAfterShowBoardDetail";
    #endregion
}
