/*
 * Shared constants for the game: record names, level and pack IDs, design resolution, timings,
 * word-length limits, resource folder prefixes and development switches. The class is abstract and
 * holds only static members, so callers read them as GameConst.Name. Most are const and are copied
 * into calling code at compile time, so changing one needs a rebuild of its users.
 * ColorForDisabledButton and AlwaysClue are static fields and can change at run time.
 */
using UnityEngine;

public abstract class GameConst {
    public const string NormalRecorder = "hintrecorder";
    public const string AppRecorder = "apprecorder";
    public const string EventRecorder = "eventrecorder";
    public const string DailyRecorder = "dailyrecorder";
    public const string CreatePuzzleRecorder = "create_puzzle_recorder";

    public const string HintItemID = "hint";

    public const string AnimationStateName = "state";

    public const string CATEG_GAME_PARAMS = "gameparams";

    public const string IMAGE_SUFFIX = ".png";

    //记录文件默认内容
    public const string EmptyJsonContent = "{}";

    //设计分辨率
    public const float DesiginResolution_Width = 1080f;
    /// <summary>
    /// Design size is 1080 by 1920, a 9:16 portrait frame.
    /// </summary>
    public const float DesiginResolution_Height = 1920f;

    public const string PackThumbAtlasFileName = "game_bg_thumb_set";
    /// <summary>
    /// Format pattern whose {0} is filled by string.Format, e.g. 3 gives finish_ver3_poped.
    /// </summary>
    public const string GamePassPopEventID = "finish_ver{0}_poped";

    public const string SceneName_Launch = "Launch";
    public const string SceneName_Main = "MainNew";

    public const int LevelID_FirstLevel = 1;
    public const int LevelID_Teach_SlideWord = 1;
    public const int LevelID_Teach_ForceClue = 2;
    public const int LevelID_Teach_HintAndShuffle = 3;
    public const int LevelID_Teach_LevelGridReward = 4;

    public const int PackID_FirstPack = 1;

    public const int EmptyValue = -1;
    public const float MinValue = 0.000001f;

    public const float TimeDuration_Tiny = 0.015f;
    public const float TimeDuration_Short = 1f;
    public const float TimeDuration_ForAWhile = 3f;

    public static Color ColorForDisabledButton = new Color(1f,1f,1f,0.5f);
    //单词最小长度
    public const int WordMinLength = 3;
    //单词最大索引长度
    public const int WordMaxLength = 10;

    public const int CharButtonInitHeightOffset = 20;

    public static bool AlwaysClue = true;
    public const int PercentageFull = 100;

    public const int AutoTip_MaxLevelID = 5;
    public const float AutoTip_WaitTime = 10f;
    public const int AutoTip_InCorrectAnswerCount = 5;

    /// <summary>
    /// Each folder prefix ends with a slash so a file name can be appended directly.
    /// </summary>
    public const string ResourcePath_Data = "Data/";
    public const string ResourcePath_Prefabs = "Prefabs/";
    public const string ResourcePath_Fonts = "Fonts/";

    //是否开启开发测试模式
    public const bool RAPID_START_GAME = false;
    /// <summary>
    /// Both switches are const false, so branches that test them are settled at compile time.
    /// </summary>
    public const bool LEVEL_WITHOUT_TEACH = false;
}
