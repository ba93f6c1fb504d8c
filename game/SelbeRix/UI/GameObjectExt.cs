/*
 * Extension helpers used across the UI code. They fetch or add a component (CanvasGroup in
 * particular), set one coordinate of a local position or the alpha of an Image colour, and stretch
 * a RectTransform over its parent. They also move a pivot without moving the rect and measure
 * local size. Each works in place on the object passed in.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SelbeRix.UI
{
    public static class GameObjectExt
    {
        /// <summary>
        /// Adds a component only when none is found, so repeated calls reuse the same one instead
        /// of stacking copies.
        /// </summary>
        public static T GetAddComponent<T>(this GameObject g) where T : Component
        {
            T t = g.GetComponent<T>();
            if (t == null)
            {
                t = g.AddComponent<T>();
            }
            return t;
        }

        public static CanvasGroup GetAddCanvasGroup(this GameObject g)
        {
            return g.GetAddComponent<CanvasGroup>();
        }

        public static CanvasGroup GetAddCanvasGroup(this Transform t)
        {
            return t.gameObject.GetAddCanvasGroup();
        }

        public static void SetLocalPosX(this Transform t, float PosX)
        {
            Vector3 pos = t.localPosition;
            t.localPosition = new Vector3(PosX, pos.y, pos.z);
        }

        public static void SetLocalPosY(this Transform t, float PosY)
        {
            Vector3 pos = t.localPosition;
            t.localPosition = new Vector3(pos.x, PosY, pos.z);
        }

        public static void SetColorAlpha(this Image    img, float alpha)
        {
            Color color = img.color;
            img.color = new Color(color.r, color.g, color.b, alpha);
        }

        public static void SetColor(this Image    img, Color color)
        {
            img.color = color;
        }

        /// <summary>
        /// With anchors at the parent's corners and zero offsets, the rect fills its parent and
        /// follows its size.
        /// </summary>
        public static void ToFull(this RectTransform transform)
        {
            transform.anchorMin = new Vector2(0, 0);
            transform.anchorMax = new Vector2(1, 1);
            transform.offsetMin = Vector2.zero;
            transform.offsetMax = Vector2.zero;
        }

        /// <summary>
        /// Zeroes only the anchored position, which puts the pivot at the anchor reference point.
        /// </summary>
        public static void ToCenter(this RectTransform transform)
        {
            transform.anchoredPosition = Vector2.zero;
        }

        /// <summary>
        /// Moves the position by the pivot change times the rect size, in the rect's own space, so
        /// the rect stays in place. For example, going from pivot x 0.5 to 1 on an unscaled 200-wide
        /// rect adds 100 to x.
        /// </summary>
        public static void MovePivot(this RectTransform transform, Vector2 newPivot)
        {
            var size = transform.rect;

            var pivotOffset = newPivot - transform.pivot;
            transform.position = transform.TransformPoint(new Vector3(pivotOffset.x * size.width,
                pivotOffset.y * size.height));
            transform.pivot = newPivot;
        }

        /// <summary>
        /// Changes only the bottom edge offset and keeps the left one.
        /// </summary>
        public static void SetBottomOffset(this RectTransform transform, float distance)
        {
            transform.offsetMin = new Vector2(transform.offsetMin.x, distance);
        }

        /// <summary>
        /// Width comes from corners 0 and 2 along x, and height from corners 0 and 1 along y, in
        /// local space.
        /// </summary>
        public static Vector2 LocalSize(this RectTransform transform)
        {
            Vector3[] corners = new Vector3[4];
            transform.GetLocalCorners(corners);
            return new Vector2(Mathf.Abs(corners[0].x - corners[2].x), Mathf.Abs(corners[0].y - corners[1].y));
        }
    }
}
