/*
 * A splash screen that fades the logo from transparent to white over one second along an inspector
 * curve. After 1.5 s in total, it moves to the "MainNew" scene with a fade transition.
 */
using SelbeRix.Analytics;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class GameLaunch : MonoBehaviour {
    private const float DurationTime = 1.0f;

    public Image m_gameLogo;

    public AnimationCurve m_colorCurve;

    // Use this for initialization
    void Start () {
        StartCoroutine(_progressLaunch());
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    private IEnumerator _progressLaunch() {
        m_gameLogo.color = new Color(1,1,1,0);

        m_gameLogo.DOColor(Color.white, DurationTime).SetEase(m_colorCurve);
        
        // The tween ends after 1 s, so this extra half second holds the fully visible logo before
        // the transition.
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(DurationTime);

        FadeTransition.instance.transitionScene("MainNew", 0.5f, 0.5f);
    }
}
