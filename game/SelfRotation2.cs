/*
 * Turns the object by angle degrees about z in discrete steps, one step each time more than
 * Interval seconds have passed.
 */
using UnityEngine;

public class SelfRotation2 : MonoBehaviour {
    private float mTime;
    public float angle;
    public float Interval;
    private void Update()
    {
        if (Time.time - mTime > Interval)
        {
            mTime = Time.time;
            gameObject.transform.Rotate(Vector3.forward, angle);
        }
    }
}
