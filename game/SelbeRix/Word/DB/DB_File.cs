namespace SelbeRix.Word.DB
{
    /// <summary>
    /// 词库文件: Resources paths of the word tables.
    /// </summary>
    public static class DB_File
    {
        /// <summary>基础词库: two header lines, then word,length,inBlackWord,cocaInAll</summary>
        public const string BASIC_WORDS_DB = "Data/HiWordBaseDB";
    }
}
