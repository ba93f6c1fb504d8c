/*
 * Shows Start and Stop Loading buttons; pressing them runs no code.
 */
using UnityEngine;

public class TestLoading : MonoBehaviour {
	public bool ifShow;
	void OnGUI(){
		if (ifShow) {
			if (GUILayout.Button("Start Loading")) {
			}

			if (GUILayout.Button("Stop Loading")) {
			}
		}
	}
}
