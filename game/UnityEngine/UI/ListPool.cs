/*
 * Static pool of List<T> objects, one per type T. The pool is built with a callback that clears a
 * list, and Get and Release forward to it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    internal static class ListPool<T>
    {
        public static List<T> Get()
        {
            return s_ListPool.Get();
        }

        public static void Release(List<T> toRelease)
        {
            s_ListPool.Release(toRelease);
        }
        
        static readonly global::ObjectPool<List<T>> s_ListPool = new global::ObjectPool<List<T>>(null, l => l.Clear());
    }
}
