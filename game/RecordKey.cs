/// <summary>
/// String names for the game's record files and for the keys stored in them, such as first-run
/// flags, rate markers and share markers. They are const in an abstract class, so callers read them
/// as RecordKey.Name and get them baked in at compile time.
/// </summary>
public abstract class RecordKey {
    public const string RecordFile_Level = "level_data";
    public const string RecordFile_Item = "item_data";
    public const string RecordFile_ExtraWord = "item_extra_word";
    public const string RecordFile_Event = "event_data";

    //声明json文件对象
    public const string RecordKey_Object = "data";
    public const string FirstRun = "FirstRun";
    public const string FirstGame = "FirstGame";
    public const string FirstGameOverPopup = "FirstGameOverPopup";
    public const string ReverseNotify = "ReverseNotify";
    public const string HaveClickRate = "HaveClickRate";
    public const string HaveClickEmailWithRate = "HaveClickEmailWithRate";
    public const string RateBPopTime = "RateBPopTime";

    public const string FBShareOnce = "FBShare";
    public const string TwitterShareOnce = "TwitterShare";

    public const string ShareStage = "ShareIndex";
}
