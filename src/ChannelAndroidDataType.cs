/// <summary>
/// Names the configuration keys for an Android build channel, such as ad slot, app ID, payment and
/// analytics keys. Members carry implicit values from 0 upward, so inserting a member before the
/// end shifts every later value.
/// </summary>
public enum ChannelAndroidDataType
{
    GdtAppId,
    GdtBannerKey,
    GdtInsertKey,
    GdtIncentInsertKey,
    GdtNativeKey,
    GdtSplashKey,
    GdtIncentSplashKey,
    MeizuAppId,
    MeizuAppKey,
    YumiId,
    M4399Key,
    AppName,
    TjAppKey,
    AwakeTime,
    //3.6.1
    OppoAppId,
    OppoBannerKey,
    OppoInsertKey,
    OppoAppKey,
    OppoAppSecret,
    LenovoBannerKey,
    LenovoInsertKey,
    LenovoIncentVideoKey,
    VivoAppId,
    VivoCpId,
    VivoAppKey,
    IapPayAppId,
    IapPayWaresId,
    IapPayPrivateKey,
    IapPayPublicKey,
    // 3.6.2
    X7AppKey,
    X7RSA,
    ReyunKey,
    VungleAppId,
    VunglePlaceId,
    LanmeiAppId,
    DtseaSlotId,
    OppoSplashKey
}
