using System;
using System.Collections.Generic;
using UnityEngine;
using SelbeRix.Utils;

/// <summary>
/// Boards, packs and levels from Data/dict_level. A level belongs to a pack and a pack to a board;
/// the lists keep the file's order.
/// </summary>
public static class DictLevelMgr
{
    public const string FileName = "dict_level";

    [Serializable]
    private class DictLevelData
    {
        public List<DictBoard> boards = new List<DictBoard>();
        public List<DictPack> packs = new List<DictPack>();
        public List<DictLevel> levels = new List<DictLevel>();
    }

    private static DictLevelData _data = new DictLevelData();

    public static void LoadDictData()
    {
        TextAsset text = Resources.Load<TextAsset>(GameConst.ResourcePath_Data + FileName);
        _data = Utility.JsonToClass<DictLevelData>(text.text);
    }

    public static List<DictBoard> GetDictBoardList()
    {
        return _data.boards;
    }

    /// <summary>
    /// Null for an id not in the table, such as the one past the last level.
    /// </summary>
    public static DictLevel GetDictLeveByID(int levelId)
    {
        return _data.levels.Find(level => level.id == levelId);
    }

    public static DictPack GetDictPackByID(int packId)
    {
        return _data.packs.Find(pack => pack.id == packId);
    }

    public static DictPack GetDictPackByLevelID(int levelId)
    {
        DictLevel level = GetDictLeveByID(levelId);
        return level == null ? null : GetDictPackByID(level.packId);
    }

    public static DictBoard GetDictBoardByLevelID(int levelId)
    {
        DictPack pack = GetDictPackByLevelID(levelId);
        return pack == null ? null : _data.boards.Find(board => board.id == pack.boardId);
    }

    public static List<DictLevel> GetDictLevelListByPackID(int packId)
    {
        return _data.levels.FindAll(level => level.packId == packId);
    }

    public static List<DictLevel> GetDictLevelListByBoardID(int boardId)
    {
        return _data.levels.FindAll(level => GetDictPackByID(level.packId).boardId == boardId);
    }

    /// <summary>
    /// 0 for the first level of its pack; -1 for an unknown level.
    /// </summary>
    public static int GetLevelIndexInPack(int levelId)
    {
        DictLevel level = GetDictLeveByID(levelId);
        if (level == null)
        {
            return -1;
        }
        return GetDictLevelListByPackID(level.packId).IndexOf(level);
    }
}
