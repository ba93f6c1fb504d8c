/*
 * Opens the app rating flow when the button is clicked.
 */
using SelbeRix.App;
using UnityEngine;

public class PritaNexRateButton : MonoBehaviour
{
    public void OnButtonClick()
    {
        RateReview.RateApp();
    }
}
