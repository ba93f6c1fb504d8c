namespace SelbeRix.App
{
    /// <summary>
    /// The app's DataStorage categories: the parameters the remote config keeps (ad rules, the
    /// backdoor code) and the app's own settings (its version text).
    /// </summary>
    public static class AppService
    {
        public const string CATEG_APPPARAMS = "app_params";
        public const string CATEG_APPCFG = "app_cfg";
    }
}
