// Stand-in for Unity's UI (UnityEngine.UI / EventSystems / Events): UIInput, the host's pointer (what the EventSystem and input module do for a tap or a swipe).
using System;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Sends pointer events as a touch does: Press = mouse button 0 down and OnPointerDown; Drag = OnPointerExit on the
    /// object left, OnPointerEnter on the one entered, OnBeginDrag/OnDrag to the pressed object's drag handler;
    /// Release = mouse button up, OnPointerUp to the pressed object, OnPointerClick when released over it, OnEndDrag,
    /// OnPointerExit. Each event goes to the handlers on the first object up the parent chain that has one (enabled
    /// ones), as ExecuteEvents.ExecuteHierarchy does. An object with no handler of its own stands for the topmost
    /// active child that has one (a tap on a letter hits its trigger area). An object that is inactive, or under a
    /// CanvasGroup that doesn't block raycasts, or covered (see CoveredBy), is not hit.
    /// </summary>
    public static class UIInput
    {
        static PointerEventData s_Data;
        static GameObject s_Over;

        /// <summary>A tap: Press then Release on the object. False (and nothing sent) when it can't be hit.</summary>
        public static bool Click(GameObject go)
        {
            if (!Hittable(go)) return false;
            Press(go, Vector2.zero);
            Release(go, Vector2.zero);
            return true;
        }

        public static void Press(GameObject go, Vector2 pos)
        {
            if (s_Data != null) Release(s_Over, pos);
            Input.SimulateMouseButton(0, true);
            go = Hit(go);
            s_Over = go;
            s_Data = new PointerEventData(EventSystem.current)
            {
                position = pos, pressPosition = pos, pointerEnter = go, eligibleForClick = true, clickCount = 1,
                pointerCurrentRaycast = new RaycastResult { gameObject = go, screenPosition = pos },
            };
            s_Data.pointerPressRaycast = s_Data.pointerCurrentRaycast;
            if (go == null) return;
            s_Data.pointerPress = Execute<IPointerDownHandler>(go, h => h.OnPointerDown(s_Data)) ?? Handler<IPointerClickHandler>(go);
            s_Data.pointerDrag = Handler<IDragHandler>(go);
        }

        public static void Drag(GameObject over, Vector2 pos)
        {
            if (s_Data == null) return;
            over = Hit(over);
            var e = s_Data;
            e.delta = pos - e.position;
            e.position = pos;
            e.pointerCurrentRaycast = new RaycastResult { gameObject = over, screenPosition = pos };
            if (over != s_Over)
            {
                if (s_Over != null) Execute<IPointerExitHandler>(s_Over, h => h.OnPointerExit(e));
                s_Over = e.pointerEnter = over;
                if (over != null) Execute<IPointerEnterHandler>(over, h => h.OnPointerEnter(e));
            }
            if (e.pointerDrag == null) return;
            if (!e.dragging)
            {
                e.dragging = true;
                Execute<IBeginDragHandler>(e.pointerDrag, h => h.OnBeginDrag(e));
                if (e.pointerPress != null && e.pointerPress != e.pointerDrag)
                {
                    Execute<IPointerUpHandler>(e.pointerPress, h => h.OnPointerUp(e));
                    e.eligibleForClick = false;
                    e.pointerPress = null;
                }
            }
            Execute<IDragHandler>(e.pointerDrag, h => h.OnDrag(e));
        }

        public static void Release(GameObject go, Vector2 pos)
        {
            Input.SimulateMouseButton(0, false);
            var e = s_Data;
            s_Data = null;
            if (e == null) return;
            go = Hit(go);
            e.delta = pos - e.position;
            e.position = pos;
            e.pointerCurrentRaycast = new RaycastResult { gameObject = go, screenPosition = pos };
            if (e.pointerPress != null)
            {
                Execute<IPointerUpHandler>(e.pointerPress, h => h.OnPointerUp(e));
                if (e.eligibleForClick && go != null && Handler<IPointerClickHandler>(go) == e.pointerPress)
                    Execute<IPointerClickHandler>(e.pointerPress, h => h.OnPointerClick(e));
            }
            if (e.dragging && e.pointerDrag != null) Execute<IEndDragHandler>(e.pointerDrag, h => h.OnEndDrag(e));
            if (s_Over != null) Execute<IPointerExitHandler>(s_Over, h => h.OnPointerExit(e));
            s_Over = null;
        }

        /// <summary>The object of the active, raycast-target Graphic stretched over the whole screen (anchors 0,0 to
        /// 1,1, no offsets) that is drawn after go: in a later sibling of go or of one of its ancestors. Else null.</summary>
        public static GameObject CoveredBy(GameObject go)
        {
            for (var t = go.transform; t.parent != null; t = t.parent)
                for (int i = t.GetSiblingIndex() + 1; i < t.parent.childCount; i++)
                {
                    Graphic cover = t.parent.GetChild(i).GetComponentsInChildren<Graphic>().FirstOrDefault(Covers);
                    if (cover != null) return cover.gameObject;
                }
            return null;
        }

        static bool Covers(Graphic g)
        {
            RectTransform r = g.rectTransform;
            return g.isActiveAndEnabled && g.raycastTarget && InGroupThatBlocks(g.gameObject) && r.anchorMin == Vector2.zero
                && r.anchorMax == Vector2.one && r.offsetMin == Vector2.zero && r.offsetMax == Vector2.zero;
        }

        static bool Hittable(GameObject go)
        {
            return go != null && go.activeInHierarchy && InGroupThatBlocks(go) && CoveredBy(go) == null;
        }

        static bool InGroupThatBlocks(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent)
                foreach (var g in t.GetComponents<CanvasGroup>())
                {
                    if (!g.enabled) continue;
                    if (!g.blocksRaycasts) return false;
                    if (g.ignoreParentGroups) return true;
                }
            return true;
        }

        static GameObject Hit(GameObject go)
        {
            if (!Hittable(go)) return null;
            if (go.GetComponents<IEventSystemHandler>().Any(Enabled)) return go;
            for (int i = go.transform.childCount - 1; i >= 0; i--)
            {
                GameObject child = go.transform.GetChild(i).gameObject;
                if (Hittable(child) && Hit(child) is GameObject hit && hit.GetComponents<IEventSystemHandler>().Any(Enabled)) return hit;
            }
            return go;
        }

        // The first object from go up with an enabled handler of T.
        static GameObject Handler<T>(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent)
                if (t.GetComponents<T>().Any(Enabled)) return t.gameObject;
            return null;
        }

        static bool Enabled<T>(T h) { return !(h is Behaviour b) || b.isActiveAndEnabled; }

        static GameObject Execute<T>(GameObject go, Action<T> send)
        {
            GameObject target = go == null ? null : Handler<T>(go);
            if (target == null) return null;
            foreach (var h in target.GetComponents<T>())
            {
                if (!Enabled(h)) continue;
                try { send(h); }
                catch (Exception ex) { Debug.LogException(ex); }
            }
            return target;
        }
    }
}
