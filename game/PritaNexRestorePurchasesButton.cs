/*
 * Asks the in-app purchase service to restore earlier purchases on click.
 */
using SelbeRix.IAP;
using UnityEngine;

public class PritaNexRestorePurchasesButton : MonoBehaviour
{
    public void OnButtonClick()
    {
        IAPService.Restore();
    }
}
