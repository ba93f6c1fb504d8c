/*
 * Runs the daily reward. GiveGift, called from Start, picks and grants the reward before any card
 * is tapped: usually coins drawn by weight from the "dailyReward" constant, and on some claims a
 * discount item drawn from "railyRewardForTheRich". Tapping a card only reveals that result:
 * OnSelectGift sets the gift image, and ConfirmAndClaimGift runs the timed reveal that ends by
 * showing the claim button. Claiming blocks input, lets coins fly for a coin reward, then starts
 * the exit, whose end removes the dialog from GameViewMgr.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SelbeRix.Analytics;
using SelbeRix.Analytics.GTA;
using SelbeRix.Backdoor;
using SelbeRix.Common;
using SelbeRix.Facebook;
using SelbeRix.UI;
using SelbeRix.Utils;
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardDialog : BaseView
{

    public Text tittle;
    public Text description;
    public List<Button> selections;
    public List<GameObject> anims;
    public HorizontalLayoutGroup layout;
    public Image giftImg;
    public Text giftNum;
    public GameObject claimBtn;

    public CanvasGroup canvasGroup;

    /// <summary>
    /// Holds the coin amount for a coin reward but the chosen item ID for a prop reward; it is set
    /// once in GiveGift.
    /// </summary>
    private int numResult;

    public Sprite coinSprite;
    public Sprite discountCardSprite;
    public GameObject coinGiftIcon;
    public GameObject propGiftIcon;
    public Text discountText;
    public CountDownTime countDown;
  
    /// <summary>
    /// Set in GiveGift; it picks the sprite, the icon the card flies to, and whether coins fly on
    /// claim.
    /// </summary>
    bool isPropReward = false;
    bool isGiftSelected = false;

    void Start()
    {
        coinGiftIcon.SetActive(false);
        propGiftIcon.SetActive(false);
        giftNum.gameObject.SetActive(false);
        claimBtn.SetActive(false);
        description.text = DictLocalizationMgr.GetText("daily_hint_start");
        // The reward is granted here, before the player picks a card, so the picked index never
        // changes what is given.
        GiveGift();
    }

    public void OnSelectGift(int index)
    {
        if (isGiftSelected)
            return;
        isGiftSelected = true;
        layout.enabled = true;


        //文本
        if (!isPropReward)
        {
            giftNum.text = "+" + numResult;
            giftImg.sprite = coinSprite;
           
        }
        else
        {
            giftImg.sprite = discountCardSprite;
        }
        // Resizes the image to the sprite just set, so either sprite shows at its own size.
        giftImg.SetNativeSize();

        StartCoroutine(ConfirmAndClaimGift(index));
    }

    private IEnumerator ConfirmAndClaimGift(int index)
    {
        // Waits one frame before reading the gift icon's position for the move below.
        yield return null;
        GameObject giftIcon = isPropReward?propGiftIcon:coinGiftIcon;

        for (int i = 0; i < selections.Count; i++)
        {
            if (i != index)
            {
                // Each other card gets a new CanvasGroup so it can fade; its alpha reaches 0 after
                // 0.5 s.
                CanvasGroup cardCvg = selections[i].gameObject.AddComponent<CanvasGroup>();
                cardCvg.DOFade(0, 0.5f);
            }
        }

        // Stops the card's own Animation so it does not keep animating the card while the tweens
        // move and scale it.
        selections[index].GetComponent<Animation>().enabled = false;
        selections[index].transform.DOMove(giftIcon.transform.position, 0.5f);
        selections[index].transform.DOScale(1.5f, 0.5f);

        // The reveal timing after a tap is 0.5 s of card flight, 0.5 s of the reveal animation,
        // the sound, and another 0.5 s. Then the animation fades out as the icon fades in, so the
        // claim button appears about 1.5 s after the tap.
        yield return new WaitForSeconds(0.5f);
        giftNum.gameObject.SetActive(true);
        description.text = DictLocalizationMgr.GetText("daily_hint_over");
        selections[index].gameObject.SetActive(false);
        anims[index].gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        AudioUtils.PlaySound(Audios.shuffle1.ToString());
        yield return new WaitForSeconds(0.5f);
        CanvasGroup animCvg = anims[index].GetComponent<CanvasGroup>();
        if (animCvg == null)
        {
            animCvg = anims[index].AddComponent<CanvasGroup>();
        }
        animCvg.DOFade(0, 0.5f).OnComplete(() => {
            anims[index].gameObject.SetActive(false);
        });

        giftIcon.SetActive(true);
        CanvasGroup cvg = giftIcon.GetComponent<CanvasGroup>();
        if (cvg == null)
        {
            cvg = giftIcon.AddComponent<CanvasGroup>();
        }
        // Alpha is forced to 0 so the icon fades in from invisible even if an existing CanvasGroup
        // was left opaque.
        cvg.alpha = 0f;

        cvg.DOFade(1, 0.5f);
        claimBtn.SetActive(true);
    }

    public void OnbtnClaimClick()
    {
        // Blocking focus first makes the dialog non-interactable, so a second click cannot start
        // another fly animation or exit.
        AddFocusBlock();
        //检测当时是coin奖励还是道具奖励
        if (!isPropReward)
        {
            // For coins the exit waits for the fly animation's completion callback; prop rewards
            // exit at once.
            ParticlesMngr.instance.PlayFlyCoinAnim(claimBtn.transform, CoinManager.Current.coinIcon.transform,
                6,
                CurveManager.instance.coinFly,
                ()=> {
                    RunAnimationOnExit();
                },
                50,
                0.2f);
        }
        else
        {
            RunAnimationOnExit();
        }
    }

    override public void RunAnimationOnEnter()
    {
        base.RunAnimationOnEnter();

      
        
    }

    override public void RunAnimationOnExit()
    {
        base.RunAnimationOnExit();
        NotificationMgr.Instance.SendNotification("msg_goldcoin_count_changed", null, string.Empty);

        DialogAnim anim = GetComponent<DialogAnim>();

        // Exit is called without a null check, so this dialog needs a DialogAnim component.
        anim.Exit();
    }

    override public void OnExitAnimationOver()
    {
        base.OnExitAnimationOver();

        GameViewMgr.Instance.RemoveDialog(this);
    }

    void GiveGift()
    {
        // A prop reward needs DailyRewardTimes to be a multiple of 3 and the top level to be above
        // "discount_show_level". For example, counts 0, 3 and 6 qualify, but 1, 2 and 4 do not,
        // and below that level every count gives coins.
        isPropReward =  Singleton<EventDataMgr>.Instance.DailyRewardTimes %3==0 && Singleton<LevelDataMgr>.Instance.TopLevelID > DictGameConstMgr.GetValueByKey<int>("discount_show_level");
        if (!isPropReward)
        {
            List<int> resultkeys = new List<int>();
            List<int> resultValues = new List<int>();
            GetCoinNumWeightInfo(resultkeys, resultValues);

            // Draws an index using the weights. The same index then picks the item ID from
            // resultValues, because both lists are filled in step.
            int seleIndex = Utility.GetRandomIndexByWeights(resultkeys);
            // The coin item's param is parsed as a float and truncated; for example, "50.0" gives
            // 50 coins.
            numResult = (int)float.Parse(DictItemMgr.GetItemByID(resultValues[seleIndex]).param);
            Singleton<ItemDataMgr>.Instance.AddItem(ItemType.coin, numResult, ItemSourceType.FromDailyReward);

           
        }
        else
        {
            List<int> resultkeys = new List<int>();
            List<int> resultValues = new List<int>();
            GetPropsWeightInfo(resultkeys, resultValues);

            int seleIndex = Utility.GetRandomIndexByWeights(resultkeys);
            // Here numResult is the item ID itself, so the item is added by ID rather than as a
            // count.
            numResult = resultValues[seleIndex];
            
            Singleton<ItemDataMgr>.Instance.AddItemByID(numResult, ItemSourceType.FromDailyReward);
            // The shown percentage is GameConst.PercentageFull minus the item's param. For
            // example, if PercentageFull is 100, a param of 80 shows "20%" above the localized
            // discount line.
            discountText.text = string.Format("{0}%\n{1}", GameConst.PercentageFull - (int)float.Parse(DictItemMgr.GetItemByID(numResult).param), DictLocalizationMgr.GetText("daily_reward_discount"));
            countDown.SetLeftTime(System.TimeSpan.FromSeconds(DictGameConstMgr.GetValueByKey<int>("discountDuration")));
        }



        // Fires an event named after the current local date, in yyyy-MM-dd form, followed by
        // "/got".
        EventDataMgr.TriggerEvent("" + System.DateTime.Now.ToString("yyyy-MM-dd") + "/got");
        // Incremented after the prop check above, so that check sees the count before this claim.
        Singleton<EventDataMgr>.Instance.DailyRewardTimes += 1;


        //新手引导完成标记:完成第一次日常奖励

        if (Singleton<EventDataMgr>.Instance.DailyRewardTimes == 1)
        {
            // A count of exactly 1 after the increment means this is the first daily reward
            // claimed, which marks the newbie step.
            Singleton<GTADataMgr>.Instance.OnNewbieProgress(NewbieStep.getFirstDailyReward);
        }
        
    }

    /// <summary>
    /// 获取概率信息
    /// </summary>
    /// <param name="resultkeys">Resultkeys.</param>
    /// <param name="resultValues">Result values.</param>
    private void GetCoinNumWeightInfo(List<int> resultkeys, List<int> resultValues)
    {
        if (resultkeys == null || resultValues == null)
        {
            return;
        }

        // 获取本次需要生成的奖励数量的范围，例如2,4
        string str = DictGameConstMgr.GetValueByKey<string>("dailyReward");

        // The constant holds "weight,itemId" entries separated by semicolons. For example,
        // "30,101;70,102" yields weights [30, 70] and item IDs [101, 102].
        string[] entries = str.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);

        for (int i = 0; i < entries.Length; i++)
        {
            string[] pair = entries[i].Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);

            int weight = 0, itemId = 0;
            // Entries with fewer than two parts or a non-integer part are skipped, and both values
            // of a full pair are added together, so the two lists stay aligned.
            if (pair.Length >= 2 && 
                int.TryParse(pair[0].ToString(), out weight) &&
                int.TryParse(pair[1].ToString(), out itemId))
            {
                resultkeys.Add(weight);
                resultValues.Add(itemId);
            }
        }
    }

    /// <summary>
    /// 获取概率信息
    /// </summary>
    /// <param name="resultkeys">Resultkeys.</param>
    /// <param name="resultValues">Result values.</param>
    private void GetPropsWeightInfo(List<int> resultkeys, List<int> resultValues)
    {
        if (resultkeys == null || resultValues == null)
        {
            return;
        }
        // 获取本次需要生成的礼包 
        string str = DictGameConstMgr.GetValueByKey<string>("railyRewardForTheRich");

        string[] entries = str.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);

        for (int i = 0; i < entries.Length; i++)
        {
            string[] pair = entries[i].Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);

            int weight = 0, itemId = 0;
            if (pair.Length >= 2 &&
                int.TryParse(pair[0].ToString(), out weight) &&
                int.TryParse(pair[1].ToString(), out itemId))
            {
                resultkeys.Add(weight);
                resultValues.Add(itemId);
            }
        }
    }

    public override void AddFocusBlock()
    {
        base.AddFocusBlock();
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }

    public override bool RemoveFocusBlock()
    {
        // Input comes back only when the base reports the block lifted; the method returns the
        // base's current IsFocused.
        if (base.RemoveFocusBlock())
        {
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
        }

        return IsFocused;
    }
}
