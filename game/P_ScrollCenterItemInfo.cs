/*
 * Gives a scroll item its index, parsed from the object's name, and the content x offset that
 * centres that item.
 */
using UnityEngine;
public class P_ScrollCenterItemInfo : MonoBehaviour
{
    public int Index
    {
        get
        {
            return int.Parse(gameObject.name);
        }
    }
    public float CenterX
    {
        get
        {
            return -GetComponent<RectTransform>().localPosition.x;
        }
    }
}
