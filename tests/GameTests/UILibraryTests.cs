using SelbeRix.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Job 20, the SelbeRix.UI library: the loading bar's cancel rule and an EffectHelper transition.</summary>
[Collection("engine")]
public class UILibraryTests
{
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

        EngineLoop.Run(1f);
        UIInput.Click(bar.gameObject);
        Input.SimulateKeyDown(KeyCode.Escape);
        EngineLoop.Step();
        Assert.False(bar.IsCancelled());
        Assert.Equal(0, canceled);

        EngineLoop.Run(1.5f);
        UIInput.Click(bar.gameObject);
        EngineLoop.Step();
        Assert.True(bar.IsCancelled());
        Assert.Equal(1, canceled);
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
        Assert.Equal(1080f, view.localPosition.x);

        EngineLoop.Run(0.5f);
        Assert.Equal(0f, view.localPosition.x);
        Assert.Equal(1, done);
    }
}
