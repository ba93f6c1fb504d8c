namespace SelbeRix.Common
{
    /// <summary>
    /// The parameter slots of an analytics event. param1 is 1, so the raw (ParamKey)1 that
    /// RambleSyncDataController sends is param1.
    /// </summary>
    public enum ParamKey
    {
        param1 = 1,
        param2,
        param3,
        param4,
        param5,
        param6,
        param7,
        param8,
        event_string_1,
        event_string_2,
        EVENT_NAME,
        STR_VALUE,
    }
}
