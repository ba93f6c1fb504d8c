// Stand-in for the remote-config client (SelbeRix.App ApiUtils): there is no server, so the values
// already kept locally (DataStorage's app params) stand; the request is only logged.
using SelbeRix.Utils;

namespace SelbeRix.App
{
    public static class ApiUtils
    {
        public static void RequestParams()
        {
            Debugger.LogD("config", "RequestParams: no server, local values stand");
        }
    }
}
