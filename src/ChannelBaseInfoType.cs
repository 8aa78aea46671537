/// <summary>
/// Names a channel's identity, bundle, icon, symbol and library settings.
/// </summary>
public enum ChannelBaseInfoType
{
    ChannelId,
    ChannelCN,
    Platform,

    ProductName,
    BundleId,
    BundleVersion,
    ShortBundleVersion,
    BundleVersionCode,

    Icon,
    Splash,
    DefineSymbol,
    AndroidLib,
    MetaDataX,
}
