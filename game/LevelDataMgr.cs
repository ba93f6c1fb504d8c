/*
 * Tracks the player's level progress as a singleton. One RecordLevelData object holds the current
 * and highest unlocked level, the found words, the reward cells, clue use and play time, and it is
 * saved as JSON under a single storage entry. InitData must run first: it loads or creates the
 * record and sets the current level to the top one. LoadLevel then builds the active LevelInfo,
 * either from the saved board string or from the word database, and UseKey, Shuffle and the
 * coordinate lookups all work on that LevelInfo. Most reward, found-word and clue methods act only
 * while the current level equals the top level, so replaying an older level leaves that saved data
 * alone.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using SelbeRix.Word.DB;
using SelbeRix.Word;
using SelbeRix.Utils;
using SelbeRix.App;

public class LevelDataMgr : Singleton<LevelDataMgr>
{
	#region 静态常量
	const string RECORD_FILE_LEVEDATA = "level_data";
	const string RECORD_KEY_CURRENT_LEVEL_ID = "curLevelID";
	const string RECORD_KEY_TOP_LEVEL_ID = "topLevelID";
	const string RECORD_KEY_LEVEL_DATA = "levelData";
	#endregion

	// 通过数据存档获得的关卡数据
	private SelbeRix.Word.LevelInfo _currentLevelInfo;

	private bool _cheatIsQuickPass;
	private bool _cheatIsQuickHint;
	public bool _cheatIsQuickStuck;
	public bool _cheatIsCheckGrid;

	/// <summary>
	/// All persisted progress lives in this one object. SaveLevelProgress serializes it whole, and
	/// LoadDataFromRecord replaces it with a deserialized copy.
	/// </summary>
	private RecordLevelData _recordLevelData = new RecordLevelData();

	public int CurrentLevelID
	{
		get
		{
			return _recordLevelData.curLevel;
		}
		// Changes memory only: unlike TopLevelID, setting the current level neither saves nor
		// syncs.
		set
		{
			_recordLevelData.curLevel = value;
		}
	}

	public int TopLevelID
	{
		get
		{
			return _recordLevelData.topLevel;
		}
		// Each assignment refreshes the top theme and clears the loaded and clue-used flags for
		// the new top level. It then writes the record to storage, marks the top level for sync,
		// and starts a sync when a sync manager exists. Loading sets the field directly, so it
		// skips all of this.
		set
		{
			_recordLevelData.topLevel = value;
			UpdateOnTopLevelChanged(false);
			SaveLevelProgress();

			Singleton<EventDataMgr>.Instance.IsTopLevelNeedSynced = true;
			if (GameApp.Instance.syncDataMgr != null)
			{
				GameApp.Instance.syncDataMgr.SyncData();
			}
		}
	}

	public DictLevel CurDictLevel
	{
		get
		{
			return DictLevelMgr.GetDictLeveByID(CurrentLevelID);
		}
	}

	public DictPack CurDictPack
	{
		get
		{
			return DictLevelMgr.GetDictPackByLevelID(CurrentLevelID);
		}
	}

	public DictBoard CurDictBoard
	{
		get
		{
			return DictLevelMgr.GetDictBoardByLevelID(CurrentLevelID);
		}
	}

	public DictLevel TopDictLevel
	{
		get
		{
			return DictLevelMgr.GetDictLeveByID(TopLevelID);
		}
	}

	public DictPack TopDictPack
	{
		get
		{
			return DictLevelMgr.GetDictPackByLevelID(TopLevelID);
		}
	}

	public DictBoard TopDictBoard
	{
		get
		{
			return DictLevelMgr.GetDictBoardByLevelID(TopLevelID);
		}
	}

	private ColorThemeType _topColorThemeType = ColorThemeType.BgBlue;
	public ColorThemeType TopColorTheme
	{
		get
		{
			return _topColorThemeType;
		}
		private set
		{
			_topColorThemeType = value;
		}
	}

	public ColorThemeType CurrentColorTheme
	{
		get
		{
			// A pack theme of None is logged and replaced by BgBlue, so this getter never returns
			// None.
			ColorThemeType ct = (ColorThemeType)Singleton<LevelDataMgr>.Instance.CurDictPack.colorTheme;
			if (ct == ColorThemeType.None)
			{
				Debugger.LogDError("error in currentColorTheme here...");
				ct = ColorThemeType.BgBlue;
			}

			return ct;
		}
	}

	public SelbeRix.Word.LevelInfo CurLevelInfo
	{
		get
		{
			return _currentLevelInfo;
		}
	}

	public bool CheatIsQuickPass
	{
		get
		{
			return _cheatIsQuickPass;
		}
		set
		{
			_cheatIsQuickPass = value;
		}
	}

	public bool CheatIsQuickHint
	{
		get
		{
			return _cheatIsQuickHint;
		}
		set
		{
			_cheatIsQuickHint = value;
		}
	}

	public bool CheatIsQuickStuck
	{
		get
		{
			return _cheatIsQuickStuck;
		}
		set
		{
			_cheatIsQuickStuck = value;
		}
	}

	public bool CheatIsCheckGrid
	{
		get
		{
			return _cheatIsCheckGrid;
		}
		set
		{
			_cheatIsCheckGrid = value;
		}
	}

	/// <summary>
	/// Takes the top theme from the pack of the top level and falls back to BgBlue when no level
	/// entry exists for TopLevelID. isFromRecord is true right after loading, so the saved loaded
	/// and clue flags are kept; otherwise the new top level starts with both flags false.
	/// </summary>
	public void UpdateOnTopLevelChanged(bool isFromRecord)
	{
		DictLevel topDictLevel = DictLevelMgr.GetDictLeveByID(TopLevelID);
		if (topDictLevel != null )
		{
			DictPack pack = DictLevelMgr.GetDictPackByID(topDictLevel.packId);
			TopColorTheme = (ColorThemeType)(pack.colorTheme);
		}
		else
		{
			TopColorTheme = ColorThemeType.BgBlue;
		}

		if (!isFromRecord)
		{
			_recordLevelData.isTopLevelLoaded = false;
			_recordLevelData.isTopLevelUsedClue = false;
		}
	}

	public void PassCurrentLevel()
	{
		// Newbie pass steps fire only for levels 1 to 6, and only when the level is passed as the
		// top level.
		if (IsTopLevel())
		{
			switch (CurrentLevelID)
			{
				case 1:
					GTADataMgr.Instance.OnNewbieProgress(NewbieStep.passLevel_1);
					break;
				case 2:
					GTADataMgr.Instance.OnNewbieProgress(NewbieStep.passLevel_2);
					break;
				case 3:
					GTADataMgr.Instance.OnNewbieProgress(NewbieStep.passLevel_3);
					break;
				case 4:
					GTADataMgr.Instance.OnNewbieProgress(NewbieStep.passLevel_4);
					break;
				case 5:
					GTADataMgr.Instance.OnNewbieProgress(NewbieStep.passLevel_5);
					break;
				case 6:
					GTADataMgr.Instance.OnNewbieProgress(NewbieStep.passLevel_6);
					break;
			}
		}

		// Unlocks the next level only when it lies beyond the current top. Passing level 5 with
		// top 5 sets top to 6 through the property, which saves and syncs; replaying level 3 with
		// top 6 gives 4, and top stays 6.
		int topLevel = CurrentLevelID + 1;
		if (topLevel > TopLevelID)
		{
			TopLevelID = topLevel;
		}
	}

	public void UseClue()
	{
		// The flag is written at once, so after a restart CheckShowClueTip still sees that a clue
		// was used.
		if (IsTopLevel())
		{
			_recordLevelData.isTopLevelUsedClue = true;
			SaveLevelProgress();
		}
	}

	// 获取当前关卡的奖励次数
	public int CurrentLevelRewardLeft()
	{
		if (IsTopLevel())
		{
			return _recordLevelData.rewardContentList.Count;
		}

		return 0;
	}

	// 清除奖励
	public void ClearLevelRewardLeft()
	{
		if (IsTopLevel())
		{
			_recordLevelData.rewardContentList.Clear();
		}
	}

	/// <summary>
	/// Ids not in the reward list are ignored, and List.Remove drops only the first match of each
	/// id.
	/// </summary>
	public void CollectLevelRewardByCellIdList(List<int> cellIdList)
	{
		if (IsTopLevel())
		{
			foreach (int cellId in cellIdList)
			{
				if (_recordLevelData.rewardContentList.Contains(cellId))
				{
					_recordLevelData.rewardContentList.Remove(cellId);
				}
			}
		}
		else
		{
			Debugger.LogDError("reward should not exists");
		}
	}

	public void ClearTopLevelDuration()
	{
		_recordLevelData.topLevelDuration = 0;
	}

	/// <summary>
	/// Adds frame time for the top level. OnLoadDesignedLevel resets it, and it reaches storage
	/// only with the next record save.
	/// </summary>
	public void AddToTopLevelDuration(float deltaTime)
	{
		_recordLevelData.topLevelDuration += deltaTime;
	}

	public float GetTopLevelDuration()
	{
		return _recordLevelData.topLevelDuration;
	}

	/// <summary>
	/// Must run before the other calls; after loading, play resumes on the highest unlocked level.
	/// </summary>
	public void InitData()
	{
		LoadDataFromRecord();
		CurrentLevelID = TopLevelID;
	}

	private void LoadDataFromRecord()
	{
		// The whole record is one JSON string under key data. The default "{}" marks a first
		// launch, which creates a fresh record.
		string curLevelDataStr = DataStorage.GetString(RECORD_FILE_LEVEDATA, "data", "{}");
		if (!curLevelDataStr.Equals("{}"))
		{
			_recordLevelData = Utility.JsonToClass<RecordLevelData>(curLevelDataStr);
		}
		else
		{
			initRecordData();
		}

		// Passing true restores TopColorTheme but keeps the loaded and clue flags read from the
		// record.
		UpdateOnTopLevelChanged(true);
	}

	/// <summary>
	/// CurrentLevelID reads curLevel, which was just set to 1, so topLevel also becomes 1, and the
	/// record is written immediately. The field is set directly, so the theme and sync logic of the
	/// TopLevelID setter does not run, and found words and rewards are not touched.
	/// </summary>
	private void initRecordData()
	{
		_recordLevelData.curLevel = 1;
		_recordLevelData.topLevel = CurrentLevelID;
		_recordLevelData.topLevelContent = "{}";
		SaveLevelProgress();
	}

	#region api
	public bool CheckLevelPassedBefore()
	{
		if (CurrentLevelID < TopLevelID)
		{
			return true;
		}

		return false;
	}

	public bool IsTopLevel()
	{
		return CurrentLevelID == TopLevelID;
	}

    /// <summary>
    /// Hides the clue tip only on the top level before a clue has been used there; on replayed
    /// levels, or when AlwaysClue is set, it shows.
    /// </summary>
    public bool CheckShowClueTip()
    {
        if (GameConst.AlwaysClue)
        {
            return true;
        }

        if (IsTopLevel() && !_recordLevelData.isTopLevelUsedClue)
            return false;

        return true;
    }

	public bool CheckRewardCell(int contentID)
	{
		if (IsTopLevel() && _recordLevelData.rewardContentList.Contains(contentID))
		{
			return true;
		}

		return false;
	}

	public List<int> GetLevelRewardContentList()
	{
		if (IsTopLevel())
		{
			return _recordLevelData.rewardContentList;
		}

		return null;
	}

	/// <summary>
	/// True when this is the game's last level or the next level belongs to a higher pack id. With
	/// 100 levels, level 100 gives 101 &gt; 100 and returns before any lookup.
	/// </summary>
	public bool CheckLastLevelOfPack()
	{
		int nextLeveLID = CurrentLevelID + 1;
		if (nextLeveLID > DictGameConstMgr.GetTotalLevelCount())
		{
			return true;
		}

		DictLevel dictLvNext = DictLevelMgr.GetDictLeveByID(nextLeveLID);
		if (dictLvNext.packId > CurDictLevel.packId)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// The board counts as stuck when the level's hint search returns no entries.
	/// </summary>
	public bool CheckGameStuck()
	{
		List<ContentInfo[]> hintList = Singleton<LevelDataMgr>.Instance.CurLevelInfo.Hint();
		if (hintList.Count <= 0)
		{
			return true;
		}
        return false;
	}

	/// <summary>
	/// TopLevelID moves one past the total once the last level is passed, for example to 101 after
	/// clearing level 100 of 100.
	/// </summary>
	public bool CheckPassWholeGame()
	{
		int totalLevelCount = DictGameConstMgr.GetTotalLevelCount();

		return TopLevelID > totalLevelCount;
	}

	/// <summary>
	/// Stores the live board as a string so LoadLevel can resume it. Passing false updates memory
	/// only and leaves the write to a later SaveLevelProgress.
	/// </summary>
	public void SaveTopLevelContent(bool saveNow = true)
	{
		if (IsTopLevel())
		{
			_recordLevelData.topLevelContent = _currentLevelInfo.GetDataString();
			if (BuildSettings.IsDebug) Debugger.LogD("levelContent : " + _recordLevelData.topLevelContent);

			if (saveNow)
			{
				SaveLevelProgress();
			}
		}
	}

	public void SaveLevelProgress()
	{
		DataStorage.SetString(RECORD_FILE_LEVEDATA, "data", Utility.classToJson(_recordLevelData), true);
	}

	/// <summary>
	/// Clears the saved board and clue flag in memory only; nothing is written until the next save.
	/// </summary>
	public void ResetTopLevelData()
	{
		_recordLevelData.topLevelContent = "{}";
		_recordLevelData.isTopLevelUsedClue = false;
	}

	public void ResetLevelProgress()
	{
		initRecordData();
	}

	/// <summary>
	/// Returns Saved when the top level's board is resumed from the record, Designed when the
	/// database has the level, and None when that lookup returns null. OnLoadAllLevel runs in every
	/// case.
	/// </summary>
	public LoadLevelResultType LoadLevel(int levelID, LoadLevelType loadType = LoadLevelType.Normal)
	{

		LoadLevelResultType loadResult = LoadLevelResultType.None;

		if (CheckNeedLoadLevelFromRecord(levelID, _recordLevelData.topLevelContent, loadType))
		{
            
			_currentLevelInfo = new SelbeRix.Word.LevelInfo();
			_currentLevelInfo.Init(_recordLevelData.topLevelContent);

			loadResult = LoadLevelResultType.Saved;

			OnLoadSavedLevel();
		}
		else
		{
			LevelInfo levelInfo = WordDB.GetLevelInfo(levelID);
            _currentLevelInfo = levelInfo;
			
			if (levelInfo != null )
			{
				loadResult = LoadLevelResultType.Designed;
			}
			else
			{
				Debugger.LogDError("_currentlevelInfo is null");
			}

			OnLoadDesignedLevel(loadType);
		}

		OnLoadAllLevel();

		return loadResult;
	}

	/// <summary>
	/// Replaces the reward list with the ids of rewardCount cells that Utility.getRandomList picks
	/// from the current board.
	/// </summary>
	void GenerateLevelReward(int rewardCount)
	{
		List<ContentInfo> randomCell = SelbeRix.Utils.Utility.getRandomList(_currentLevelInfo.Maps, rewardCount);
		_recordLevelData.rewardContentList.Clear();

		foreach (ContentInfo cell in randomCell)
		{
			_recordLevelData.rewardContentList.Add(cell.id);
		}
	}

	#region onwer func
	void OnLoadAllLevel()
	{
		// Extra words are unblocked only on top levels other than level 1; level 1 and every
		// replayed level block them.
		if (CurrentLevelID != 1 && IsTopLevel())
		{
			ExtraWordMgr.Instance.IsExtraWordBlock = false;
		}
		else
		{
			ExtraWordMgr.Instance.IsExtraWordBlock = true;
		}

		// 第一个top level关卡，第一次进入回调
		if (IsTopLevel() && !_recordLevelData.isTopLevelLoaded)
		{
			// This flag makes the enter steps fire once per top level. It is cleared when
			// TopLevelID changes and reaches storage with the next save.
			_recordLevelData.isTopLevelLoaded = true;
			switch (CurrentLevelID)
			{
				case 1:
					GTADataMgr.Instance.OnNewbieProgress(NewbieStep.enterLevel_1);
					break;
				case 2:
					GTADataMgr.Instance.OnNewbieProgress(NewbieStep.enterLevel_2);
					break;
				case 3:
					GTADataMgr.Instance.OnNewbieProgress(NewbieStep.enterLevel_3);
					break;
				case 4:
					GTADataMgr.Instance.OnNewbieProgress(NewbieStep.enterLevel_4);
					break;
				case 5:
					GTADataMgr.Instance.OnNewbieProgress(NewbieStep.enterLevel_5);
					break;
				case 6:
					GTADataMgr.Instance.OnNewbieProgress(NewbieStep.enterLevel_6);
					break;
				default:
					break;
			}
		}
	}

	void OnLoadSavedLevel()
	{

	}

	/// <summary>
	/// A freshly designed board starts the top level with no found words and zero time. Rewards are
	/// generated only for Normal loads, using the reward count from the level's dictionary entry.
	/// </summary>
	void OnLoadDesignedLevel(LoadLevelType loadType)
	{
		ClearLevelFoundWord();
		if (IsTopLevel() && loadType == LoadLevelType.Normal)
		{
			GenerateLevelReward(CurDictLevel.reward);
		}

		if (IsTopLevel())
		{
			ClearTopLevelDuration();
		}
	}
	#endregion

	#endregion

	#region internal api
	/// <summary>
	/// Resumes from the record only for a Normal load of the top level when it is not a forced
	/// teaching level. The saved content must also name the same level id and not be empty, so a
	/// board saved for an earlier top level is ignored.
	/// </summary>
	public bool CheckNeedLoadLevelFromRecord(int curLevelID, string levelContentInRecord, LoadLevelType loadType)
	{
		if (loadType == LoadLevelType.Normal && !DictGameConstMgr.CheckForceTeachLevel(curLevelID) && curLevelID == TopLevelID)
		{
			int leveldIDInRecord = WordHelper.GetLeveIDByContent(levelContentInRecord);
			bool isLevelContentInRecordEmpty = WordHelper.CheckLevelContentEmpty(levelContentInRecord);

			// 需要判断record中的levelID是不是和currentlevel一致
			if (curLevelID == leveldIDInRecord && !isLevelContentInRecordEmpty)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns '-' when no cell sits at the coordinate.
	/// </summary>
	public char GetCharValueByCoordinate(Vec2 coordinate)
	{
		ContentInfo content = GetContentInfoByVec2(coordinate);
		if (content != null)
		{
			return WordHelper.GetCharByUnitId(content.UnitId);
		}

		return '-';
	}

	/// <summary>
	/// Scans the board in order and returns the first cell at the coordinate, or null.
	/// </summary>
	public SelbeRix.Word.ContentInfo GetContentInfoByVec2(Vec2 coordinate)
	{
		foreach (SelbeRix.Word.ContentInfo cell in CurLevelInfo.Maps)
		{
			if (cell.X == coordinate.x && cell.Y == coordinate.y)
			{
				return cell;
			}
		}

		return null;
	}

	/// <summary>
	/// Builds a new TileInfo that holds only the matched cell's coordinates, or returns null when
	/// no cell is there.
	/// </summary>
	public SelbeRix.Word.TileInfo GetTileInfoByVec2(Vec2 coordinate)
	{
		foreach (SelbeRix.Word.ContentInfo cell in CurLevelInfo.Maps)
		{
			if (cell.X == coordinate.x && cell.Y == coordinate.y)
			{
				return new SelbeRix.Word.TileInfo() { X = cell.X, Y = cell.Y };
			}
		}

		return null;
	}
	#endregion

	/// <summary>
	/// Each word is stored once, and the count of distinct words drives the newbie steps. For
	/// example, the third new word in level 1 reports correctAnswerInLevel1_3; a repeated word
	/// leaves the count unchanged, so the same step is reported again.
	/// </summary>
	public void FoundNewWord(string newWord)
	{
		if (IsTopLevel())
		{
			if (!_recordLevelData.foundWordList.Contains(newWord))
			{
				_recordLevelData.foundWordList.Add(newWord);
			}

			int foundWordLength = _recordLevelData.foundWordList.Count;

			switch (CurrentLevelID)
			{
				case 1:
					switch (foundWordLength)
					{
						case 1:
							GTADataMgr.Instance.OnNewbieProgress(NewbieStep.correctAnswerInLevel1_1);
							break;
						case 2:
							GTADataMgr.Instance.OnNewbieProgress(NewbieStep.correctAnswerInLevel1_2);
							break;
						case 3:
							GTADataMgr.Instance.OnNewbieProgress(NewbieStep.correctAnswerInLevel1_3);
							break;
						case 4:
							GTADataMgr.Instance.OnNewbieProgress(NewbieStep.correctAnswerInLevel1_4);
							break;
					}
					break;
				case 2:
					switch (foundWordLength)
					{
						case 1:
							GTADataMgr.Instance.OnNewbieProgress(NewbieStep.correctAnswerInLevel2_1);
							break;
						case 2:
							GTADataMgr.Instance.OnNewbieProgress(NewbieStep.correctAnswerInLevel2_2);
							break;
						case 3:
							GTADataMgr.Instance.OnNewbieProgress(NewbieStep.correctAnswerInLevel2_3);
							break;
					}
					break;
			}
		}
	}

	/// <summary>
	/// On the top level the live record list is returned, so a caller's changes alter the record;
	/// other levels get a new empty list.
	/// </summary>
	public List<string> GetAllFoundWord()
	{
		if (IsTopLevel())
		{
			return _recordLevelData.foundWordList;
		}

		return new List<string>();
	}

	public void ClearLevelFoundWord()
	{
		if (IsTopLevel())
		{
			_recordLevelData.foundWordList.Clear();
		}
	}


	/// <summary>
	/// Board state from before the latest key move, compared with the board afterwards to build
	/// move animations.
	/// </summary>
	private List<ContentInfo> _lastStepSnapShoot = new List<ContentInfo>();
	/// <summary>
	/// Order matters: the snapshot must be taken before CurLevelInfo.UseKey changes the board. The
	/// paths for each moved cell are then added to the caller's lists.
	/// </summary>
	public void UseKey(TileInfo[] keys, List<Vec2Path> verticalList, List<Vec2Path> horizonList)
	{
		_makeSnapShoot();
		CurLevelInfo.UseKey(keys);
		_fillAnimationData(verticalList, horizonList);
	}

	/// <summary>
	/// CurrentLevelRewardLeft is read before GenerateLevelReward clears the list. The shuffled
	/// board therefore keeps the same number of reward cells at new random positions: 2 left gives
	/// 2 new cells.
	/// </summary>
	public async Task Shuffle()
	{
		GameApp.Instance.ShowTimeStamp("shuffle begin");
		await UseShuffleAsync();

		GameApp.Instance.ShowTimeStamp("shuffle end");
		if (IsTopLevel())
		{
			GenerateLevelReward(CurrentLevelRewardLeft());
		}
	}

	/// <summary>
	/// Runs the shuffle on a thread-pool thread through Task.Run, so callers can await it.
	/// </summary>
	public async Task UseShuffleAsync()
	{
		await Task.Run(() =>
		{
			shuffleBoard();
		});
	}

	/// <summary>
	/// Appends the SuperHint results to the caller's list from a thread-pool thread, so read the
	/// list only after awaiting.
	/// </summary>
	public async Task GetSuperHint(List<ContentInfo[]> hintList)
	{
		await Task.Run(() =>
		{
			hintList.AddRange(CurLevelInfo.SuperHint());
		});
	}

	/// <summary>
	/// Copies the fields into new objects, so the snapshot keeps the old positions even if board
	/// cells are changed in place.
	/// </summary>
	private void _makeSnapShoot()
	{
		_lastStepSnapShoot.Clear();
		foreach (ContentInfo cell in CurLevelInfo.Maps)
		{
			ContentInfo cellTemp = new ContentInfo()
			{
				id = cell.id,
				TypeId = cell.TypeId,
				X = cell.X,
				Y = cell.Y,
				UnitId = cell.UnitId
			};
			_lastStepSnapShoot.Add(cellTemp);
		}
	}

	/// <summary>
	/// Matches cells by id. A cell that changed both row and column gets two segments, vertical
	/// first: moving from (1,1) to (3,4) adds (1,1)-&gt;(1,4) to verticalList and (1,4)-&gt;(3,4)
	/// to horizonList. A cell that did not move adds nothing.
	/// </summary>
	private void _fillAnimationData(List<Vec2Path> verticalList, List<Vec2Path> horizonList)
	{
		// get animation data
		foreach (ContentInfo cellNow in CurLevelInfo.Maps)
		{
			ContentInfo cellLastStep = _lastStepSnapShoot.Find(obj => obj.id == cellNow.id);
			if (cellLastStep != null)
			{
				if (cellLastStep.Y != cellNow.Y && cellLastStep.X != cellNow.X)
				{
					// 走了一个L形
					Vec2 start = new Vec2(cellLastStep.X, cellLastStep.Y);
					Vec2 mid = new Vec2(cellLastStep.X, cellNow.Y);
					Vec2Path vPath = new Vec2Path(start, mid);
					vPath.moveCellID = cellNow.id;
					verticalList.Add(vPath);
					start = new Vec2(cellLastStep.X, cellNow.Y);
					mid = new Vec2(cellNow.X, cellNow.Y);
					Vec2Path hPath = new Vec2Path(start, mid);
					hPath.moveCellID = cellNow.id;
					horizonList.Add(hPath);
				}
				else if (cellLastStep.Y != cellNow.Y)
				{
					// 走了一条竖线
					Vec2 start = new Vec2(cellLastStep.X, cellLastStep.Y);
					Vec2 end = new Vec2(cellNow.X, cellNow.Y);
					Vec2Path vPath = new Vec2Path(start, end);
					vPath.moveCellID = cellNow.id;
					verticalList.Add(vPath);
				}
				else if (cellLastStep.X != cellNow.X)
				{
					// 走了一条横线
					Vec2 start = new Vec2(cellLastStep.X, cellLastStep.Y);
					Vec2 end = new Vec2(cellNow.X, cellNow.Y);
					Vec2Path hPath = new Vec2Path(start, end);
					hPath.moveCellID = cellNow.id;
					horizonList.Add(hPath);
				}
				else
				{
					// 一样的位置
				}
			}
			else
			{
				Debugger.LogDError("cellLastStep is not exist");
			}
		}
	}

	/// <summary>
	/// Unlike the key version, every moved cell gets one straight path from its old to its new
	/// position, all in a single list.
	/// </summary>
	private void _fillAnimationDataByShuffle(List<Vec2Path> movePathList)
	{
		// get animation data
		foreach (ContentInfo cellNow in CurLevelInfo.Maps)
		{
			ContentInfo cellLastStep = _lastStepSnapShoot.Find(obj => obj.id == cellNow.id);
			if (cellLastStep != null)
			{
				if (cellLastStep.Y != cellNow.Y || cellLastStep.X != cellNow.X)
				{
					Vec2 start = new Vec2(cellLastStep.X, cellLastStep.Y);
					Vec2 end = new Vec2(cellNow.X, cellNow.Y);
					Vec2Path vPath = new Vec2Path(start, end);
					vPath.moveCellID = cellNow.id;
					movePathList.Add(vPath);
				}
				else
				{
					// 一样的位置
				}
			}
			else
			{
				Debugger.LogDError("cellLastStep is not exist");
			}
		}
	}

	#region isOld
	private void shuffleBoard()
	{
		CurLevelInfo.Shuffle(0, 0.2f, 2);
	}
	#endregion
}
