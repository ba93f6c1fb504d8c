using System.Runtime.CompilerServices;
using UnityEngine;

public class TestRecursion : MonoBehaviour {
	public bool if_show;
	int i;
	float start_time;
	public int re_time = 10;
	int count;
	int next;
	void OnGUI(){
		if (if_show) {
			if (GUILayout.Button ("Test Max Recursion Count")) {
				start_time = Time.realtimeSinceStartup;
				TestRe ();
			}
		}
	}

	void TestRe(){
		count++;
		if (count > next) {
			next += 40000;
		}
		// Stops after re_time seconds or when the stack is nearly full, and logs the depth reached.
		if( Time.realtimeSinceStartup - start_time> re_time || !RuntimeHelpers.TryEnsureSufficientExecutionStack()){
			Debug.Log (count);
			return;
		}
		TestRe ();
	}

}
