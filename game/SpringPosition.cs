using UnityEngine;

/// <summary>
/// While enabled, eases its object's local position toward target, covering most of the way in
/// the first few tenths of a second; it snaps and disables itself once there.
/// </summary>
public class SpringPosition : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    void Update()
    {
        float step = 1f - (float)System.Math.Exp(-strength * Time.deltaTime);
        transform.localPosition = Vector3.Lerp(transform.localPosition, target, step);
        if ((transform.localPosition - target).sqrMagnitude < 0.01f)
        {
            transform.localPosition = target;
            enabled = false;
        }
    }
}
