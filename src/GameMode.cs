// 游戏模式
public enum GameMode
{
    /// <summary>
    /// The values are set explicitly, so reordering the members keeps runMode at 0 and jumpMode at
    /// 1.
    /// </summary>
    runMode = 0,
    jumpMode = 1
}
