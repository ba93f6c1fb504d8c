/*
 * Carries data between views. TransmitKeyValue names the hashtable keys and the success, failed
 * and cancel codes, and TransmitVO pairs the table with an optional callback. The screens write
 * the "to" and "from" keys as literals with the same text as KEY_TO and KEY_FROM.
 */
using System;
using System.Collections;

public class TransmitKeyValue {
    public const string KEY_ID = "id";
    public const string KEY_TYPE = "type";
    public const string KEY_TAG = "tag";
    public const string KEY_COUNT = "count";
    public const string KEY_FROM = "from";
    public const string KEY_TO = "to";
    public const string KEY_RESULT = "result";
    public const string KEY_REWARD = "reward";
    public const string KEY_SOURCE = "source";
    public const string KEY_OBJ = "obj";
    public const string KEY_TITLE = "title";
    public const string KEY_CONTENT = "content";


    public const int VALUE_SUCCESS = 0;

    public const int VALUE_FAILED = 1;

    public const int VALUE_CANCEL = 2;

}
public class TransmitVO {
    /// <summary>
    /// PlayGround passes this to GotoScreenByName when it leaves.
    /// </summary>
    public Action<Hashtable> callBack;

    /// <summary>
    /// Each new instance starts with an empty table.
    /// </summary>
    public Hashtable hashTable = new Hashtable();
}
