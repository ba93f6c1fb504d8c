// The SelbeRix.UI library's example (job 20), run on the engine and DOTween stand-ins: each job of the
// library in turn, printing what came of it.
using System;
using System.Linq;
using SelbeRix.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    static void Say(string line) { Console.WriteLine("[" + Time.time.ToString("0.00") + "s] " + line); }

    // A view made for its template, on the layer its ViewType names.
    static T MakeView<T>(ViewManager mgr, ViewTemplate tpl) where T : UIView
    {
        var go = new GameObject(tpl.name);
        go.transform.SetParent(mgr.GetLayer((LayerName)Enum.Parse(typeof(LayerName), tpl.type.ToString())), false);
        return go.AddComponent<T>();
    }

    public static void Main()
    {
        // ViewManager: the UI root on a 1080x1920 canvas, a layer per LayerName; views from a ViewTemplateList.
        var root = new GameObject("UIRoot", typeof(Canvas));
        ((RectTransform)root.transform).sizeDelta = new Vector2(1080, 1920);
        var mgr = root.AddComponent<ViewManager>();
        EngineLoop.Step();
        Say("ViewManager layers: " + string.Join(", ", root.transform.Cast<Transform>().Select(t => t.name + " " + ((RectTransform)t).rect.size)));
        var templates = new ViewTemplateList();
        foreach (var (name, type) in new[] { ("Popup", ViewType.Popup), ("CoinHud", ViewType.Hud), ("Toast", ViewType.Message) })
            templates.viewTemplates.Add(new ViewTemplate { name = name, type = type });

        // The loading bar: a tap before cancelTime does nothing; a tap after it, or the back key, cancels it.
        UILoadingBar bar = ViewManager.SetLoadingBar(true, 2f, false);
        bar.onCanceled.AddListener(() => Say("  onCanceled fired"));
        Say("SetLoadingBar(true, cancelTime 2) shows " + bar.name + " on layer " + bar.transform.parent.name);
        EngineLoop.Run(1f);
        UIInput.Click(bar.gameObject);
        Say("tap at 1 s: cancelled " + bar.IsCancelled());
        EngineLoop.Run(1.5f);
        UIInput.Click(bar.gameObject);
        EngineLoop.Step();
        Say("tap at 2.5 s: cancelled " + bar.IsCancelled() + ", bar gone " + (bar == null));
        bar = ViewManager.SetLoadingBar(true, 8f, true);
        bar.onCanceled.AddListener(() => Say("  onCanceled fired"));
        Input.SimulateKeyDown(KeyCode.Escape);
        EngineLoop.Step();
        Say("back key at once (allowAdrbackCancelDirectly): cancelled " + bar.IsCancelled());

        // The modal overlays behind a popup.
        UIView popup = MakeView<UIView>(mgr, templates.viewTemplates[0]);
        RectTransform screen = mgr.GetLayer(LayerName.Screen);
        foreach (Type type in new[] { typeof(SolidColorModalOverlay), typeof(BlurModalOverlay) })
        {
            var go = new GameObject(type.Name);
            go.transform.SetParent(popup.transform.parent, false);
            go.transform.SetAsFirstSibling();
            var overlay = (ModalOverlay)go.AddComponent(type);
            overlay.SetViewManager(mgr);
            EngineLoop.Step();
            overlay.Enter(o => Say("  " + type.Name + " entered"));
            EngineLoop.Run(0.5f);
            var images = go.GetComponentsInChildren<Image>();
            Say(type.Name + " (Popup layer: " + string.Join(", ", popup.transform.parent.Cast<Transform>().Select(t => t.name))
                + "): image alphas " + string.Join(", ", images.Select(i => i.color.a.ToString("0.00"))) + ", screen scale " + screen.localScale.x);
            var blur = go.GetComponentInChildren<BlurRTGraphic>();
            if (blur != null)
                Say("  BlurRTGraphic captured " + blur.mainTexture.width + "x" + blur.mainTexture.height + " through " + Camera.main.name
                    + " (camera back to the screen: " + (Camera.main.targetTexture == null) + ")");
            overlay.Exit(o => Say("  " + type.Name + " exited"));
            EngineLoop.Run(0.5f);
            Say(type.Name + " gone " + (overlay == null) + ", screen scale " + screen.localScale.x);
        }

        // HudView, as the game's CoinHud: top-right of the Hud layer.
        CoinHud hud = MakeView<CoinHud>(mgr, templates.viewTemplates[1]);
        hud.OnLoad(null);
        Say("HudView " + hud.viewName + " on " + hud.transform.parent.name + ": anchor " + hud.rectTransform.anchorMin + ", position " + hud.rectTransform.anchoredPosition);

        // MessageView: fades in, holds 3 s, fades out, then hands back its name.
        MessageView toast = MakeView<MessageView>(mgr, templates.viewTemplates[2]);
        toast.Show("Saved", closeCallback: n => Say("  MessageView closed: " + n));
        EngineLoop.Run(0.5f);
        Say("MessageView shown, alpha " + toast.canvasGroup.alpha);
        EngineLoop.Run(3.5f);

        // EffectHelper over the clips of an EffectClipList: the popup in and out.
        var clips = new EffectClipList();
        clips.effectClips.Add(new EffectClip { tag = "in", target = popup.rectTransform, type = EffectType.FromRight, ease = EffectEase.OutQuad });
        clips.effectClips.Add(new EffectClip { tag = "out", target = popup.rectTransform, type = EffectType.ToBottomFadeOut, ease = EffectEase.Custom });
        clips.effectClips.Add(new EffectClip { tag = "zoom", target = popup.rectTransform, type = EffectType.ZoomInFadeIn });
        foreach (EffectClip clip in clips.effectClips)
        {
            popup.rectTransform.localPosition = Vector3.zero;
            popup.canvasGroup.alpha = 1f;
            EffectHelper.Play(clip, () => Say("  " + clip.tag + " done"));
            string from = popup.rectTransform.localPosition + " scale " + popup.rectTransform.localScale.x + " alpha " + popup.canvasGroup.alpha;
            EngineLoop.Run(clip.duration + 0.1f);
            Say("EffectHelper " + clip.type + ": " + from + " -> " + popup.rectTransform.localPosition
                + " scale " + popup.rectTransform.localScale.x + " alpha " + popup.canvasGroup.alpha);
        }

        // UIRotationAnimation: one clockwise turn at 300 degrees a second.
        var spin = new GameObject("Spinner").AddComponent<UIRotationAnimation>();
        EngineLoop.Step();
        spin.StartRotate();
        EngineLoop.Run(0.6f);
        Say("UIRotationAnimation after 0.6 s: z " + spin.transform.localEulerAngles.z.ToString("0"));
        EngineLoop.Run(0.7f);
        Say("UIRotationAnimation after the turn: z " + spin.transform.localEulerAngles.z.ToString("0"));

        // GameObjectExt.
        var panel = new GameObject("Panel").transform as RectTransform;
        panel.SetParent(screen, false);
        bool same = panel.gameObject.GetAddCanvasGroup() == panel.gameObject.GetAddComponent<CanvasGroup>();
        panel.ToFull();
        Vector2 full = panel.LocalSize();
        panel.SetBottomOffset(100);
        panel.SetLocalPosX(5);
        var img = panel.gameObject.AddComponent<Image>();
        img.SetColorAlpha(0.5f);
        Say("GameObjectExt: GetAddComponent reuses " + same + ", ToFull size " + full + ", after SetBottomOffset(100) " + panel.LocalSize()
            + ", x " + panel.localPosition.x + ", alpha " + img.color.a);

        // UISettings: the Resources asset "UISettings", its art blank placeholders.
        UISettings settings = UISettings.Instance;
        Say("UISettings: " + settings.name + ", bar " + settings.barBackground.name + "/" + settings.barStandard.name
            + ", icon " + settings.itemIconStandard.name + ", mask " + settings.mask.name + ", grid item " + settings.gridItemViewStandard.name);
    }
}
