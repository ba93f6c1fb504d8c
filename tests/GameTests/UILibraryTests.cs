/*
 * Drives the SelbeRix.UI classes through the test engine loop: the constructor resets it before
 * each test, NewUIRoot builds a 1080 x 1920 canvas with a ViewManager, and Run advances simulated
 * seconds while Step advances one frame before each test asserts what is left.
 */
using SelbeRix.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Job 20, the SelbeRix.UI library: the loading bar's cancel rule, an EffectHelper transition, the blur
/// overlay's render textures and MovePivot.</summary>
[Collection("engine")]
public class UILibraryTests
{
    /// <summary>
    /// xUnit makes a new instance per test, so this reset runs before every test.
    /// </summary>
    public UILibraryTests()
    {
        EngineLoop.Reset();
    }

    private static ViewManager NewUIRoot()
    {
        GameObject root = new GameObject("UIRoot", typeof(Canvas));
        ((RectTransform)root.transform).sizeDelta = new Vector2(1080, 1920);
        ViewManager mgr = root.AddComponent<ViewManager>();
        EngineLoop.Step();
        return mgr;
    }

    [Fact]
    public void LoadingBar_IgnoresTapsAndTheBackKeyBeforeCancelTime_ThenATapCancelsIt()
    {
        NewUIRoot();
        UILoadingBar bar = ViewManager.SetLoadingBar(true, 2f, false);
        int canceled = 0;
        bar.onCanceled.AddListener(() => canceled++);

        // One second into the 2-second setting, a click and an Escape press in the same frame must
        // both leave the bar running.
        EngineLoop.Run(1f);
        UIInput.Click(bar.gameObject);
        Input.SimulateKeyDown(KeyCode.Escape);
        EngineLoop.Step();
        Assert.False(bar.IsCancelled());
        Assert.Equal(0, canceled);

        // 1 + 1.5 = 2.5 s, past the 2 s, so this click cancels.
        EngineLoop.Run(1.5f);
        UIInput.Click(bar.gameObject);
        EngineLoop.Step();
        Assert.True(bar.IsCancelled());
        Assert.Equal(1, canceled);
        // UnityEngine.Object's == reports a destroyed object as null, so canceling also destroys
        // the bar.
        Assert.True(bar == null);
    }

    [Fact]
    public void EffectHelper_FromRight_StartsOneCanvasWidthOut_AndEndsInPlace()
    {
        ViewManager mgr = NewUIRoot();
        RectTransform view = new GameObject("Popup").AddComponent<RectTransform>();
        view.SetParent(mgr.GetLayer(LayerName.Popup), false);
        int done = 0;

        EffectHelper.Play(new EffectClip { target = view, type = EffectType.FromRight, duration = 0.3f }, () => done++);
        // The start position is applied at once, before any frame runs: the 1080 canvas width to
        // the right.
        Assert.Equal(1080f, view.localPosition.x);

        // 0.5 s covers the 0.3 s duration, after which the view is in place and the callback has
        // run exactly once.
        EngineLoop.Run(0.5f);
        Assert.Equal(0f, view.localPosition.x);
        Assert.Equal(1, done);
    }

    [Fact]
    public void BlurOverlay_KeepsOnlyTheShownTexture_AndReleasesItOnExit()
    {
        ViewManager mgr = NewUIRoot();
        GameObject go = new GameObject("BlurModalOverlay");
        go.transform.SetParent(mgr.GetLayer(LayerName.Popup), false);
        BlurModalOverlay overlay = go.AddComponent<BlurModalOverlay>();
        overlay.SetViewManager(mgr);
        EngineLoop.Step();
        // The baseline is taken after setup, so textures made there are not counted.
        int before = RenderTexture.createdCount;

        overlay.Enter();
        EngineLoop.Run(1f);
        // A second Enter while already shown must not add a texture.
        overlay.Enter();
        EngineLoop.Run(1f);
        Assert.Equal(before + 1, RenderTexture.createdCount);
        overlay.Exit();
        EngineLoop.Run(1f);
        Assert.Equal(before, RenderTexture.createdCount);
    }

    [Fact]
    public void MovePivot_KeepsTheRectInPlace_UnderAScaledParent()
    {
        RectTransform parent = new GameObject("Canvas").AddComponent<RectTransform>();
        parent.localScale = new Vector3(2f, 2f, 1f);
        RectTransform rect = new GameObject("Panel").AddComponent<RectTransform>();
        rect.SetParent(parent, false);
        rect.sizeDelta = new Vector2(200f, 100f);
        rect.localPosition = new Vector3(10f, 20f, 5f);

        rect.MovePivot(new Vector2(1f, 0f));
        // Moving the pivot from the default (0.5, 0.5) to (1, 0) shifts by (0.5, -0.5) x size
        // (200, 100) = (100, -50), so (10, 20) becomes (110, -30); z stays 5 and the parent's 2x
        // scale does not enter.
        Assert.Equal(new Vector3(110f, -30f, 5f), rect.localPosition);
    }
}
