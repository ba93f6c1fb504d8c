using UnityEngine;

[RequireComponent(typeof(Reporter))]
public class ReporterGUI : MonoBehaviour {
    private Reporter reporter;

    /// <summary>
    /// The Reporter on this same GameObject (RequireComponent adds it).
    /// </summary>
    void Awake() {
        reporter = gameObject.GetComponent<Reporter>();
    }

    void OnGUI() {
        reporter.OnGUIDraw();
    }
}
