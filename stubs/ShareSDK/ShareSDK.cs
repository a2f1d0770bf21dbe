// Stand-in for ShareSDK (cn.sharesdk.unity3d), the social sharing kit, a plain service stand-in:
// it keeps the app key and the platform settings it is given, but no share platform is reachable
// here, so the share menu logs the content and answers Fail with an error code and message.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        SinaWeibo, SMS, WeChat, WeChatMoments, WeChatFavorites, QQ, Facebook, Twitter, GooglePlus,
        Mail, Print, Copy, Pinterest, Flickr, Instagram
    }

    public enum ResponseState { Success, Fail, Cancel }

    public enum MenuArrowDirection { Up }

    public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

    public static class ShareSDK
    {
        static string callbackObject;
        static string appKey;
        static readonly Dictionary<PlatformType, Hashtable> platforms = new Dictionary<PlatformType, Hashtable>();

        public static void setCallbackObjectName(string objectName) => callbackObject = objectName;

        public static void open(string key)
        {
            appKey = key;
            platforms.Clear();
        }

        public static void setPlatformConfig(PlatformType type, Hashtable configInfo) => platforms[type] = configInfo;

        public static void showShareMenu(PlatformType[] types, Hashtable content, int x, int y, MenuArrowDirection direction, ShareResultEvent resultHandler)
        {
            Debug.Log("ShareSDK: share menu for " + MiniJSON.jsonEncode(content));
            var error = new Hashtable();
            if (appKey == null)
            {
                error["error_code"] = 1;
                error["error_msg"] = "ShareSDK is not open";
            }
            else
            {
                error["error_code"] = 2;
                error["error_msg"] = "no share platform is reachable (" + platforms.Count + " set up, callbacks to " + callbackObject + ")";
            }
            resultHandler(ResponseState.Fail, types != null && types.Length > 0 ? types[0] : PlatformType.SinaWeibo, null, error, true);
        }
    }
}
