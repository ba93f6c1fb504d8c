using System;
using System.Collections.Generic;
using UnityEngine;

namespace SelbeRix.UI
{
    /// <summary>
    /// The UI root: one full-size layer per LayerName, made in the enum's order so later layers draw
    /// on top. It shows the loading bar on the popup layer and hands the back key to the topmost
    /// active view.
    /// </summary>
    public class ViewManager : MonoBehaviour
    {
        static ViewManager s_instance;
        UILoadingBar _loadingBar;

        static ViewManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = FindObjectOfType<ViewManager>();
                }
                return s_instance;
            }
        }

        protected virtual void Awake()
        {
            s_instance = this;
            foreach (LayerName layer in Enum.GetValues(typeof(LayerName)))
            {
                GetLayer(layer);
            }
        }

        /// <summary>
        /// The layer's object is a child named after the layer, made full size if missing.
        /// </summary>
        public RectTransform GetLayer(LayerName layer)
        {
            Transform found = transform.Find(layer.ToString());
            if (found != null)
            {
                return found as RectTransform;
            }
            RectTransform rt = new GameObject(layer.ToString()).AddComponent<RectTransform>();
            rt.SetParent(transform, false);
            rt.localScale = Vector3.one;
            rt.ToFull();
            return rt;
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                UIView top = GetTopView();
                if (top != null)
                {
                    top.AndroidBack();
                }
            }
        }

        UIView GetTopView()
        {
            Array layers = Enum.GetValues(typeof(LayerName));
            for (int i = layers.Length - 1; i >= 0; i--)
            {
                RectTransform layer = GetLayer((LayerName)layers.GetValue(i));
                for (int c = layer.childCount - 1; c >= 0; c--)
                {
                    Transform child = layer.GetChild(c);
                    UIView view = child.GetComponent<UIView>();
                    if (view != null && child.gameObject.activeInHierarchy)
                    {
                        return view;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Shows a fresh UILoadingBar over the popup layer with these arguments (see UILoadingBar),
        /// replacing one already shown, or hides it. Returns the bar shown, null when hidden.
        /// </summary>
        public static UILoadingBar SetLoadingBar(bool show, float cancelTime, bool allowAdrbackCancelDirectly)
        {
            ViewManager mgr = Instance;
            if (mgr._loadingBar != null)
            {
                mgr._loadingBar.gameObject.SetActive(false);
                Destroy(mgr._loadingBar.gameObject);
                mgr._loadingBar = null;
            }
            if (show)
            {
                GameObject go = new GameObject("UILoadingBar");
                go.AddComponent<RectTransform>().SetParent(mgr.GetLayer(LayerName.Popup), false);
                go.AddComponent<UIButton>();
                mgr._loadingBar = go.AddComponent<UILoadingBar>();

                Dictionary<string, object> args = new Dictionary<string, object>();
                args["cancelTime"] = cancelTime;
                args["allowAdrbackCancelDirectly"] = allowAdrbackCancelDirectly;
                mgr._loadingBar.OnLoad(args);
            }
            return mgr._loadingBar;
        }
    }
}
