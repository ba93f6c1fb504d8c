/*
 * Opens the support view on click, passing null as its argument.
 */
using SelbeRix.WebView;
using UnityEngine;

public class PritaNexSupportButton : MonoBehaviour
{
    public void OnButtonClick()
    {
        SupportService.ShowSupport(null);
    }
}
