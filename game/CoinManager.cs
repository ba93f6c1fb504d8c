/*
 * Keeps on-screen coin counters in step with the coin total held by ItemDataMgr, and defines the
 * settings for curved item-flight effects. Each CoinManager watches two notifications while
 * enabled: one copies the total straight into its Text, and the other moves the shown number part
 * of the way toward the total, so repeated notifications count up in steps. Enabled instances also
 * join a shared static list; Current prunes destroyed or inactive entries from it and returns the
 * newest one left. CurveFlyConfig holds curves, durations and ranges, and CurveManager exposes a
 * static instance set in Awake plus a helper that makes a randomized copy of a config.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class CoinManager : MonoBehaviour, INotificationObserver
{
    public Text coinText;
    public Transform coinIcon;
    public Button button;
    public Transform parent;
    void Start()
    {
        if (coinText == null)
        {
            coinText = GetComponentInChildren<Text>();
        }
        if (coinText != null)
        {
            coinText.text = Singleton<ItemDataMgr>.Instance.Coin.ToString();
        }
        parent = transform.parent;
        button = GetComponent<Button>();
    }
   
    void OnDestroy()
    {
        NotificationMgr.Instance.RemoveObserver(this);
    }

    void OnEnable()
    {
        NotificationMgr.Instance.RegisterObserver(this);
        // The list is created lazily and shared by all instances; the Contains check keeps an
        // instance that is enabled several times from being added twice.
        if (mgrs == null)
        {
            mgrs = new List<CoinManager>();
        }
        if (! mgrs.Contains(this))
        {
            mgrs.Add(this);
        }
    }
    static void UpdateList()
    {
        if (mgrs == null)
            return;
        for (int i = 0; i < mgrs.Count; ++i)
        {
            // A destroyed component compares equal to null through Unity's overloaded equality, so
            // destroyed and hidden counters are both dropped; stepping i back after RemoveAt keeps
            // the element that slid into slot i from being skipped.
            if (mgrs[i] == null || mgrs[i].gameObject.activeSelf == false)
            {
                mgrs.RemoveAt(i);
                --i;
            }
        }
    }//只更新那些已经被销毁了的或者已经隐藏了的物件
    static List<CoinManager> mgrs;
    public static CoinManager Current 
    {
        get 
        {
            UpdateList();
            if (mgrs  == null)
                return null;
            // Searching from the end returns the most recently enabled counter still in the list.
            for (int i = mgrs.Count - 1;i>=0;i--)
            {
                if (mgrs[i] != null) 
                    return mgrs[i];
            }
            return null;
        }
    }
    [ContextMenu("current")]
    public void Show()
    {
    }

    public void handleNotification(Notification notification)
    {
        switch (notification.Name)
        {
            case "msg_goldcoin_count_changed":
                coinText.text = Singleton<ItemDataMgr>.Instance.Coin.ToString();
                break;
            case GameEventType.Msg_UpdateCoinTextByNum:
                // Each notification moves the shown value by (Coin − shown) / stepsLeft in integer
                // division; with 100 shown, Coin 160 and bodies 3, 2, 1, the text reads 120, 140,
                // then 160.
                var curInt = int.Parse(coinText.text);
                var amount = Singleton<ItemDataMgr>.Instance.Coin - curInt;
                var stepsLeft = (int)notification.Body;
                // A body of zero or less counts as one step, which jumps straight to the total and
                // avoids dividing by zero.
                stepsLeft = (stepsLeft <= 0 ? 1 : stepsLeft);
                var step = amount / stepsLeft;
                var shownCoin = int.Parse(coinText.text)+ step;
                // Results at or below zero are displayed as 0.
                coinText.text = ( shownCoin <= 0 ? 0 : shownCoin ).ToString();
                break;
            default:
                break;
        }
    }
    public IList<string> ListNotificationInterests()
    {
        var result = new List<string>();
        result.Add("msg_goldcoin_count_changed");
        result.Add(GameEventType.Msg_UpdateCoinTextByNum);
        return result;
    }
    public void OnDisable()
    {
        NotificationMgr.Instance.RemoveObserver(this);
    }
}

[Serializable]
public class CurveFlyConfig
{
    public float delayTimeToHide = 0;                                    //隐藏时间
    public float positionTime = 1f;                                      //平移时间
    public float radiusTime = 1f;                                        //半径时间
    public float rotateTime = 1f;                                        //旋转时间
    public float alphaTime = 1f;                                         //透明时间
    public float scaleTime = 1f;                                         //缩放时间

    [Tooltip("飞行轨迹曲线")]
    public AnimationCurve moveCurve;

    [Tooltip("圆周运动半径缩小轨迹曲线")]
    public AnimationCurve radiusCurve;

    [Tooltip("圆周运动速度（线速度）")]
    public AnimationCurve rotateCurve;

    [Tooltip("透明度的变化曲线")]
    public AnimationCurve alphaCurve;

    [Tooltip("缩放的变化曲线")]
    public AnimationCurve scaleCurve;

    [Tooltip("起始半径的X轴偏移范围")]
    public Vector2 startXOffsetRange = new Vector2(0, 50);

    [Tooltip("起始半径的Y轴偏移范围")]
    public Vector2 startYOffsetRange = new Vector2(0, 50);

    [Tooltip("圆周运动旋转的角度范围（范围内随机）")]
    public Vector2 rotateAngleRange = new Vector2(-720, 720);

    public Vector2 alphaRange = new Vector2(1, 0);
    public Vector2 scaleRange = new Vector2(1, 0);

    /// <summary>
    /// Curves are shared by reference with the template, durations and alpha/scale ranges are
    /// copied, and each offset or angle range collapses to one random value r drawn within it,
    /// stored as (r, r).
    /// </summary>
    public CurveFlyConfig GetMyRandomClonedOne()
    {
        CurveFlyConfig temp = new CurveFlyConfig();
       
        temp.moveCurve = moveCurve;
        temp.radiusCurve = radiusCurve;
        temp.rotateCurve = rotateCurve;
        temp.alphaCurve = alphaCurve;
        temp.scaleCurve = scaleCurve;

        temp.positionTime = positionTime;
        temp.radiusTime = radiusTime;
        temp.rotateTime = rotateTime;
        temp.alphaTime = alphaTime;
        temp.scaleTime = scaleTime;

        temp.delayTimeToHide = delayTimeToHide;
        // For the default X range (0, 50), a draw of 20 leaves startXOffsetRange = (20, 20) in the
        // copy, so each flight built from a fresh copy gets its own offset.
        var rand = UnityEngine.Random.Range(startXOffsetRange.x, startXOffsetRange.y);
        temp.startXOffsetRange = new Vector2(rand, rand);
        rand =  UnityEngine.Random.Range(startYOffsetRange.x, startYOffsetRange.y);
        temp.startYOffsetRange = new Vector2(rand, rand);
        rand = UnityEngine.Random.Range(rotateAngleRange.x, rotateAngleRange.y);
        temp.rotateAngleRange =new Vector2(rand, rand);

        temp.alphaRange = alphaRange;
        temp.scaleRange = scaleRange;

        return temp;
    }
}
//一个项目中所有道具的飞行配置
public class CurveManager : MonoBehaviour
{
    public static CurveManager instance;
    [Tooltip("金币飞行")]
    public CurveFlyConfig coinFly;
    void Awake()
    {
        // Whichever CurveManager wakes last becomes the static instance.
        instance = this;
    }

    public static CurveFlyConfig GetAClonedCurve(CurveFlyConfig template) 
    {
        return template.GetMyRandomClonedOne();
    }
}
