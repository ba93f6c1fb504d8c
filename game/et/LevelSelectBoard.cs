using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace et
{
    /// <summary>
    /// One board of the level select screen: its name, one PackInfoBehaviour per pack, and a detail
    /// part, opened and closed, with one LevelItemBehaviour per level of the board. A tap on the
    /// board goes to the screen's board handler.
    /// </summary>
    public class LevelSelectBoard : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// Opening or closing time of the detail when a caller passes a negative time.
        /// </summary>
        public const float DefaultDetailTime = 0.3f;

        public Text boardName;
        public RectTransform packsRoot;
        public GameObject packItemPrefab;
        public RectTransform detail;
        public RectTransform levelsRoot;
        public GameObject levelItemPrefab;

        [HideInInspector]
        public LevelSelectScreen2 owner;
        [HideInInspector]
        public DictBoard data;
        [HideInInspector]
        public List<PackInfoBehaviour> themesBehaviours = new List<PackInfoBehaviour>();
        [HideInInspector]
        public List<LevelItemBehaviour> levels = new List<LevelItemBehaviour>();

        /// <summary>
        /// The pack whose info the board shows.
        /// </summary>
        public PackInfoBehaviour CurrentShown { get; set; }

        private LevelDataMgr _levelDataMgr;
        private Action<LevelSelectBoard> _onClickBoard;

        /// <summary>
        /// Builds the packs and levels of the board in the table's level order, then reads the
        /// player's progress. The owner must be set first.
        /// </summary>
        public void SetBoardData(LevelDataMgr levelDataMgr, DictBoard boardData, Action<LevelItemBehaviour> onClickLevel,
            Action<PackInfoBehaviour> onClickPack, Action<LevelSelectBoard> onClickBoard)
        {
            _levelDataMgr = levelDataMgr;
            data = boardData;
            _onClickBoard = onClickBoard;
            boardName.text = data.name;

            foreach (DictLevel level in DictLevelMgr.GetDictLevelListByBoardID(data.id))
            {
                if (!themesBehaviours.Exists(p => p.data.id == level.packId))
                {
                    GameObject packGo = Instantiate(packItemPrefab, packsRoot, false);
                    packGo.name = "Pack" + level.packId;
                    PackInfoBehaviour pack = packGo.GetComponent<PackInfoBehaviour>();
                    pack.SetPackData(this, DictLevelMgr.GetDictPackByID(level.packId), onClickPack);
                    themesBehaviours.Add(pack);
                }
                GameObject levelGo = Instantiate(levelItemPrefab, levelsRoot, false);
                levelGo.name = "Level" + level.id;
                LevelItemBehaviour item = levelGo.GetComponent<LevelItemBehaviour>();
                item.SetLevelData(level, onClickLevel);
                levels.Add(item);
            }
            detail.gameObject.SetActive(false);
            UpdateData();
        }

        /// <summary>
        /// Shows the player's progress on packs and levels. The pack holding the top level becomes
        /// the screen's topPack, unless the whole game is passed.
        /// </summary>
        public void UpdateData()
        {
            bool finishGame = _levelDataMgr.CheckPassWholeGame();
            foreach (PackInfoBehaviour pack in themesBehaviours)
            {
                pack.UpdateData(_levelDataMgr.TopLevelID);
                if (!finishGame && pack.data.id == _levelDataMgr.TopDictPack.id)
                {
                    owner.topPack = pack;
                }
            }
            foreach (LevelItemBehaviour item in levels)
            {
                item.UpdateData(_levelDataMgr.TopLevelID);
            }
        }

        /// <summary>
        /// Opens the detail over the given time (a negative time takes the default, zero opens it
        /// at once), then scrolls the board into view and sends "onAfterAfterShowBoardDetail".
        /// </summary>
        public void ShowMyDetail(float time = -1f)
        {
            if (time < 0f)
            {
                time = DefaultDetailTime;
            }
            detail.DOKill();
            detail.gameObject.SetActive(true);
            if (time == 0f)
            {
                detail.localScale = Vector3.one;
                OnDetailShown(true);
            }
            else
            {
                detail.localScale = new Vector3(1f, 0f, 1f);
                detail.DOScale(Vector3.one, time).OnComplete(() => OnDetailShown(false));
            }
        }

        private void OnDetailShown(bool quickLocate)
        {
            owner.AlignViewTo(this, quickLocate);
            NotificationMgr.Instance.SendNotification("onAfterAfterShowBoardDetail", this);
        }

        /// <summary>
        /// Closes the detail over the given time; a negative time takes the default, zero closes it
        /// at once.
        /// </summary>
        public void HideMyDetail(float time = -1f)
        {
            if (time < 0f)
            {
                time = DefaultDetailTime;
            }
            detail.DOKill();
            if (time == 0f)
            {
                detail.gameObject.SetActive(false);
            }
            else
            {
                detail.DOScale(new Vector3(1f, 0f, 1f), time).OnComplete(() => detail.gameObject.SetActive(false));
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (_onClickBoard != null)
            {
                _onClickBoard(this);
            }
        }
    }
}
