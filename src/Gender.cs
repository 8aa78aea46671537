// 性别
public enum Gender
{
    /// <summary>
    /// UNKNOW is first, so an unset Gender field defaults to it.
    /// </summary>
    UNKNOW,
    MALE,
    FEMALE
}
