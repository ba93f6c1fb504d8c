// Stand-in for the in-game log viewer (Unity Logs Viewer's Reporter) that ReporterGUI draws: the
// logs already go to the console, so it draws only its name.
using UnityEngine;

public class Reporter : MonoBehaviour
{
    public void OnGUIDraw()
    {
        GUILayout.Label("Reporter: logs go to the console");
    }
}
