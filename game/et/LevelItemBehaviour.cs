using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace et
{
    /// <summary>
    /// One level of a level select board: its number, locked above the top level, passed below it.
    /// A tap goes to the screen's level handler.
    /// </summary>
    public class LevelItemBehaviour : MonoBehaviour, IPointerClickHandler
    {
        public Text levelNum;
        public GameObject lockMark;
        public GameObject passedMark;
        /// <summary>
        /// Shown on the top level only; the screen puts its selection effect in it.
        /// </summary>
        public GameObject current;

        [HideInInspector]
        public DictLevel levelData;

        private Action<LevelItemBehaviour> _onClick;

        public void SetLevelData(DictLevel level, Action<LevelItemBehaviour> onClick)
        {
            levelData = level;
            _onClick = onClick;
            levelNum.text = level.id.ToString();
        }

        public void UpdateData(int topLevelId)
        {
            lockMark.SetActive(levelData.id > topLevelId);
            passedMark.SetActive(levelData.id < topLevelId);
            current.SetActive(levelData.id == topLevelId);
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
