using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Changes scene behind a cover: the cover fades in over fadeOut seconds, the scene loads, and the
/// cover fades away over fadeIn seconds. It lives across scene loads; instance finds the one in
/// the scene or makes one.
/// </summary>
public class FadeTransition : MonoBehaviour
{
    private static FadeTransition s_instance;

    /// <summary>
    /// Full-screen cover over every scene; clear and letting taps through when no change runs.
    /// </summary>
    public CanvasGroup cover;

    public static FadeTransition instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType<FadeTransition>();
                if (s_instance == null)
                {
                    s_instance = new GameObject("FadeTransition").AddComponent<FadeTransition>();
                }
            }
            return s_instance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        if (cover == null)
        {
            cover = gameObject.AddComponent<CanvasGroup>();
            cover.alpha = 0f;
            cover.blocksRaycasts = false;
        }
    }

    public void transitionScene(string scene, float fadeOut, float fadeIn)
    {
        StartCoroutine(Transition(scene, fadeOut, fadeIn));
    }

    private IEnumerator Transition(string scene, float fadeOut, float fadeIn)
    {
        cover.blocksRaycasts = true;
        yield return FadeEffect.fadeCanvasGroup(cover, true, fadeOut);
        SceneManager.LoadScene(scene);
        yield return FadeEffect.fadeCanvasGroup(cover, false, fadeIn);
        cover.blocksRaycasts = false;
    }
}
