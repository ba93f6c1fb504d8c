/*
 * Checks that DataStorage answers from its files: values are saved in one fresh GAME_DATA_DIR
 * folder, the files are copied into a second fresh one, and they are read back there.
 */
using System;
using System.IO;
using SelbeRix.App;
using SelbeRix.Utils;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class UtilsTests
{
    /// <summary>
    /// Each call makes a uniquely named temp folder, points GAME_DATA_DIR at it and resets the
    /// engine so later storage calls use it.
    /// </summary>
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
}
