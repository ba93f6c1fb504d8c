/*
 * Drives a button's optional sub-panels: a count, a cost, a discount badge and a countdown text.
 * Callers toggle each panel directly or set its number. A count or cost of zero or less hides its
 * own panel, and setting a positive number later does not show it again; only the matching Show
 * call with true does that.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonWithCountAndCostItem : MonoBehaviour
{
    public Transform countLayer;
    public Text textCount;

    public Transform costLayer;
    public Text textCost;

    public Transform discountLayer;
    public Text textTimeCountDown;

    public Text textDiscount;


    // Use this for initialization
    void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
        
    public void ShowCountLayer(bool isShow)
    {
        // Each layer reference is optional; when it is missing, the call does nothing.
        if (countLayer != null)
        {
            countLayer.gameObject.SetActive(isShow);
        }
    }

    public void ShowCostLayer(bool isShow)
    {
        if (costLayer != null)
        {
            costLayer.gameObject.SetActive(isShow);
        }
    }

    public void ShowDiscountLayer(bool isShow)
    {
        if (discountLayer != null)
        {
            discountLayer.gameObject.SetActive(isShow);
        }
    }

    public void SetItemCount(int count)
    {
        if (textCount != null)
        {
            textCount.text = count.ToString();
        }

        // Zero or a negative count hides the count layer, but the text is still updated first.
        if (count <= 0)
        {
            //  数量为0 则认为不显示数量 转为显示花费
            ShowCountLayer(false);
        }
    }

    public void SetCostCount(int count)
    {
        if (textCost != null)
        {
            textCost.text = count.ToString();
        }

        if (count <= 0)
        {
            ShowCostLayer(false);
        }
    }

    public void SetDiscount(int discountPercentage)
    {
        // The argument is the share still paid, and the badge shows the part taken off; if
        // PercentageFull is 100, passing 80 displays "-20%".
        string discountContent = "-" + (GameConst.PercentageFull - discountPercentage).ToString() + "%";
        textDiscount.text = discountContent;

    }

    public void CountDownClick(System.TimeSpan timeSpan)
    {
        // The colons are escaped as custom TimeSpan formats require; days are dropped, so 1 day
        // and 2 hours displays as 02:00:00.
        textTimeCountDown.text = timeSpan.ToString("hh\\:mm\\:ss");
    }


}
