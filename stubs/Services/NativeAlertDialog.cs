// Stand-in for the native OS alert dialog plugin: no dialog opens; the alert is logged.
using SelbeRix.Utils;

public static class NativeAlertDialog
{
    public static void OpenAlertDialog(string title, string message, string button)
    {
        Debugger.LogD("alert", title + ": " + message + " [" + button + "]");
    }
}
