/*
 * Builds a vertical list of word rows. Each AddItem clones the subItem prefab under parentTrans
 * and keeps that row's ThemeGridItemInfo in gridViewItem, and SetSize then stretches the container
 * to fit. Start fills six sample rows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ThemeGridView : MonoBehaviour
{
    public GameObject subItem;
    public List<string> allWordsListInTheme;

    public Transform parentTrans;
    /// <summary>
    /// 单行高度
    /// </summary>
    private float subItemHeight = 30;

    public List<ThemeGridItemInfo> gridViewItem;

    public ThemeGridView()
    {
        gridViewItem = new List<ThemeGridItemInfo>();
    }

    public void AddItem(string word)
    {
        var go = Instantiate(subItem);
        go.name = word;
        // SetParent keeps world placement by default, so scale and local position are reset
        // afterwards.
        go.transform.SetParent(parentTrans);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        var subWord = go.GetComponent<ThemeSubItem>();
        subWord.Init(word, "1", true, false);
        // The list holds the same object the row edits, so toggle changes made in the row show up
        // here.
        gridViewItem.Add(subWord.gridItemInfo);
    }

    void Start()
    {
        AddItem("TEST");
        AddItem("TEST1");
        AddItem("TEST12");
        AddItem("TEST123");
        AddItem("TEST123");
        AddItem("TEST123");
        SetSize();
    }

    /// <summary>
    /// 设置高度
    /// </summary>
    void SetSize()
    {
        var parent = parentTrans.GetComponent<RectTransform>();
        Vector2 origin = parent.sizeDelta;

        // Height is rows × 30 plus the layout's spacing between rows: 6 rows with spacing 5 give
        // 180 + 25 = 205. The width keeps its value.
        float height = parentTrans.childCount * subItemHeight + (parentTrans.childCount - 1) * parentTrans.GetComponent<VerticalLayoutGroup>().spacing;
        parent.sizeDelta = new Vector2(origin.x, height);
    }
}
