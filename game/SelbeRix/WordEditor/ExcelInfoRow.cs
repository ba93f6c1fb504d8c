namespace SelbeRix.WordEditor
{
    /// <summary>
    /// 表格行格式: the CSV rows ExcelHelp writes. A builder row has LevelBuilderInfo's column order;
    /// a level row has LevelInfoJson(string[])'s.
    /// </summary>
    public static class ExcelInfoRow
    {
        public static string CSVLevelBuilderTitle()
        {
            return "Id,ThemeName,MapX,MapY,ReverseRatio,StalemateRatio,WordCountMin,WordCountMax,WordLengthMin,WordLengthMax,TermFrequencySort,DefinitionWord,LevelAllWords";
        }

        public static string CSVLevelBuilder()
        {
            return "{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11},{12}";
        }

        /// <summary>Id, ThemeId, ThemeName, MapX, MapY, map, keys, reverse key indexes.</summary>
        public static string CSVLevelRowFormat()
        {
            return "{0},{1},{2},{3},{4},{5},{6},{7}";
        }
    }
}
