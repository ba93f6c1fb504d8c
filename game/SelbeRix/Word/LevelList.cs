/*
 * Holds a serializable list of level records plus header strings, which the constructor fills with
 * fixed defaults.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SelbeRix.Word
{
    /// <summary>
    /// 关卡列表类
    /// </summary>
    [Serializable]
    public class LevelList
    {

        public string GameName;
        public string Version;
        public string CreateTime;
        public string UpdateMessage;
        public List<LevelInfoJson> levelList;
        public LevelList()
        {
            GameName = "Word_Search_Builder";
            Version = "ver1.0";
            // DateTime.Now.ToString() formats with the current culture, so this text depends on
            // machine settings.
            CreateTime = DateTime.Now.ToString();
            UpdateMessage = "";
        }
    }
}
