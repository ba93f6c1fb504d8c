/*
 * A UIView subtype that adds no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SelbeRix.UI
{
    public class HudView : UIView
    {
    }
}
