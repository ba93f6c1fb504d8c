/*
 * Project-wide UI asset holding sprites and a grid item template, exposed read-only. Instance
 * loads the asset named "UISettings" from a Resources folder on first use and caches it. It throws
 * if no such asset exists. The create-menu entry makes an asset with that file name.
 */
using UnityEngine;

namespace SelbeRix.UI
{
    [CreateAssetMenu(menuName = "PritaNex/UISettings", fileName = "UISettings")]
    public class UISettings : ScriptableObject
    {
        [SerializeField]
        private Sprite m_BarBackground;
        public Sprite barBackground { get { return m_BarBackground; } }

        [SerializeField]
        private Sprite m_BarStandard;
        public Sprite barStandard { get { return m_BarStandard; } }

        [SerializeField]
        private Sprite m_ItemIconStandard;
        public Sprite itemIconStandard { get { return m_ItemIconStandard; } }

        [SerializeField]
        private RectTransform m_GridItemViewStandard;
        public RectTransform gridItemViewStandard { get { return m_GridItemViewStandard; } }

        [SerializeField]
        private Sprite m_Mask;
        public Sprite mask { get { return m_Mask; } }

        const string SettingsAssetName = "UISettings";

        static UISettings instance;
        public static UISettings Instance
        {
            get
            {
                if (instance == null)
                {
                    // Resources.Load looks the name up as a path, so the asset must sit at the top
                    // of a Resources folder.
                    instance = Resources.Load(SettingsAssetName) as UISettings;

                    if (instance == null)
                    {
                        throw new System.Exception("UISettings asset no create.");
                    }
                }
                return instance;
            }
        }
    }
}
