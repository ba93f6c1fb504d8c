/*
 * Spins this object about Y at 100 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
	private Vector3 angle;


	void Start() {
		this.angle = this.transform.eulerAngles;
	}

	void Update() {
		this.angle.y += Time.deltaTime * 100f;
		this.transform.eulerAngles = this.angle;
	}
}
