/// <summary>
/// Names iOS channel settings; it currently holds only the App Store ID.
/// </summary>
public enum ChannelIOSDataType
{
    AppStoreId,
}
