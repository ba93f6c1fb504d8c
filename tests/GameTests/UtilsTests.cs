using System;
using System.IO;
using SelbeRix.App;
using SelbeRix.Backdoor;
using SelbeRix.Utils;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class UtilsTests
{
    /// <summary>A dialog view that records its exit instead of playing it.</summary>
    public class CheatView : BaseView
    {
        public bool Exited;

        public override void RunAnimationOnExit()
        {
            Exited = true;
        }
    }

    private static string UseNewDataDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "utils-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        EngineLoop.Reset();
        return dir;
    }

    [Fact]
    public void DataStorage_ReadsSavedValuesBackFromItsFiles()
    {
        string saved = UseNewDataDir();
        DataStorage.SetString("item_data", "data", "{\"goldCoin\":7}", true);
        DataStorage.SetString(AppService.CATEG_APPPARAMS, "adCDInSec", "30", true);

        // The same files in a folder the store has never seen: what it answers comes from disk.
        string moved = UseNewDataDir();
        foreach (string file in Directory.GetFiles(saved))
        {
            File.Copy(file, Path.Combine(moved, Path.GetFileName(file)));
        }

        Assert.Equal("{\"goldCoin\":7}", DataStorage.GetString("item_data", "data", "{}"));
        Assert.Equal(30, DataStorage.GetInt(AppService.CATEG_APPPARAMS, "adCDInSec", 0));
    }

    [Fact]
    public void BackdoorCommand_ReachesRambleBackDoorOnceItHasRegistered()
    {
        UseNewDataDir();
        DataStorage.SetString(AppService.CATEG_APPPARAMS, "adCDInSec", "600", true);
        RambleAdsManager.lastShowIntersTime = DateTime.Now;

        GameObject dialog = new GameObject("CheatDialog");
        CheatView view = dialog.AddComponent<CheatView>();
        dialog.AddComponent<RambleBackDoor>();

        // RambleBackDoor registers itself a second after its Start.
        EngineLoop.Step();
        BackdoorService.Call(new BackdoorCommand { Command = "clearcd" });
        Assert.True(RambleAdsManager.GetLeftNextAdTime() > 500f);

        EngineLoop.Run(1.5f);
        BackdoorService.Call(new BackdoorCommand { Command = "clearcd" });
        Assert.True(RambleAdsManager.GetLeftNextAdTime() <= 1f);
        Assert.True(view.Exited);
    }
}
