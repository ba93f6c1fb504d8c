/*
 * Turns a ScrollRect into a paged carousel that snaps to one item at a time. At start it records
 * the content x position that centres each child carrying P_ScrollCenterItemInfo, stored at that
 * child's Index, then resets to page 0. Dragging disables the SpringPosition on the content.
 * Releasing picks the nearest page and re-enables the spring to slide there. The page dots and the
 * localized title and body text follow the current index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class P_ScrollCenterOnItem : ScrollRect 
{
    float[] CenterPosition;
    float Modify;
    SpringPosition ContentSpring;
    int CurIndex;

    PageIconsAndText Icons;
    Sprite pageIconG;
    Sprite pageIconW;

    protected override void Awake()
    {
        base.Awake();
        Init();
    }

    public void Init()
    {
        movementType = MovementType.Clamped;
        // The current page's distance is divided by this value, so staying on that page scores
        // about 33 times worse than its real distance.
        Modify = 0.03f;
        // Zero deceleration stops inertia on release, so the spring is the only motion left after
        // a drag.
        decelerationRate = 0f;
        ContentSpring = content.GetComponent<SpringPosition>();
        Icons = GetComponent<PageIconsAndText>();
        pageIconG = Icons.PageIconOff;
        pageIconW = Icons.PageIconOn;
        GetCenterInfo();
        ScrollReset();
    }

    public void ScrollReset()
    {
        content.localPosition = new Vector3(CenterPosition[0], content.localPosition.y);
        CurIndex = 0;
        Icons.PageIcon[0].sprite = pageIconW;
        for (int i = 1; i < Icons.PageIcon.Length; ++i)
        {
            Icons.PageIcon[i].sprite = pageIconG;
        }
        Icons.Title.text = DictLocalizationMgr.GetText(Icons.TextTpye + "A1");
        Icons.Contenet.text = DictLocalizationMgr.GetText(Icons.TextTpye + "B1");
    }

    public void GetCenterInfo()
    {
        P_ScrollCenterItemInfo[] CIs = this.GetComponentsInChildren<P_ScrollCenterItemInfo>();
        CenterPosition = new float[CIs.Length];
        for (int i = 0; i < CIs.Length; ++i)
        {
            // The array is sized by item count and filled by parsed name, so names must run from 0
            // to count-1 with no gaps or repeats.
            CenterPosition[CIs[i].Index] = CIs[i].CenterX;           
        }
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        ContentSpring.enabled = false;
        base.OnBeginDrag(eventData);
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        int ret = -1;
        float min = -1;

        for (int i = 0; i < CenterPosition.Length; ++i)
        {
            // A negative min marks the first item. Example: content at x=-95, centres at 0, -100
            // and -200, current page 0. Page 0 scores 95/0.03≈3167, page 1 scores 5 and page 2
            // scores 105, so page 1 wins.
            if (min < 0)
            {
                min = Mathf.Abs(CenterPosition[i] - content.localPosition.x);
                if (i == CurIndex)
                {
                    min /= Modify;
                }
                ret = 0;
            }
            else 
            {
                float now = Mathf.Abs(CenterPosition[i] - content.localPosition.x);
                if (i == CurIndex)
                {
                    now /= Modify;
                }
                if (min > now)
                {
                    min = now;
                    ret = i;
                }
            }
        }
        DoChange(ret);
    }

    public void DoChange(int index)
    {
        // This must run before CurIndex is overwritten, because it needs the old index to grey
        // that page's dot.
        ChangePagePointAndInfo(CurIndex, index);
        CurIndex = index;
        ContentSpring.target = new Vector3(CenterPosition[index], ContentSpring.target.y);
        ContentSpring.enabled = true;
    }

    public int GetCurrIndex()
    {
        return CurIndex;
    }

    public int GetItemCount()
    {
        return Icons.PageIcon.Length;
    }

    void ChangePagePointAndInfo(int curP, int newP)
    {
        if (curP != newP)
        {
            Icons.PageIcon[curP].sprite = pageIconG;
            Icons.PageIcon[newP].sprite = pageIconW;
            // Text keys use a 1-based page number: TextTpye plus "A" or "B" plus index+1.
            Icons.Title.text = DictLocalizationMgr.GetText(Icons.TextTpye + "A" + (newP + 1).ToString());
            Icons.Contenet.text = DictLocalizationMgr.GetText(Icons.TextTpye + "B" + (newP + 1).ToString());
        }
    }
}
