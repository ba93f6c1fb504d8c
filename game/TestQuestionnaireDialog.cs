/*
 * Shows a Test Questionnaire Dialog button; pressing it does nothing.
 */
using UnityEngine;

public class TestQuestionnaireDialog : MonoBehaviour {

	public bool if_show;

	void OnGUI(){
		if (if_show) {
			if (GUILayout.Button ("Test Questionnaire Dialog")) {
			}
		}
	}
}
