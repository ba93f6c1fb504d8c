// The host's part (Unity's player): registers the scenes "Launch" and "MainNew" (the objects those
// scenes hold, in Scenes/*.scene, the prefab data format), loads "Launch", runs frames on the
// simulated clock, and carries out the player's commands. `show` is the stand-in renderer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameHost
{
    const float FrameTime = 1f / 30f;
    readonly TextWriter _out;
    readonly List<GameObject> _added = new List<GameObject>();
    bool _paused;

    public GameHost(TextWriter output) { _out = output; }

    public void Start()
    {
        // The game's script assembly is loaded up front, as Unity does, so the scenes find its types.
        AppDomain.CurrentDomain.Load(typeof(GameApp).Assembly.GetName());
        foreach (string scene in new[] { "Launch", "MainNew" })
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Scenes", scene);
            EngineLoop.RegisterScene(scene, () =>
            {
                GameObject go = UnityEngine.Object.Instantiate(PrefabLoader.Load(file));
                go.name = scene;
            });
        }
        SceneManager.LoadScene("Launch");
        EngineLoop.Step(FrameTime);
    }

    /// <summary>Runs one command line; false on quit.</summary>
    public bool Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
            return true;
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "wait":
                // In the background no frames run; the time away passes on the wall clock, as the game measures it.
                if (_paused)
                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(float.Parse(words[1], CultureInfo.InvariantCulture)));
                else
                    EngineLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture), FrameTime);
                break;
            case "show":
                Show();
                break;
            case "click":
                Click(rest);
                break;
            case "swipe":
                Swipe(words.Skip(1).ToArray());
                break;
            case "key":
                if (words.Length > 1 && words[1] == "escape")
                    Input.SimulateKeyDown(KeyCode.Escape);
                EngineLoop.Step(FrameTime);
                break;
            case "pause":
                _paused = true;
                EngineLoop.SetPaused(true);
                break;
            case "resume":
                if (!_paused)
                {
                    _out.WriteLine("? not paused");
                    break;
                }
                _paused = false;
                EngineLoop.SetPaused(false);
                EngineLoop.Step(FrameTime);
                break;
            case "add":
                Add(rest);
                break;
            case "type":
                InputField field = words.Length > 1 && Find(words[1]) != null ? Find(words[1]).GetComponent<InputField>() : null;
                if (field != null)
                    field.text = rest.Substring(words[1].Length).Trim();
                else
                    _out.WriteLine("? no input field named " + (words.Length > 1 ? words[1] : ""));
                EngineLoop.Step(FrameTime);
                break;
            case "quit":
                return false;
            default:
                _out.WriteLine("? unknown command: " + words[0]);
                break;
        }
        return true;
    }

    /// <summary>The active object of that name: in the top dialog first, then the screen, then anywhere.</summary>
    public GameObject Find(string name)
    {
        foreach (Transform root in Roots())
        {
            Transform found = FindActive(root, name);
            if (found != null)
                return found.gameObject;
        }
        return null;
    }

    void Click(string name)
    {
        GameObject go = Find(name);
        if (go != null && UIInput.CoveredBy(go) != null)
            _out.WriteLine("? covered: " + name);
        else if (go != null)
            UIInput.Click(go);
        else
            GUIInput.RequestClick(name);
        EngineLoop.Step(FrameTime);
        if (ReferenceEquals(go, null) && !GUIInput.LastFrameLabels.Contains(name))
            _out.WriteLine("? nothing to click named " + name);
    }

    /// <summary>Press on the first cell, drag over the rest, release. A cell is "x,y" (a letter's
    /// coordinate as `show` prints it) or an object's name.</summary>
    void Swipe(string[] cells)
    {
        GameObject[] targets = cells.Select(FindCell).ToArray();
        if (targets.Length == 0 || targets.Any(t => t == null))
        {
            _out.WriteLine("? no such cell in: " + string.Join(" ", cells));
            return;
        }
        UIInput.Press(targets[0], Vector2.zero);
        EngineLoop.Step(FrameTime);
        for (int i = 1; i < targets.Length; i++)
        {
            UIInput.Drag(targets[i], Vector2.zero);
            EngineLoop.Step(FrameTime);
        }
        UIInput.Release(targets[targets.Length - 1], Vector2.zero);
        EngineLoop.Step(FrameTime);
    }

    GameObject FindCell(string cell)
    {
        string[] xy = cell.Split(',');
        if (xy.Length == 2 && int.TryParse(xy[0], out int x) && int.TryParse(xy[1], out int y))
        {
            CharButton button = UnityEngine.Object.FindObjectsOfType<CharButton>()
                .FirstOrDefault(b => b.gameObject.activeInHierarchy && b.real_coordinate.x == x && b.real_coordinate.y == y);
            return button != null ? button.triggerArea.gameObject : null;
        }
        return Find(cell);
    }

    /// <summary>"TYPE [TYPE ...] [FIELDS]": those components, in that order, on one new object; FIELDS (a JSON
    /// object in the prefab data format's "fields" form) set on each that has the field, before Awake.</summary>
    void Add(string args)
    {
        int brace = args.IndexOf('{');
        string fields = brace < 0 ? "{}" : args.Substring(brace);
        string[] names = (brace < 0 ? args : args.Substring(0, brace)).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        Type[] allTypes = typeof(GameApp).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()).ToArray();
        Type[] types = names.Select(n => allTypes.FirstOrDefault(t => (t.Name == n || t.FullName == n) && typeof(Component).IsAssignableFrom(t))).ToArray();
        if (names.Length == 0 || types.Contains(null))
        {
            _out.WriteLine("? no component type " + string.Join(" ", names.Where((n, i) => types[i] == null)));
            return;
        }
        // As in a scene: the inspector's values and references (blank placeholders when unset) are there before Awake.
        var go = new GameObject(types[0].Name);
        go.SetActive(false);
        foreach (Component comp in types.Select(go.AddComponent).ToArray())
            PrefabLoader.SetFields(comp, fields);
        go.SetActive(true);
        _added.Add(go);
        EngineLoop.Step(FrameTime);
    }

    /// <summary>The open dialogs (top first) and the screen, or the scene's roots before the game's
    /// views exist; then the other roots (debug components, messages).</summary>
    IEnumerable<Transform> Roots()
    {
        var views = new List<Transform>();
        GameViewMgr mgr = UnityEngine.Object.FindObjectOfType<GameViewMgr>();
        if (mgr != null)
        {
            if (mgr.m_dialogParent != null)
                for (int i = mgr.m_dialogParent.childCount - 1; i >= 0; i--)
                    views.Add(mgr.m_dialogParent.GetChild(i));
            if (mgr.CurrentScreen != null)
                views.Add(mgr.CurrentScreen.transform);
        }
        var roots = EngineLoop.SceneObjects.Where(g => g.transform.parent == null).Select(g => g.transform);
        return views.Concat(roots.Where(r => !views.Any(v => v.IsChildOf(r))));
    }

    static Transform FindActive(Transform t, string name)
    {
        if (!t.gameObject.activeInHierarchy)
            return null;
        if (t.name == name)
            return t;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform found = FindActive(t.GetChild(i), name);
            if (found != null)
                return found;
        }
        return null;
    }

    void Show()
    {
        GameViewMgr mgr = UnityEngine.Object.FindObjectOfType<GameViewMgr>();
        if (mgr != null)
        {
            for (int i = 0; i < mgr.m_dialogParent.childCount; i++)
                Print(mgr.m_dialogParent.GetChild(i), "dialog ");
            if (mgr.CurrentScreen != null)
                Print(mgr.CurrentScreen.transform, "screen ");
            // The message bar is on screen while it is raised above its rest position.
            if (ParticlesMngr.instance != null && ParticlesMngr.instance.messageText != null && ParticlesMngr.instance.messageBody.anchoredPosition.y > 0f)
                Print(ParticlesMngr.instance.messageBody != null ? ParticlesMngr.instance.messageBody : ParticlesMngr.instance.messageText.transform, "message ");
        }
        foreach (GameObject go in EngineLoop.SceneObjects.Where(g => g.transform.parent == null && (mgr == null || g.name != mgr.transform.root.name)))
            if (mgr == null || _added.Contains(go) || go.GetComponents<MonoBehaviour>().Any(HasOnGUI))
                Print(go.transform, "");
        if (GUIInput.LastFrameLabels.Count > 0)
            _out.WriteLine("gui: " + string.Join(" | ", GUIInput.LastFrameLabels.Select(l => "[" + l + "]")));
    }

    static bool HasOnGUI(MonoBehaviour b)
    {
        return b != null && b.GetType().GetMethod("OnGUI", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null;
    }

    void Print(Transform t, string prefix, int depth = 0)
    {
        if (!t.gameObject.activeInHierarchy)
            return;
        CharButton cell = t.GetComponent<CharButton>();
        if (cell != null)
        {
            // A letter on the board: one line, its cell and its letter.
            _out.WriteLine(new string(' ', depth * 2) + "(" + cell.real_coordinate.x + "," + cell.real_coordinate.y + ") " + cell.character
                + (cell.state == CharButton.State.Hinted ? " hinted" : "") + (cell.WithReward ? " reward" : ""));
            return;
        }
        string line = new string(' ', depth * 2) + prefix + t.name + Describe(t.gameObject);
        _out.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
            Print(t.GetChild(i), "", depth + 1);
    }

    static string Describe(GameObject go)
    {
        var parts = new List<string>();
        Text text = go.GetComponent<Text>();
        if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
            parts.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
        Image image = go.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null && !string.IsNullOrEmpty(image.sprite.name))
            parts.Add("sprite=" + image.sprite.name);
        if (image != null && image.color.a < 1f)
            parts.Add("alpha=" + image.color.a.ToString("0.##", CultureInfo.InvariantCulture));
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null)
            parts.Add(toggle.isOn ? "[on]" : "[off]");
        Button button = go.GetComponent<Button>();
        if (button != null && !button.interactable)
            parts.Add("(disabled)");
        CanvasGroup group = go.GetComponent<CanvasGroup>();
        if (group != null && group.alpha < 1f)
            parts.Add("alpha=" + group.alpha.ToString("0.##", CultureInfo.InvariantCulture));
        return parts.Count == 0 ? "" : " " + string.Join(" ", parts);
    }
}
