/*
 * Serializable data for UI effect animations. EffectClipList wraps a list of EffectClip entries
 * that starts empty. Each EffectClip names a target RectTransform and the type, duration,
 * distance, scale, easing and fade value that EffectHelper.Play reads.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SelbeRix.UI
{
    [System.Serializable]
    public class EffectClipList
    {
        [SerializeField]
        private List<EffectClip> m_EffectClips;
        public List<EffectClip> effectClips {
            get { return m_EffectClips; }
            set { m_EffectClips = value; }
        }

        public EffectClipList()
        {
            effectClips = new List<EffectClip>();
        }
    }

    [System.Serializable]
    public class EffectClip
    {
        public string tag;
        public RectTransform target;
        public EffectType type;
        public float duration = 0.3f;
        /// <summary>
        /// Play uses its absolute value, and zero means moving by the root canvas width or height.
        /// </summary>
        public float moveDistance;
        public Vector2 zoomScale = new Vector2(0.1f, 0.1f);
        public EffectEase ease = EffectEase.Linear;
        /// <summary>
        /// Used only when the ease resolves to the custom case.
        /// </summary>
        public AnimationCurve customCurve = AnimationCurve.EaseInOut(0,0,1,1);
        public float fadeValue;
    }
}
