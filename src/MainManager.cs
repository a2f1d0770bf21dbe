/*
 * At startup, starts the Umeng analytics session with an app key and a channel, then configures
 * ShareSDK for each sharing platform. Every platform gets its own Hashtable of credentials, which
 * is passed to setPlatformConfig. The built-in targets (SMS, mail, print and copy) take null
 * instead.
 */
using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;

using System;


public class MainManager : MonoBehaviour
{

	private String[] id;

	private DateTime pushTime;
	// Use this for initialization
	void Start()
    {
		Umeng.Analytics.StartWithAppKeyAndChannelId ("YOUR_UMENG_APP_KEY","Android_MainLand");
		// Reads MyDebug.instance, which MyDebug assigns in Awake, so a MyDebug component must be
		// in the scene. Analytics logging follows its debug flag.
		if (MyDebug.instance.isDebugMode) {
			Umeng.Analytics.SetLogEnabled (true);
		} else {
			Umeng.Analytics.SetLogEnabled (false);
		}

		// ShareSDK sends its results as messages to the GameObject with this name, so renaming
		// that object breaks the callbacks.
		ShareSDK.setCallbackObjectName("Main Camera");
		ShareSDK.open("api20");

		//**********新浪微博**********
		Hashtable sina = new Hashtable();
		sina.Add("app_key", "YOUR_SINA_APP_KEY");
		sina.Add("app_secret", "YOUR_SINA_APP_SECRET");
		sina.Add("redirect_uri", "http://www.sharesdk.cn");
		ShareSDK.setPlatformConfig(PlatformType.SinaWeibo, sina);  
		//**********短信**********
		ShareSDK.setPlatformConfig (PlatformType.SMS, null);
		//**********微信**********
		Hashtable wxChat = new Hashtable();
		// One table serves WeChat, WeChat Moments and WeChat Favorites, so all three share a
		// single app id.
		wxChat.Add("app_id", "YOUR_WECHAT_APP_ID");
		ShareSDK.setPlatformConfig(PlatformType.WeChat, wxChat);
		ShareSDK.setPlatformConfig(PlatformType.WeChatMoments, wxChat);
		ShareSDK.setPlatformConfig(PlatformType.WeChatFavorites, wxChat);
		//**********QQ**********
		Hashtable tenc = new Hashtable();
		tenc.Add("app_id", "YOUR_QQ_APP_ID");
		ShareSDK.setPlatformConfig(PlatformType.QQ, tenc);
		//**********Facebook**********
		Hashtable fb = new Hashtable();
		fb.Add("api_key", "YOUR_FACEBOOK_API_KEY");
		fb.Add("app_secret", "YOUR_FACEBOOK_APP_SECRET");
		ShareSDK.setPlatformConfig(PlatformType.Facebook, fb);        
		//**********Twitter**********
		Hashtable twitter = new Hashtable();
		twitter.Add("consumer_key", "YOUR_TWITTER_CONSUMER_KEY");
		twitter.Add("consumer_secret", "YOUR_TWITTER_CONSUMER_SECRET");
		twitter.Add ("redirect_uri", "http://www.sharesdk.cn");

		// Twitter, like Sina Weibo, Google+ and Instagram, gets a redirect URI along with its key
		// pair.
		ShareSDK.setPlatformConfig(PlatformType.Twitter, twitter);
		//*********Google+**********
		Hashtable google = new Hashtable();
		google.Add("client_id", "YOUR_GOOGLE_CLIENT_ID");
		google.Add("client_secret", "YOUR_GOOGLE_CLIENT_SECRET");
		google.Add ("redirect_uri", "http://localhost");
		ShareSDK.setPlatformConfig(PlatformType.GooglePlus, google);
		//*********邮件**********
		ShareSDK.setPlatformConfig (PlatformType.Mail, null);
		//*********打印**********
		ShareSDK.setPlatformConfig (PlatformType.Print, null);
		//*********拷贝**********
		ShareSDK.setPlatformConfig (PlatformType.Copy, null);
		//*********Pinterest**********
		Hashtable pinterest = new Hashtable();
		// Pinterest is configured with a client id alone.
		pinterest.Add("client_id", "YOUR_PINTEREST_CLIENT_ID");
		ShareSDK.setPlatformConfig(PlatformType.Pinterest, pinterest);
		//**********Flickr**********
		Hashtable flickr = new Hashtable();
		flickr.Add("api_key", "YOUR_FLICKR_API_KEY");
		flickr.Add("api_secret", "YOUR_FLICKR_API_SECRET");
		ShareSDK.setPlatformConfig(PlatformType.Flickr, flickr);
		//**********Instagram**********
		Hashtable instagram = new Hashtable();
		instagram.Add("client_id", "YOUR_INSTAGRAM_CLIENT_ID");
		instagram.Add("client_secret", "YOUR_INSTAGRAM_CLIENT_SECRET");
		instagram.Add ("redirect_uri", "http://sharesdk.cn");
		ShareSDK.setPlatformConfig(PlatformType.Instagram, instagram);

	}

}
