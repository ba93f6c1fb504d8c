// Stand-in for the OS share sheet (SelbeRix.Share): nothing is shared; the request is logged and
// answered as shared.
using System;
using SelbeRix.Utils;
using UnityEngine;

namespace SelbeRix.Share
{
    public static class ShareService
    {
        public static void ShareAssetsImage(string title, string message, string url, string imagePath, Action<bool> callback)
        {
            Debugger.LogD("share", "ShareAssetsImage \"" + title + "\" \"" + message + "\" " + url + " " + imagePath);
            if (callback != null)
            {
                callback(true);
            }
        }

        public static void ShareTexture(string title, string message, string url, Texture2D texture, Action<bool> callback)
        {
            Debugger.LogD("share", "ShareTexture \"" + title + "\" \"" + message + "\" " + url + " " + (texture == null ? "null" : texture.name));
            if (callback != null)
            {
                callback(true);
            }
        }
    }
}
