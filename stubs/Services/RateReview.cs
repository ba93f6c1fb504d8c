// Stand-in for the store-review prompt (SelbeRix.App RateReview): no store; the request is logged.
using SelbeRix.Utils;

namespace SelbeRix.App
{
    public static class RateReview
    {
        public static void RateApp()
        {
            Debugger.LogD("rate", "RateApp");
        }
    }
}
