// Stand-in for the support web view (SelbeRix.WebView): no page opens; the request is logged.
using SelbeRix.Utils;

namespace SelbeRix.WebView
{
    public static class SupportService
    {
        public static void ShowSupport(string extraInfo)
        {
            Debugger.LogD("support", "ShowSupport " + extraInfo);
        }

        public static bool IsShown()
        {
            return false;
        }
    }
}
