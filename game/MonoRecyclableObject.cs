using UnityEngine;

/// <summary>
/// A pooled component. Exposed means in use and shown; recyclable means free to be handed out
/// again by its MonoRecyclablePool. The setters return the object so calls can be chained.
/// </summary>
public class MonoRecyclableObject : MonoBehaviour
{
    private bool _exposed = false;
    private bool _recyclable = false;

    public bool IsExposed
    {
        get { return _exposed; }
    }

    public bool IsRecyclable
    {
        get { return _recyclable; }
    }

    public MonoRecyclableObject SetExposed()
    {
        _exposed = true;
        return this;
    }

    public MonoRecyclableObject SetUnexposed()
    {
        _exposed = false;
        return this;
    }

    public MonoRecyclableObject SetRecyclable()
    {
        _recyclable = true;
        return this;
    }

    public MonoRecyclableObject SetUnrecyclable()
    {
        _recyclable = false;
        return this;
    }

    /// <summary>
    /// Runs once, when the object joins its pool.
    /// </summary>
    public virtual void IRecycledInit(object arg = null)
    {
    }

    /// <summary>
    /// Runs each time the pool hands the object out again.
    /// </summary>
    public virtual void IRecycledReset(object arg = null)
    {
    }

    public virtual void Dispose()
    {
    }
}
