using System.Collections.Generic;
using UnityEngine;

namespace SelbeRix.UI
{
    [System.Serializable]
    public class ViewTemplateList
    {
        [SerializeField]
        private List<ViewTemplate> m_ViewTemplates;
        public List<ViewTemplate> viewTemplates
        {
            get { return m_ViewTemplates; }
            set { m_ViewTemplates = value; }
        }

        public ViewTemplateList()
        {
            viewTemplates = new List<ViewTemplate>();
        }
    }

    [System.Serializable]
    public class ViewTemplate
    {
        public string name;
        public RectTransform value;
        public ViewType type;
        public bool preload;
        public bool cache;
        public int sortingOrder;
#if UNITY_EDITOR
        public bool inspMoreOpened;
#endif
    }
}
