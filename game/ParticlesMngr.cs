/*
 * Plays pooled particle effects, coin-flight animations and a sliding message bar on a UI canvas,
 * and is reached through a static instance set in Start. Start loads the preload prefabs from
 * Resources, keys them by ParticleType name and builds one pool per type. Pooled objects are
 * holders whose first child is the actual effect: AddParticleChild creates that child on first use
 * and reuses it afterwards. The play methods take a holder, place it and schedule its release, and
 * OnReleaseParticel parks it back under particleLayer with its child reset. Messages are drained
 * from a priority queue by one coroutine, or shown at once by replaying a prebuilt tween sequence.
 */
using DG.Tweening;
using SelbeRix.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ParticlesMngr : MonoBehaviour
{
    /// <summary>
    /// Start point for coin flights when PlayFlyCoinAnim receives no start transform.
    /// </summary>
    public Transform screenCenter;
    /// <summary>
    /// Shown during a coin flight that has no end transform, and hidden again when that flight's
    /// callback runs.
    /// </summary>
    public GameObject defaultCoinBtn;
    public List<GameObject> allParticles;
    /// <summary>
    /// Holds only the types that have a preloaded prefab; other types are loaded from
    /// DYNAMIC_PARTICLE_PATH when first needed.
    /// </summary>
    public Dictionary<ParticleType, GameObject> indexedParticles;
    /// <summary>
    /// Has an entry for every ParticleType value, so indexing by any type in the play methods finds
    /// a pool.
    /// </summary>
    public Dictionary<ParticleType, ObjectPool<GameObject>> particlePools;

    public static ParticlesMngr instance;
    public const string PRELOD_PARTICLE_PATH = "Prefabs/PreLoadParticles/";
    public const string DYNAMIC_PARTICLE_PATH = "Prefabs/DynamicLoadParticles/";

    public Canvas canvas;
    public Transform particleLayer;
    /// <summary>
    /// Added to screen-space depth when PlayFollowFlyParticle matches canvas depth; the default -10
    /// places the flight path 10 units nearer the camera than the given points.
    /// </summary>
    public float layer3DDeltaDis = -10;

    public RectTransform messageBody;
    public Text messageText;
    public List<SimpleMessage> msgQueue;
    /// <summary>
    /// Anchored Y the bar slides up to when shown; 0 is its hidden position.
    /// </summary>
    public float messageOffsetY = 80;

    [Tooltip("提示条的时间配置（4个分量以此表示：提示条出来的用时、提示条静止不动的用时、提示条消失的用时、提示条在新消息弹出时快速消失的用时）")]
    public Vector4 msgTimeConfig = new Vector4(0.5f, 1, 1, 0.1f);

    /// <summary>
    /// Urgent-message animation; SetAutoKill(false) keeps it alive so ShowUrgentMsg can replay it
    /// with Restart.
    /// </summary>
    public Sequence sequence;
    /// <summary>
    /// True while CheckAndShowMsg runs; AddMsg starts a new coroutine only when this is false.
    /// </summary>
    private bool isCastingMsg;
    private Coroutine castingMsgCoroutine;

    private void Start()
    {
        // Other objects reach this component through instance, which stays null until this Start
        // has run.
        instance = this;
        LoadPreLoadEffects();
        IndexParticles();

        msgQueue = new List<SimpleMessage>();
        // With the default msgTimeConfig the sequence drops in 0.1 s, rises in 0.5 s, holds 1 s
        // and falls in 1 s, 2.6 s in all.
        sequence = DOTween.Sequence();
        sequence.SetAutoKill(false);//非循环动画的时候为false
        sequence.Append(messageBody.DOAnchorPosY(0, msgTimeConfig.w))
                .Append(messageBody.DOAnchorPosY(messageOffsetY, msgTimeConfig.x))
                .AppendInterval(msgTimeConfig.y)
                .Append(messageBody.DOAnchorPosY(0, msgTimeConfig.z));
    }

    private void OnGetObject(GameObject target)
    {
        target.SetActive(true);
    }

    private void OnReleaseObject(GameObject target)
    {
        target.SetActive(false);
        target.transform.SetParent(particleLayer);
    }

    private void LoadPreLoadEffects()
    {
        GameObject[] particles = Resources.LoadAll<GameObject>(PRELOD_PARTICLE_PATH);
        allParticles = particles.ToList();
    }

    private void IndexParticles()
    {
        particlePools = new Dictionary<ParticleType, ObjectPool<GameObject>>();
        indexedParticles = new Dictionary<ParticleType, GameObject>();
        // The casts below treat ParticleType values as 0 to count-1; a member with any other value
        // is neither indexed nor pooled.
        int count = Enum.GetNames(typeof(ParticleType)).Length;

        for (int i = 0; i < allParticles.Count; i++)
        {
            for (int j = 0; j < count; j++)
            {
                if (allParticles[i].name == ((ParticleType)j).ToString())
                {
                    // A match requires the prefab name to equal the enum name exactly, and a
                    // second prefab with the same name makes Add throw on the duplicate key.
                    indexedParticles.Add((ParticleType)j, allParticles[i]);
                }
            }
        }

        for (int i = 0; i < count; i++)
        {
            particlePools.Add((ParticleType)i, new ObjectPool<GameObject>(OnGetParticel, OnReleaseParticel));
        }
    }

    public GameObject PlayParticleAt(Vector3 worldPosition, ParticleType type, float delayHideTime)
    {
        // OnGetParticel has just deactivated the holder, so it stays hidden until it is parented
        // and positioned below.
        GameObject particle = particlePools[type].Get();
        AddParticleChild(particle, type);

        particle.transform.SetParent(particleLayer, false);
        //如果GameObject的名字和type对应的名字不符，很可能是由于“OnReleaseParticel”函数中对物体的修改。
        particle.name = type.ToString();
        particle.transform.position = worldPosition;
        particle.SetActive(true);

        // A delay of zero also throws, and it does so after the holder has already been taken and
        // shown.
        if (delayHideTime > 0)
        {
            // The holder goes back to its own type's pool once the delay has passed.
            GameUtils.WaitForSecondsDo(delayHideTime, () => particlePools[type].Release(particle));
        }
        else
        {
            throw new Exception("错误！第三个参数不能传负值，否则物体不会被重复利用而多消耗内存，如必须使用，请在适当时机对本函数返回的GanmeObject进行销毁操作！");
        }

        return particle;
    }

    /// <summary>
    /// With addInPool the holder is parented under the given parent and no release is scheduled;
    /// otherwise a new, unpooled instance is loaded from path plus the type name and keeps the
    /// prefab's active state.
    /// </summary>
    public GameObject PlayParticleAt(Vector3 worldPosition, ParticleType type, Transform parent, bool addInPool, string path = DYNAMIC_PARTICLE_PATH)
    {
        GameObject particle = null;
        if (addInPool)
        {
            particle = particlePools[type].Get();
            AddParticleChild(particle, type);
            particle.transform.SetParent(parent, false);
            particle.SetActive(true);
        }
        else
        {
            GameObject dynamicParticle = Resources.Load<GameObject>(path + type.ToString());
            if (dynamicParticle != null)
            {
                particle = Instantiate(dynamicParticle, parent, false);
            }
        }
        //如果GameObject的名字和type对应的名字不符，很可能是由于“OnReleaseParticel”函数中对物体的修改。
        particle.name = type.ToString();
        particle.transform.position = worldPosition;

        return particle;
    }

    /// <summary>
    /// Returns the effect inside a holder: a holder with no children gets a new instance, from the
    /// preloaded prefab if one is indexed or else from DYNAMIC_PARTICLE_PATH, and a filled holder
    /// returns its existing first child.
    /// </summary>
    private GameObject AddParticleChild(GameObject parent, ParticleType type)
    {
        GameObject particle;
        if (parent.transform.childCount <= 0)
        {
            if (indexedParticles.ContainsKey(type))
            {
                particle = Instantiate(indexedParticles[type], parent.transform, false);
            }
            else
            {
                GameObject dynamicParticle = Resources.Load<GameObject>(DYNAMIC_PARTICLE_PATH + type.ToString());
                particle = Instantiate(dynamicParticle, parent.transform, false);
            }
        }
        else
        {
            particle = parent.transform.GetChild(0).gameObject;
        }
        return particle;
    }

    /// <summary>
    /// Holders come out hidden so that callers activate them only after placing them.
    /// </summary>
    private void OnGetParticel(GameObject target)
    {
        target.SetActive(false);
    }

    private void OnReleaseParticel(GameObject target)
    {
        target.transform.SetParent(particleLayer);
        target.SetActive(false);   //有些地方发生了隐患 通过Get,Releas是SetRenderQueue(0) 导致设置了特效的sortingOrder为0，排序乱了。暂不知道是Ease修改了sortingayer还是什么原因引起的
        // Every Get path shown calls AddParticleChild before release, so child 0 exists when this
        // runs.
        target.transform.GetChild(0).localPosition = Vector3.zero;  //失活粒子的时候,因为曲线追踪的关系，localpos已经变了,所以要清零。oops
    }

    /// <summary>
    /// Flies one pooled effect from start to end: the holder moves and rotates while the child
    /// eases toward the holder's centre, giving a curved path, and then callBack(target) runs when
    /// the move completes.
    /// </summary>
    public void PlayFollowFlyParticle(Vector3 startWorldPos, ParticleType type, Vector3 worldPos, Action<UnityEngine.Object> callBack, UnityEngine.Object target, CurveFlyConfig config = null, bool matchCanvasZ = false)
    {
        Vector3 realStartPos;
        Vector3 realEndPos;
        if (matchCanvasZ)
        {
            // Both points go through screen space, are shifted in depth by layer3DDeltaDis, and
            // are turned back into world points.
            Vector3 screenStartPos = canvas.worldCamera.WorldToScreenPoint(startWorldPos);
            screenStartPos.z += layer3DDeltaDis;
            Vector3 screenEndPos = canvas.worldCamera.WorldToScreenPoint(worldPos);
            screenEndPos.z += layer3DDeltaDis;
            realStartPos = canvas.worldCamera.ScreenToWorldPoint(screenStartPos);
            realEndPos = canvas.worldCamera.ScreenToWorldPoint(screenEndPos);
        }
        else
        {
            realStartPos = startWorldPos;
            realEndPos = worldPos;
        }

        GameObject go = particlePools[type].Get();
        GameObject particle = AddParticleChild(go, type);
        // The child stays hidden until the next frame while the holder is visible, matching the
        // delayed start below.
        particle.SetActive(false);
        go.SetActive(true);

        RectTransform rect = go.GetComponent<RectTransform>();
        if (rect == null)
        {
            // A holder that lacks a RectTransform gets one here, so it can be placed in the UI
            // layer.
            rect = go.AddComponent<RectTransform>();
        }

        // config is dereferenced here, so a non-null one is required; each axis picks a random
        // offset within its range.
        float x = UnityEngine.Random.Range(config.startXOffsetRange.x, config.startXOffsetRange.y);
        float y = UnityEngine.Random.Range(config.startYOffsetRange.x, config.startYOffsetRange.y);
        Vector3 randomStartPosOffset = new Vector3(x, y, 0);

        rect.SetParent(particleLayer, false);
        rect.position = realStartPos;
        // The offset is added in local units after world placement. For example, an x range of
        // (-50, -50) puts the holder 50 units left of the start point.
        rect.localPosition += randomStartPosOffset;

        //开始旋转粒子本身
        particle.transform.SetParent(rect, false);
        // The child stays on the real start point, so its local position is about the negative of
        // the random offset, and DOLocalMove below pulls it in to zero.
        particle.transform.position = realStartPos;
        particle.name = type.ToString();
        //由于动画编辑器中的动效不起作用，因此改为下一帧开始动效,具体呈现方式就是将粒子默认初始化到中心，然后在下一帧从该位置开始移动
        GameUtils.WaitForFramesDo(1, () =>
        {
            particle.transform.DOLocalMove(Vector3.zero, config.radiusTime).SetEase(config.radiusCurve);//开始旋转着朝中心收束
            rect.DORotate(new Vector3(0, 0, UnityEngine.Random.Range(config.rotateAngleRange.x, config.rotateAngleRange.y)), config.rotateTime, RotateMode.WorldAxisAdd);
            particle.gameObject.SetActive(true); //下一帧再激活防止动画中间逻辑不起作用
            rect.DOMove(realEndPos, config.positionTime).SetEase(config.moveCurve).OnComplete(() =>
            {
                if (callBack != null)
                {
                    callBack(target);
                }
                // The holder is hidden after delayTimeToHide, and released after a fixed 1 s; its
                // position is then reset to the start point.
                GameUtils.WaitForSecondsDo(config.delayTimeToHide, () =>
                {
                    go.gameObject.SetActive(false);
                });
                GameUtils.WaitForSecondsDo(1, () =>
                {
                    particlePools[type].Release(go);
                    rect.position = realStartPos;
                });
            });
        });
    }

    /// <summary>
    /// A null startPos flies from screenCenter. A null endPos flies to the coin icon, with
    /// defaultCoinBtn shown for the duration.
    /// </summary>
    public void PlayFlyCoinAnim(Transform startPos, Transform endPos, int coinNum, CurveFlyConfig config, Action callBack = null, int increment = 50, float intervalTime = 0.2f)
    {
        Vector3 from;
        if (startPos != null)
        {
            from = startPos.position;
        }
        else
        {
            from = screenCenter.position;
        }
        if (endPos != null)
        {
            Vector3 to = endPos.position;
            StartCoroutine(Fly(from, to, coinNum, config, callBack, increment, intervalTime));
        }
        else
        {
            defaultCoinBtn.SetActive(true);
            Vector3 to = CoinManager.Current.coinIcon.transform.position;
            StartCoroutine(Fly(from, to, coinNum, config, () =>
            {
                defaultCoinBtn.SetActive(false);
                if (callBack != null)
                {
                    callBack();
                }
            }, increment, intervalTime));
        }
    }

    /// <summary>
    /// Coroutine that spawns coinNum flights intervalTime apart. It lifts the coin display above
    /// the particle layer and disables its button, then restores both and runs callBack.
    /// </summary>
    private IEnumerator Fly(Vector3 startPos, Vector3 endPos, int coinNum, CurveFlyConfig config, Action callBack, int increment = 50, float intervalTime = 0.2f)
    {
        GameViewMgr.Instance.TopViewLoseFocus();
        yield return null;
        // worldPositionStays keeps the coin display where it is on screen while it moves under
        // particleLayer.
        CoinManager.Current.transform.SetParent(particleLayer, true);
        if (CoinManager.Current.button != null)
        {
            CoinManager.Current.button.interactable = false;
        }
        // Starting one above coinNum makes the first arrival report coinNum and the last arrival
        // report 1.
        int num = coinNum + 1;
        AudioUtils.PlaySound(Audios.jiaobiao_01.ToString());
        //对位移的距离转换成float再转换为int，然后由对应其进行协助位移
        for (int i = 0; i < coinNum; i++)
        {
            CurveFlyConfig randomConfig = config.GetMyRandomClonedOne();//将样板粒子化为随机系数的新粒子
            bool changeDirection = i % 2 == 0;              //为了模拟有些上下交错的粒子，在正反x方向上产生随机系数的位移
            // The x offset is fixed rather than random and alternates in sign. With increment 50
            // the offsets are -50, +100, -150 and so on.
            randomConfig.startXOffsetRange = new Vector2((i + 1) * increment, (i + 1) * increment) * (changeDirection ? -1 : 1);
            instance.PlayFollowFlyParticle(startPos, ParticleType.fx_jinbi_trail, endPos, (obj) =>
            {
                // Each arrival plays a hit effect that is released after 1 s.
                instance.PlayParticleAt(endPos, ParticleType.fx_jinbi_hit, 1);
                NotificationMgr.Instance.SendNotification("msg_update_coin_text", --num);
                AudioUtils.PlaySound(Audios.jinbi.ToString());
            }, null, randomConfig);
            yield return new WaitForSeconds(intervalTime);
        }
        // The final wait uses CurveManager's coinFly timing, not the config passed in.
        yield return new WaitForSeconds(CurveManager.instance.coinFly.positionTime);
        NotificationMgr.Instance.SendNotification("msg_goldcoin_count_changed");
        CoinManager.Current.transform.SetParent(CoinManager.Current.parent, true);
        if (CoinManager.Current.button != null)
        {
            CoinManager.Current.button.interactable = true;
        }
        GameViewMgr.Instance.TopViewGetFocus();
        if (callBack != null)
        {
            callBack();
        }
    }

    /// <summary>
    /// Null or empty text is ignored. Otherwise the text is shown at once by replaying the
    /// sequence, and any queue-draining coroutine is stopped.
    /// </summary>
    public void ShowUrgentMsg(string message, bool clearOldMsgs = true)
    {
        if (!String.IsNullOrEmpty(message))
        {
            //停止由AddMsg而起的协程
            messageBody.DOKill();
            //设置文本内容
            messageText.text = message;
            //因为是立即显示，因此从位置0开始进行
            sequence.Restart(true);
            //避免在循环插入定时消失的消息从而导致重复提示的协程
            if (castingMsgCoroutine != null)
                StopCoroutine(castingMsgCoroutine);
            // Clearing the flag lets the next AddMsg start a fresh coroutine. If clearOldMsgs is
            // false, the kept messages wait until then.
            isCastingMsg = false;
            if (clearOldMsgs)
            {
                //清楚可能存在于消息队列里的其他消息，因为紧急弹出的消息要求优先级最高
                msgQueue.Clear();
            }
        }
    }

    //添加到消息队列中的消息会以优先级高低自动弹出
    public void AddMsg(string message, int priority)
    {
        // The queue is created lazily, because AddMsg can be called before Start creates it.
        if (msgQueue == null)
        {
            msgQueue = new List<SimpleMessage>();
        }
        msgQueue.Add(new SimpleMessage(message, priority));

        // If a coroutine is already running, its loop will reach the new message, so only one
        // drainer runs at a time.
        if (!isCastingMsg)
        {
            castingMsgCoroutine = StartCoroutine(CheckAndShowMsg());
        }
    }
    public void AddMsg(SimpleMessage msg)
    {
        if (msgQueue == null)
        {
            msgQueue = new List<SimpleMessage>();
        }
        msgQueue.Add(msg);

        if (!isCastingMsg)
        {
            castingMsgCoroutine = StartCoroutine(CheckAndShowMsg());
        }
    }

    /// <summary>
    /// Each pass shows the first message, rising over x and waiting x+y, then falls over z and
    /// waits z. With the defaults each message takes 2.5 s.
    /// </summary>
    private IEnumerator CheckAndShowMsg()
    {
        isCastingMsg = true;
        //当前消息队列长度
        while (msgQueue.Count > 0)
        {
            string msg = msgQueue[0].message;
            //更新文本
            messageText.text = msg;
            //显示提示条
            messageBody.DOAnchorPosY(messageOffsetY, msgTimeConfig.x);
            //等待
            yield return new WaitForSeconds(msgTimeConfig.y + msgTimeConfig.x);
            //隐藏提示条
            messageBody.DOAnchorPosY(0, msgTimeConfig.z);
            //等待
            yield return new WaitForSeconds(msgTimeConfig.z);
            //移除第一条展示过的消息
            msgQueue.RemoveAt(0);
            //注意：此处的排序是将剩余的消息重新排列了，使得高优先级消息再次处于第一位，当添加新消息时第一位是当前正在显示的优先级最高的消息
            msgQueue.Sort();
        }
        // List.Sort is not stable, so messages of equal priority may not keep the order in which
        // they were added.
        isCastingMsg = false;
    }
}

[Serializable]
public class SimpleMessage : IComparable<SimpleMessage>
{
    //显示的消息
    public string message;

    //消息的优先级
    public int priority;

    public SimpleMessage(string msg, int priority)
    {
        message = msg;
        this.priority = priority;
    }

    /// <summary>
    /// Sorts higher priority first. For example, priorities 1, 5 and 3 sort to 5, 3, 1.
    /// </summary>
    public int CompareTo(SimpleMessage y)
    {
        return priority > y.priority ? -1 : priority < y.priority ? 1 : 0;
    }
}
