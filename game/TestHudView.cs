/*
 * OnGUI checks ifShow and draws nothing in either case.
 */
using UnityEngine;

public class TestHudView : MonoBehaviour {
    public bool ifShow;

    private void OnGUI() {
        if (ifShow) { }

    }
}
