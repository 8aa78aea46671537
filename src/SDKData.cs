/*
 * Holds the fixed channel, analytics, ad network and social sharing settings as compile-time
 * string constants. Most of the names match members of ChannelAndroidDataType and
 * ChannelBaseDataType. Because they are const, callers compile the values in directly, so changing
 * one requires rebuilding the code that reads it.
 */
using UnityEngine;

/// <summary>
/// 1.0.0 标记需要带入原工程的地方
/// </summary>
public static class SDKData
{
    public const string ChannelId = "m4399";
    public const string TjAppKey = "YOUR_TJ_APP_KEY";
    public const string UMENG_APPKEY = "YOUR_UMENG_APPKEY";
    public const string TalkingDataKey = "YOUR_TALKINGDATA_KEY";


    // 优量
    public const string GdtAppId = "YOUR_GDT_APP_ID";
    public const string GdtBannerKey = "YOUR_GDT_BANNER_KEY";
    public const string GdtInsertKey = "YOUR_GDT_INSERT_KEY";
    public const string GdtIncentInsertKey = "YOUR_GDT_INSERT_KEY";
    public const string GdtNativeKey = "YOUR_GDT_NATIVE_KEY";
    public const string GdtSplashKey = "YOUR_GDT_SPLASH_KEY";
    public const string GdtIncentSplashKey = "YOUR_GDT_SPLASH_KEY";
    /// <summary>
    /// It is stored as text like the other settings, so any caller that needs the number 20 must
    /// parse it.
    /// </summary>
    public const string AwakeTime = "20";


    //第三方   对应渠道在友盟注册的应用
    public const string WeixinKey = "YOUR_WEIXIN_KEY";  
    public const string WeixinSecret = "YOUR_WEIXIN_SECRET";
    public const string QqKey = "YOUR_QQ_KEY";
    public const string QqSecret = "YOUR_QQ_SECRET";
    public const string SinaKey = "YOUR_SINA_KEY";
    public const string SinaSecret = "YOUR_SINA_SECRET";
    public const string SharePath = "http://news.publisher.example/ppxwmz/";
    public const string M4399Key = "YOUR_M4399_KEY";
    public const string AppName = "皮皮虾我们走";
    //tjadsdk
    public const string TJAPADS = "YOUR_TJ_ADS_KEY";
}
