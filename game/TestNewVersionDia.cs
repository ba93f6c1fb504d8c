/*
 * Shows a Show NewVersionDia button; pressing it runs no code.
 */
using UnityEngine;

public class TestNewVersionDia : MonoBehaviour {
	public bool ifShow;

	void OnGUI(){
		if (ifShow) {


			if (GUILayout.Button("Show NewVersionDia")) {
			}

		}
	}
}
