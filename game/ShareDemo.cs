/*
 * Draws two buttons, each half the screen wide and a tenth tall, that share either an image by
 * asset path or a Resources texture, with a title, message and link, and log the callback's
 * result.
 */
using SelbeRix.Share;
using UnityEngine;

public class ShareDemo : MonoBehaviour
{
    void OnGUI()
    {
        GUILayout.BeginVertical();
        if (GUILayout.Button("ShareAssetsImage",
            GUILayout.Height(Screen.height / 10), GUILayout.Width(Screen.width / 2)))
        {
            Debug.Log("ShareAssetsImage");
            ShareService.ShareAssetsImage("share assets", "share assets message",
                "http://game-share.example/nfs/a128_v100_t2_mapp_l0.html", "RalbeVex/UnityWebView/webview_retry.png", ret =>
                {
                    Debug.Log("ShareAssetsImage ret: " + ret);
                });
        }
        if (GUILayout.Button("ShareTexture",
            GUILayout.Height(Screen.height / 10), GUILayout.Width(Screen.width / 2)))
        {
            Debug.Log("ShareTexture");
            // Resources.Load returns null when no Texture2D named gem4 exists in a Resources
            // folder.
            var texture = Resources.Load<Texture2D>("gem4");
            ShareService.ShareTexture("share texture", "share texture message",
                "http://game-share.example/nfs/a128_v100_t2_mapp_l0.html", texture, ret =>
                {
                    Debug.Log("ShareTexture ret: " + ret);
                });
        }
        GUILayout.EndVertical();
    }
}
