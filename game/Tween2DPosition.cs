using UnityEngine;

/// <summary>
/// Moves its object's local x and y from "from" to "to" over duration seconds, evenly, on the
/// engine's clock; z is left alone.
/// </summary>
public class Tween2DPosition : MonoBehaviour
{
    public Vector2 from;
    public Vector2 to;
    public float duration = 1f;

    private float _elapsed = 0f;
    private bool _playing = false;

    /// <summary>
    /// Stops the move and puts the object back at "from".
    /// </summary>
    public void ResetToBeginning()
    {
        _elapsed = 0f;
        _playing = false;
        SetPosition(from);
    }

    public void PlayForward()
    {
        _playing = true;
    }

    void Update()
    {
        if (!_playing)
        {
            return;
        }
        _elapsed += Time.deltaTime;
        float factor = duration > 0f ? Mathf.Clamp01(_elapsed / duration) : 1f;
        SetPosition(Vector2.Lerp(from, to, factor));
        if (factor >= 1f)
        {
            _playing = false;
        }
    }

    private void SetPosition(Vector2 position)
    {
        transform.localPosition = new Vector3(position.x, position.y, transform.localPosition.z);
    }
}
