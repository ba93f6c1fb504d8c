/*
 * Forwards every Unity OnGUI call to the Reporter found on this GameObject in Awake.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour {
    private Reporter reporter;

    void Awake() {
        reporter = gameObject.GetComponent<Reporter>();
    }

    void OnGUI() {
        reporter.OnGUIDraw();
    }
}
