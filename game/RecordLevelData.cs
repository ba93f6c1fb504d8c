/*
 * Per-player level progress, meant to be serialized: current and top level, top-level flags and
 * duration, found words, collected rewards and top-level content.
 */
using System.Collections.Generic;
using System;
using SelbeRix.Common;
using UnityEngine;

[Serializable]
public class RecordLevelData
{
	//玩家当前游戏的关卡
	public int curLevel;

	//玩家当前游玩的TOP关卡
	public int topLevel;
	//玩家是否装载过TOP关卡
	public bool isTopLevelLoaded;
	
	//普通关是否使用线索了，默认没有使用
	public bool isTopLevelUsedClue;

	//普通关玩了多久
	public float topLevelDuration;
	
	//玩家已经找到的单词
	public List<string> foundWordList = new List<string>();
    
	//已经收集的普通关奖励列表
	public List<int> rewardContentList = new List<int>();
	
	//topLevel的O字母内容
	public string topLevelContent;
}
