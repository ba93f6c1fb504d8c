/*
 * Demo behaviour that, on start, puts a GTA track service and game track data into static fields,
 * then draws two buttons that save and load a PersistentData object at one fixed path under
 * internal storage. Writing stores an event number of 10; reading casts the loaded object back and
 * logs its event number and newData. PersistentData marks newData as an optional field added in
 * version 2, so files saved without it can still load with a default.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SelbeRix.Analytics;
using SelbeRix.Common;
using SelbeRix.Analytics.GTA;
using SelbeRix.Utils;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class GTADemo : MonoBehaviour
{
    public static ITrackService TrackService;
    public static IDeviceService DeviceService;
    public static IGameTrackData GameTrackData;
    private PersistentData prstData;
    
    // Use this for initialization
    void Start()
    {
        TrackService = new GTAService();
        GameTrackData = new GameTrackData();
        
        Debugger.SetLogEnable("app", true);
    }

    private void AnalyticsSample()
    {
        // 调用到GameAnalytics
        GameAnalytics.TrackService.LogEvent("custom", new Dictionary<ParamKey, string>
        {
            { ParamKey.EVENT_NAME, "1" },
            { ParamKey.STR_VALUE, "2" }
        });
    }

    private void WriteObject()
    {
        prstData = new PersistentData();
        prstData.evtNumber = 10;
        Debug.Log(FileIO.CombinePath(FileIO.GetInternalStoragePath(), "prst_test"));
        FileIO.WriteObject(FileIO.CombinePath(FileIO.GetInternalStoragePath(), "prst_test"), prstData);
    }

    private void ReadObject()
    {
        object o = FileIO.ReadObject(FileIO.CombinePath(FileIO.GetInternalStoragePath(), "prst_test"));
        prstData = o as PersistentData;
        Debug.Log(prstData.evtNumber);
        Debug.Log(prstData.newData);
    }

    /// <summary>
    /// Unity calls OnGUI several times per frame, but Button returns true only on the click event,
    /// so each press runs one write or read.
    /// </summary>
    private void OnGUI()
    {
        if (GUILayout.Button("WriteObject"))
        {
            WriteObject();
        }

        if (GUILayout.Button("ReadObject"))
        {
            ReadObject();
        }
    }
}

[Serializable]
internal class EventStatItem
{
    // 统计报告
    public int totalCount;
    public int todayCount;
    public int dlyUtcTime;
}

[Serializable]
internal class PersistentData
{
    public int evtNumber;
    [OptionalField(VersionAdded = 2)] public float newData;

    /// <summary>
    /// Starts empty on a new instance, with one stats entry per string key.
    /// </summary>
    public Dictionary<string, EventStatItem> statItems = new Dictionary<string, EventStatItem>();

    /// <summary>
    /// Runs before stored fields are filled in, so data saved without newData keeps 0.3, while data
    /// that has it overwrites the default.
    /// </summary>
    [OnDeserializing]
    private void SetNewDataDefault(StreamingContext sc)
    {
        newData = 0.3f;
    }
}
