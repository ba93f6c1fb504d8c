/*
 * Debug panel for trying coroutine start and stop calls. It shows buttons when ifShow is set. Each
 * coroutine waits one second and then logs, so the log shows which stop calls took effect.
 * running2 holds the enumerator needed to stop one specific run. Other is created in Awake, and
 * its coroutine runs on this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestIEnumerator : MonoBehaviour {
	public bool ifShow;
	int count;
	TestOtherIEnumerator Other;
	IEnumerator running2;
	IEnumerator LogCountLater(){
		// The post-increment captures the old count, so the first press logs 0 and the next logs
		// 1.
		int other = count ++;
		yield return new WaitForSeconds(1);
		Debug.Log("this is IEnumerator : " +other);

	}


	IEnumerator LogValueLater(int a){
	
		yield return new WaitForSeconds(1);
		Debug.Log("this is int IEnumerator : " +a);
	}


	void Awake(){
		Other = new TestOtherIEnumerator();
	}
	void OnGUI(){
		if (ifShow) {
			if (GUILayout.Button("StartCoroutine")) {
				StartCoroutine (LogCountLater());
			}

			if (GUILayout.Button("StopCoroutine")) {
				StopCoroutine (LogCountLater ());
			}

			if (GUILayout.Button("StopAllCoroutines")) {
				StopAllCoroutines ();
			}


			if (GUILayout.Button("StartCoroutine2")) {
				StartCoroutine (running2 = LogValueLater (2));
			}

			if (GUILayout.Button("StopCoroutine2Error")) {
				StopCoroutine (LogValueLater (1));
			}

			if (GUILayout.Button("StopCoroutine2Right")) {
				// StopCoroutine(IEnumerator) matches the exact instance that was started, which is
				// the one saved in running2.
				StopCoroutine (running2);
			}

			if (GUILayout.Button("StartCoroutine and StopAllCoroutines")) {
				StartCoroutine (LogCountLater());
				// StartCoroutine runs up to the first yield, so count increments but no log
				// appears.
				StopAllCoroutines ();
			}

			if (GUILayout.Button("StartOtherCoroutine")) {
				StartCoroutine (Other.LogCountLater());
			}

			if (GUILayout.Button("StartOtherCoroutine and StopAllCoroutines")) {
				// A coroutine belongs to the MonoBehaviour that started it, so this one stops too.
				StartCoroutine (Other.LogCountLater());
				StopAllCoroutines ();
			}


		}
	}
}

public class TestOtherIEnumerator {
	int count;
	public IEnumerator LogCountLater(){
		int other = count ++;
		yield return new WaitForSeconds(1);
		Debug.Log("this is Other's IEnumerator : " +other);
	}
}
