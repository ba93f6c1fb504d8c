/*
 * A single scene-wide holder of inspector-tuned settings for character buttons, hints and the win
 * screen: delays, durations, scales, easing curves, colors and audio test values. Other code reads
 * it through GameTween's singleton base.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GameTween : MonoSingleton<GameTween>
{
    //为了使用方便，这里声明为public
    public float character_button_init_delay = 0.5f;
    /// <summary>
    /// These defaults apply only to new components; values saved on the scene object override them.
    /// </summary>
    public float character_button_init_dur = 0.3f;

    public Ease character_button_init_easetype;
    public AnimationCurve character_button_init_curve;
    public float character_button_init_time_interval;
    /// <summary>
    /// A whole number of frames, unlike the time interval in seconds above it.
    /// </summary>
    public int character_button_init_frame_interval;
    public float character_button_fall_time = 0.6f;
    public float character_button_tohint_scale = 1.1f;
    public float character_button_tohint_dur = 0.4f;
    public AnimationCurve character_button_tohint_anim;
    public AnimationCurve win_main_star;
    /// <summary>
    /// Fully transparent white.
    /// </summary>
    public Color CoverInitColor = new Color(1, 1, 1, 0);
    public float hint_to_answer_delay = 0.6f;
    public float hint_to_answer_interval = 0.06f;
    public Color CharacterButtonUnpressedColor;
    public Color CharacterButtonPressedColor;
    public Color CharacterButtonHintColor;
    public AnimationCurve CharacterButtonStartTween;
    public AnimationCurve CBToHpPosCur;
    public AnimationCurve CBToHpScaCur;
    public AnimationCurve CBFallCur;

    public AnimationCurve CBOnCancelCur;
    public float CBOnCancelTime = 0.06f;

    public int test_char_init_audio;
    public int test_char_init_audio_interval;

    public string normal_button_audio;

    public AnimationCurve custom_ease_out_back;

    
}
