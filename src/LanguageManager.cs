using System.Collections.Generic;

public static class LanguageManager
{
    /// <summary>
    /// Every live LanguagePictureItem; each adds itself in Awake and leaves in OnDestroy.
    /// </summary>
    public static List<LanguagePictureItem> LPItems = new List<LanguagePictureItem>();

    public static int LanguageId = 0;
}
