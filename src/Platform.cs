// 分享平台
public enum Platform
{
    /// <summary>
    /// SINA is first, so an unset Platform field defaults to it.
    /// </summary>
    SINA,
    WEIXIN,
    WEIXIN_CIRCLE,
    QQ,
    QZONE
}
