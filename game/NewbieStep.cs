using UnityEngine;

/// <summary>
/// 新手教程阶段值枚举（该值是允许会改变的，也就是相应的处理地方调整，存储的数据则是直接存储枚举值的整数的数值）
/// </summary>
public enum NewbieStep
{
    /* 游戏第一次启动
   * 自动触发事件：
   * 1.onPopNotify UI_SendEmail => 触发之后达到本阶段值
   * 2.系统启动后自动获取道具（Ads系统）
   * 3.缩小积分区文字由2=>3 
   */    
    /// <summary>
    /// 游戏第一次启动
    /// </summary>
    gameFirstLaunch = 1,

    /// <summary>
    /// 触发进入第1关（序号从1开始）
    /// </summary>
    enterLevel_1,
    /// <summary>
    /// 在第一关中得到1个Letter
    /// </summary>
    correctAnswerInLevel1_1,
    /// <summary>
    /// 在第一关中得到2个Letter
    /// </summary>
    correctAnswerInLevel1_2,
    /// <summary>
    /// 在第一关中得到3个Letter  
    /// </summary>
    correctAnswerInLevel1_3,
    /// <summary>
    /// 显示教学界面：EnjoyTheGame
    /// </summary>
    showTeachEnjoyTheGame,
    /// <summary>
    /// 在第一关中得到4个Letter,即全部对了,同时触发特效2与音效3，1s后再触发界面：N-board teaches you to find words，2s后启动本关胜利疏通 
    /// </summary>
    correctAnswerInLevel1_4,
    /// <summary>
    /// 第一关通过2s后启动第二关 
    /// </summary>
    passLevel_1,

    /// <summary>
    /// 触发进入第2关  
    /// </summary>
    enterLevel_2,  
    /// <summary>
    /// 1s后播音效4，启动：Clue Guide说明
    /// </summary>
    showTeachClue,
    /// <summary>
    /// 使用clue道具
    /// </summary>
    useClueByForce,
    /// <summary>
    /// 在第二关中得到1个Letter
    /// </summary>
    correctAnswerInLevel2_1,
    /// <summary>
    /// 在第二关中得到2个Letter
    /// </summary>
    correctAnswerInLevel2_2,
    /// <summary>
    /// 在第二关中得到3个Letter,即全部对了,同时触发特效2与音效3，1s后再触发界面：Nice job!，2s后启动本关胜利疏通 
    /// </summary>
    correctAnswerInLevel2_3,
    /// <summary>
    /// 第二关通过2s后启动第三关  
    /// </summary>
    passLevel_2,   
    
    /// <summary>
    /// 触发进入第3关  
    /// </summary>
    enterLevel_3,
    /// <summary>
    /// 启动界面：Hint Guide &Shuffle Guide说明,1s后播音效4,
    /// </summary>
    showTeachHintAndShuffle,  
    /// <summary>
    /// 第三关通过2s后启动第四关  
    /// </summary>
    passLevel_3,   
    
    /// <summary>
    /// 触发进入第4关  
    /// </summary>
    enterLevel_4,  
    /// <summary>
    /// 启动界面：Subscrpit Guide说明
    /// </summary>
    showTeachSubscript, 
    /// <summary>
    /// 第四关通过2s后启动第五关  
    /// </summary>
    passLevel_4,   

    /// <summary>
    /// 触发进入第5关  
    /// </summary>
    enterLevel_5,  
    /// <summary>
    /// 第五关通过2s后启动第六关（同pack1胜利结算关卡触发）  
    /// </summary>
    passLevel_5,   

    /* PackPassed 事件能发送两次：
     * 1.第一次：点击pack1单词板块，pack1passed，需要前往部分新手指引，弹出clue或者当月挑战排名界面
     * 2.第二次：通过第5关，pack1passed，正常流程onback到关卡选择界面
     */
    /// <summary>
    /// pack1通过后且返回到关卡选择界面
    /// pack1胜利，关卡选择界面显示，弹窗销毁后，2s后显示弹窗：Free daily card
    /// 点击关闭后，关闭弹窗：Free daily card
    /// </summary>
    backToLevelSelectOnPassPack1,  
    /// <summary>
    /// 领取Daily Free Card界面:得到一个道具后
    /// </summary>
    getFirstDailyReward,  
    /// <summary>
    /// 触发进入第6关  
    /// </summary>
    enterLevel_6,  
    /// <summary>
    /// 第6关通过2s后启动第7关  
    /// </summary>
    passLevel_6,   
}
