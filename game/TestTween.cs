/*
 * Empty MonoBehaviour that imports DOTween's namespace but declares no members.
 */
using UnityEngine;
using DG.Tweening;
public class TestTween : MonoBehaviour {
}
