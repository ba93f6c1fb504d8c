using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace et
{
    /// <summary>
    /// One pack of a level select board: locked until the player reaches its first level, with its
    /// progress ("passed/total") and an info part shown while it is the board's current pack. A tap
    /// goes to the screen's pack handler.
    /// </summary>
    public class PackInfoBehaviour : MonoBehaviour, IPointerClickHandler
    {
        public Image bg;
        public Text progress;
        public GameObject lockMark;
        public GameObject info;
        public GameObject unlockEffect;
        public float unlockEffectTime = 1f;

        [HideInInspector]
        public DictPack data;
        [HideInInspector]
        public LevelSelectBoard myBoard;

        private Action<PackInfoBehaviour> _onClick;
        private bool _unlocked = false;

        public bool Unlocked
        {
            get { return _unlocked; }
        }

        public void SetPackData(LevelSelectBoard board, DictPack packData, Action<PackInfoBehaviour> onClick)
        {
            myBoard = board;
            data = packData;
            _onClick = onClick;
            info.SetActive(false);
            unlockEffect.SetActive(false);
        }

        /// <summary>
        /// Passed levels are those below the top level, so once the game is passed every pack is
        /// full and open.
        /// </summary>
        public void UpdateData(int topLevelId)
        {
            List<DictLevel> packLevels = DictLevelMgr.GetDictLevelListByPackID(data.id);
            _unlocked = packLevels[0].id <= topLevelId;
            progress.text = string.Format("{0}/{1}", packLevels.FindAll(level => level.id < topLevelId).Count, packLevels.Count);
            lockMark.SetActive(!_unlocked);
        }

        /// <summary>
        /// With true the pack shows its info and the selected look; with false it shows neither.
        /// </summary>
        public void ShowInfo(bool show)
        {
            info.SetActive(show);
            SetPackState(show ? myBoard.owner.bigPackBgSpriteOnSelected : null);
        }

        /// <summary>
        /// A sprite gives the selected look with that background; null gives the plain look.
        /// </summary>
        public void SetPackState(Sprite selectedBg)
        {
            bg.overrideSprite = selectedBg;
            bg.color = selectedBg != null ? myBoard.owner.packBgColorOnSelected : Color.white;
        }

        /// <summary>
        /// The unlock effect of a pack just reached: the lock opens, the pack is marked played
        /// ("packN_played") so the effect runs once, the board opens on it, and
        /// "on_after_unlock_pack" goes out.
        /// </summary>
        public void PlayEffect()
        {
            StartCoroutine(Unlock());
        }

        private IEnumerator Unlock()
        {
            lockMark.SetActive(true);
            unlockEffect.SetActive(true);
            yield return new WaitForSeconds(unlockEffectTime);
            unlockEffect.SetActive(false);
            lockMark.SetActive(false);
            EventDataMgr.TriggerEvent(string.Format("pack{0}_played", data.id));
            myBoard.CurrentShown = this;
            ShowInfo(true);
            myBoard.ShowMyDetail();
            NotificationMgr.Instance.SendNotification("on_after_unlock_pack", this);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (_onClick != null)
            {
                _onClick(this);
            }
        }
    }
}
