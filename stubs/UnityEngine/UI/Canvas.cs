// Stand-in for Unity's UI (UnityEngine.UI / EventSystems / Events): Canvas, CanvasGroup, CanvasScaler and their enums.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public float planeDistance = 100f;
        public bool overrideSorting;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        /// <summary>
        /// Empty here; Unity rebuilds the pending layout and canvas geometry, none of which this
        /// stub keeps.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : UnityEngine.EventSystems.UIBehaviour
    {
        public float matchWidthOrHeight;
        public float scaleFactor = 1f;
    }
}
