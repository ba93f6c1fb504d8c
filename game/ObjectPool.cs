using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// A stack of released objects: Get pops one, or makes a new one when the stack is empty, and
/// Release pushes it back. The optional actions run on every Get and Release.
/// </summary>
public class ObjectPool<T> where T : new()
{
    private readonly Stack<T> _stack = new Stack<T>();
    private readonly UnityAction<T> _actionOnGet;
    private readonly UnityAction<T> _actionOnRelease;

    public ObjectPool(UnityAction<T> actionOnGet, UnityAction<T> actionOnRelease)
    {
        _actionOnGet = actionOnGet;
        _actionOnRelease = actionOnRelease;
    }

    public T Get()
    {
        T element = _stack.Count == 0 ? new T() : _stack.Pop();
        if (_actionOnGet != null)
        {
            _actionOnGet(element);
        }
        return element;
    }

    public void Release(T element)
    {
        if (_actionOnRelease != null)
        {
            _actionOnRelease(element);
        }
        _stack.Push(element);
    }
}
