using System;
using System.Collections.Generic;

/// <summary>
/// Keeps every object ever added and hands back the free ones, so objects are reused instead of
/// made again.
/// </summary>
public class MonoRecyclablePool<T> where T : MonoRecyclableObject
{
    private List<T> _objects = new List<T>();

    /// <summary>
    /// Adds the object and runs its IRecycledInit.
    /// </summary>
    public void AddWithIRecycledInit(T obj)
    {
        _objects.Add(obj);
        obj.IRecycledInit();
    }

    /// <summary>
    /// The first recyclable object, reset through IRecycledReset for its new use; null when every
    /// object is in use.
    /// </summary>
    public T GetRecyclableObject()
    {
        foreach (T obj in _objects)
        {
            if (obj.IsRecyclable)
            {
                obj.IRecycledReset();
                return obj;
            }
        }
        return null;
    }

    /// <summary>
    /// The first exposed object that matches; null when none does.
    /// </summary>
    public T GetExposedObject(Func<T, bool> match)
    {
        foreach (T obj in _objects)
        {
            if (obj.IsExposed && match(obj))
            {
                return obj;
            }
        }
        return null;
    }
}
