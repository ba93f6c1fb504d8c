/*
 * Spins the object about its z axis at Speed degrees per second.
 */
using UnityEngine;

public class SelfRotation1 : MonoBehaviour {
    public int Speed;

    private void Update()
    {
        gameObject.transform.Rotate(Vector3.forward, Speed * Time.deltaTime);
    }
}
