/*
 * Maps Unity's system language to a short language code: the two Chinese scripts, Japanese and
 * Korean each get their own code, and every other language falls back to "en".
 */
using UnityEngine;

public class LocalizationPlugin {

    // The system language as the code that MyGameSetting.Init reads.
    public static string GetSystemLanguage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseTraditional:
                return "zh-Hant";
            case SystemLanguage.ChineseSimplified:
                return "zh-Hans";
            case SystemLanguage.Japanese:
                return "ja";
            case SystemLanguage.Korean:
                return "ko";
            default:
                return "en";
        }
    }
}
