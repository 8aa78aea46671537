/// <summary>
/// Names the analytics, ad and social sharing keys shared by every channel.
/// </summary>
public enum ChannelBaseDataType
{
    UMENG_APPKEY,
    TalkingDataKey,
    ChannelId,
    ApplovinKey,
    VungleKey,
    WeixinKey,
    WeixinSecret,
    QqKey,
    QqSecret,
    SinaKey,
    SinaSecret,
    SharePath,
}
