using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One answer of the questionnaire: a tap passes the option to OnClick, and the dialog marks it
/// selected or not. id is the answer's 1-based slot.
/// </summary>
public class QuestionareOption : MonoBehaviour, IPointerClickHandler
{
    public int id;
    public GameObject selectedMark;

    public Action<QuestionareOption> OnClick;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (OnClick != null)
        {
            OnClick(this);
        }
    }

    public void OnSelected()
    {
        selectedMark.SetActive(true);
    }

    public void OnDeSelected()
    {
        selectedMark.SetActive(false);
    }
}
