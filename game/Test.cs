/*
 * A debug OnGUI panel with three buttons. One tweens the target's local X to 200 over six seconds
 * and also logs after three seconds. One deactivates the target's parent, and one logs a list's
 * element type.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Test : MonoBehaviour
{
    [SerializeField] private RectTransform m_Target = null;
    static DG.Tweening.TweenCallback gi;
    void OnGUI()
    {

        if (GUILayout.Button("---"))
        {
            m_Target.DOLocalMoveX(200, 6.0f).OnComplete(() => { Debug.Log("complete"); });
            StartCoroutine(LogLater());
        }

        if (GUILayout.Button("+++"))
        {
            var go = m_Target.parent.gameObject;
            go.SetActive(false);
        }

        if (GUILayout.Button("===="))
        {
            var a = new List<GameObject>();
            // For List<GameObject> the first generic argument is GameObject, which is then logged.
            var t = a.GetType().GetGenericArguments()[0];
            Debug.Log(t);
        }
    }

    IEnumerator LogLater()
    {
        yield return new WaitForSeconds(3);
        Debug.Log("after 3 senconds.");
    }
}
