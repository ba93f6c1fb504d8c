/*
 * Measures the UI's size in world units. Start places four zero-size markers as children, anchored
 * to this object's corners, and their world positions are read later. The measured width divided
 * by the canvas rect width gives a static rate for converting between canvas units and world
 * units. Width and height are measured lazily on first read and cached, so Start must have run
 * before any read.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPositionHelper : MonoSingleton<UIPositionHelper> {
    public bool gui_test = false;    

    public Canvas ui_canvas;
    RectTransform left_down;///左下角
    RectTransform right_down;///右下角
    RectTransform left_up;///左上角
    RectTransform right_up;///右上角

    /// <summary>
    /// Zero means not yet computed; once set, it stays for the rest of the run. E.g. a canvas 1080
    /// units wide measuring 10.8 world units gives 0.01, so 200 UI units become 2 world units.
    /// </summary>
    static float _ui_to_world_rate = 0;
    public static float ui_to_world_rate {
        get {
            if (_ui_to_world_rate == 0) {                
                _ui_to_world_rate = MonoSingleton<UIPositionHelper>.Instance.ui_real_width / MonoSingleton<UIPositionHelper>.Instance.ui_canvas.GetComponent<RectTransform>().rect.width;
            }
            return _ui_to_world_rate;
        }
    }

    public static float World2UICanvas(float world) {
        return world / ui_to_world_rate;
    }

    public static float UICanvas2World(float ui) {
        return ui * ui_to_world_rate;
    }

    /// <summary>
    /// Zero until GetWidth measures it; a measured width of zero would be measured again on the
    /// next read.
    /// </summary>
    float _ui_real_width = 0;
    float ui_real_width {
        get {
            if (_ui_real_width == 0) {
                GetWidth();
            }
            return _ui_real_width;
        }
    }

    float _ui_real_height = 0;
    float ui_real_height {
        get {
            if (_ui_real_height == 0) {
                GetHeight();
            }
            return _ui_real_height;
        }
    }


    void GetWidth() {
        // The left_up marker is borrowed: it is moved onto right_down and then onto left_down, and
        // the difference in x is the width, e.g. 5.4 − (−5.4) = 10.8.
        left_up.anchorMin = new Vector2(0.5f, 0.5f);
        left_up.anchorMax = new Vector2(0.5f, 0.5f);

        left_up.position = right_down.position;
        var w1 = left_up.position.x;
        left_up.position = left_down.position;
        _ui_real_width = w1 - left_up.position.x;

        // Puts the borrowed marker back on its top-left corner.
        SetAnchor(left_up, true, false);
    }


    /// <summary>
    /// Same approach for height: right_up's y minus right_down's y.
    /// </summary>
    void GetHeight() {
        left_up.anchorMin = new Vector2(0.5f, 0.5f);
        left_up.anchorMax = new Vector2(0.5f, 0.5f);

        left_up.position = right_up.position;
        var h1 = left_up.position.y;
        left_up.position = right_down.position;
        _ui_real_height = h1 - left_up.position.y;

        SetAnchor(left_up, true, false);
    }

    void OnGUI() {
        // Debug buttons that log the measured values, shown only when gui_test is on.
        if (gui_test) {
            if (GUILayout.Button("show ui width")) {
                Debug.Log(ui_real_width);
            }
            if (GUILayout.Button("show ui height")) {
                Debug.Log(ui_real_height);
            }
            if (GUILayout.Button("show rate")) {
                Debug.Log(ui_to_world_rate);
            }

            if (GUILayout.Button("show rate test")) {
                Debug.Log(ui_canvas.GetComponent<CanvasScaler>().scaleFactor);
                Debug.Log(ui_canvas.GetComponent<CanvasScaler>().matchWidthOrHeight);
            }


        }
    }

    void Start() {
        AddEmpty(ref left_down, "left_down");
        AddEmpty(ref right_down, "right_down");
        AddEmpty(ref left_up, "left_up");
        AddEmpty(ref right_up, "right_up");

        SetAnchor(left_down, true, true);
        SetAnchor(right_down, false, true);
        SetAnchor(left_up, true, false);
        SetAnchor(right_up, false, false);
    }

    /// <summary>
    /// A new GameObject has a plain Transform, so GetComponent returns null and a RectTransform is
    /// added in its place.
    /// </summary>
    void AddEmpty(ref RectTransform record, string name) {
        var go = new GameObject(name);
        go.transform.SetParent(this.transform);
        record = go.GetComponent<RectTransform>();
        if (record == null) {
            record = go.AddComponent<RectTransform>();
        }
    }

    /// <summary>
    /// Unit scale, zero size, both anchors on one corner and zero offset pin the marker exactly on
    /// that corner; e.g. left false and down true give anchor (1,0), the bottom-right.
    /// </summary>
    void SetAnchor(RectTransform tran, bool left, bool down) {
        tran.localScale = Vector3.one;
        tran.sizeDelta = Vector2.zero;
        tran.anchorMin = new Vector2(left ? 0 : 1, down ? 0 : 1);
        tran.anchorMax = new Vector2(left ? 0 : 1, down ? 0 : 1);
        tran.anchoredPosition = Vector2.zero;
    }
}
