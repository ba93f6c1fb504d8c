/*
 * Drives the hint feature of the word grid: it keeps the word the next hint should reveal and the
 * straight cell path from that word's first letter to its last, and reveals one letter of that
 * path per hint. Level-load, shuffle-end and correct-answer notifications all lead to the same
 * reset, which clears earlier highlights, zeroes the reveal counter and picks a new target word
 * from the level's hint lists. UseHint checks teaching mode and the remaining letters before each
 * reveal. It then pays with a hint item, else with coins, else opens the shop.
 */
using System;
using System.Collections.Generic;
using SelbeRix.Utils;
using SelbeRix.Word;
using UnityEngine;
using UnityEngine.UI;

public class HintController : MonoBehaviour, INotificationObserver
{
    public GameController gameController;
    public CanvasGroup hintCanvasGroup;
    public GameObject hintButton;
    public GameObject hintMoreButton;
    public Text hintCountText;
    public ButtonWithCountAndCostItem btnWithCountAndCost;

    private Vec2Path _hintWordPath;
    /// <summary>
    /// Count of letters already revealed along _hintWordPath, which is also the index of the next
    /// one to reveal.
    /// </summary>
    private int _nextHintedIndex;
    private string _curWord = string.Empty;

    private List<CharButton> _hintedCharButtonList = new List<CharButton>();
    public Vec2Path HintWordPath
    {
        get {return _hintWordPath;}
    }

    #region UnityCallbacks
    void Start()
    {
        NotificationMgr.Instance.RegisterObserver(this);
    }

    void OnDestroy()
    {
        NotificationMgr.Instance.RemoveObserver(this);
    }

    void Update()
    {
    }
    #endregion

    public void OnRightAnswer()
    {
        _nextHintedIndex = 0;
        CancelAllHintedButton();
        HintButtonUpdate();
        GetNextWordPath();
    }

    public void OnReloadInit()
    {
        _nextHintedIndex = 0;
        CancelAllHintedButton();

        HintButtonUpdate();
        GetNextWordPath();
    }

    public void OnShuffleOver()
    {
        OnReloadInit();
    }

    /// <summary>
    /// Buttons caught mid-EliminateTween get OnCancelHinted(false) and all others get true; the
    /// list is then emptied so the next word starts with no hinted buttons.
    /// </summary>
    private void CancelAllHintedButton()
    {
        foreach (CharButton character in _hintedCharButtonList)
        {
            if (character.state == CharButton.State.EliminateTween)
            {
                character.OnCancelHinted(false);
                continue;
            }
            character.OnCancelHinted(true);
        }
        _hintedCharButtonList.Clear();
    }

    private void GetNextWordPath()
    {
        // Clearing first means a win or an empty hint list leaves no target, which CheckGameStuck
        // then reports as stuck.
        _curWord = string.Empty;
        _hintWordPath = null;
        if (gameController.IsWin())
        {
            return;
        }
        // SuperHint entries are preferred and Hint is consulted only when SuperHint returns none;
        // only the first entry of the chosen list is used.
        List<ContentInfo[]> rawHintList = Singleton<LevelDataMgr>.Instance.CurLevelInfo.SuperHint();
        if(rawHintList.Count<=0)
        {
            rawHintList = Singleton<LevelDataMgr>.Instance.CurLevelInfo.Hint();
        }
        if (rawHintList.Count <= 0)
        {
            Debugger.LogD("game get stuck");
            return;
        }
        ContentInfo[] rawHint = rawHintList[0];
        if (rawHint.Length > 0)
        {
            foreach (ContentInfo item in rawHint)
            {
                // The word takes the character at every listed cell, while the path below uses
                // only the first and last cells; cells (1,2),(2,2),(3,2) give a three-letter word
                // and the path (1,2)→(3,2).
                _curWord += Singleton<LevelDataMgr>.Instance.GetCharValueByCoordinate(new Vec2(item.X, item.Y));
            }
            Vec2 _startCell = new Vec2(rawHint[0].X, rawHint[0].Y);
            Vec2 _endCell = new Vec2(rawHint[rawHint.Length - 1].X, rawHint[rawHint.Length - 1].Y);
            _hintWordPath = new Vec2Path(_startCell, _endCell);
        }
        else
        {
            UnityEngine.Debug.LogError("first hint lenght is 0");
        }
    }

    public bool CheckGameStuck()
    {
        return _curWord.Length <= 0;
    }

    private void ExcuteHintEffect(CharButton target)
    {
        // Moving the button to last sibling draws it above its neighbours.
        target.transform.SetAsLastSibling();
        target.OnHinted();
    }

    public void UseHint(bool withCost)
    {
        if (gameController.teachController.IsTeaching)
        {
            return;
        }
        // Also stops once every letter of the current word is revealed, so _nextHintedIndex never
        // runs past the path's last cell.
        if (_hintWordPath == null || String.IsNullOrEmpty(_curWord) || _nextHintedIndex >= _curWord.Length)
        {
            return;
        }
        if(!withCost)
        {
            _hint();
        }
        else if(withCost)
        {
            // A held hint item is spent before any coins; coins are charged at
            // HintCostAfterDiscount only when no item is left, and the shop opens when neither
            // covers the cost.
            if (Singleton<ItemDataMgr>.Instance.Hint > 0)
            {
                Singleton<ItemDataMgr>.Instance.UseItem(ItemType.hint, 1);
                Singleton<GTADataMgr>.Instance.OnUseItem(ItemType.hint, 1, ItemSourceType.FromNone, false);
                _hint();
                return;
            }

            int leastCoin = Singleton<ItemDataMgr>.Instance.HintCostAfterDiscount();
            if (Singleton<ItemDataMgr>.Instance.Coin >= leastCoin)
            {
                Singleton<ItemDataMgr>.Instance.UseItem(ItemType.coin, leastCoin);
                Singleton<GTADataMgr>.Instance.OnUseItem(ItemType.hint, 1, ItemSourceType.FromSpendingCoin, false);
                _hint();
                return;
            }
            GameViewMgr.Instance.PopupDialogByDef("ShopDialog", null, null);
        }
    }
    private void _hint()
    {
        AudioUtils.PlaySound(Audios.hint.ToString());
        // Post-increment: the first hint reveals index 0, the word's first cell, and leaves the
        // counter at 1.
        var _hintCharacter = gameController.GetCharacterButton(_hintWordPath.GetMidVecByIndex(_nextHintedIndex++));
        ExcuteHintEffect(_hintCharacter);

        StartCoroutine(GameEffect.Instance.PlayEffectHint(_hintCharacter.effectLayer, _hintCharacter.GetInnerScale()));

        // Recorded so the next reset can cancel this highlight.
        _hintedCharButtonList.Add(_hintCharacter);

        HintButtonUpdate();
    }

    public void HintButtonSet()
    {
    }
    public void HintButtonUpdate()
    {
        if (DictGameConstMgr.CheckForceTeachLevel(Singleton<LevelDataMgr>.Instance.CurrentLevelID))
        {
            HintButtonUpdateInLevel1();
        }
        else
        {
            HintButtonUpdateNormal();
        }
    }
    public void HintButtonUpdateNormal()
    {
        if (gameController.IsWin())
        {
        }
    }

    public void HintButtonUpdateInLevel1()
    {
        HintButtonUpdateNormal();
    }

    bool IsCurWordHintOver()
    {
        return _nextHintedIndex >= _curWord.Length;
    }

    public IList<string> ListNotificationInterests()
    {
        IList<string> notiList = new List<string>();
        notiList.Add(GameEventType.Msg_LevelOnLoad);
        notiList.Add(GameEventType.Msg_OnShuffleOver);
        notiList.Add(GameEventType.Msg_OnAnswerCorrect);
        return notiList;
    }

    public void handleNotification(Notification notification)
    {
        switch (notification.Name)
        {
            case GameEventType.Msg_LevelOnLoad:
                OnReloadInit();
                break;
            case GameEventType.Msg_OnShuffleOver:
                OnShuffleOver();
                break;
            case GameEventType.Msg_OnAnswerCorrect:
                OnRightAnswer();
                break;
            default:
                break;
        }
    }
}
