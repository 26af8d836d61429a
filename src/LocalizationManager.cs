/*
 * Loads a locale's CSV from Resources/Localization into the shared Localization table, then
 * answers key lookups from it, so LanguageLoad must run before Localize.
 */
using UnityEngine;

public class LocalizationManager : MonoSingleton<LocalizationManager>{
    public void LanguageLoad(string LocaleInfo)
    {
        // リソースファイルの取得
        TextAsset textAsset = Resources.Load<TextAsset>("Localization/" + LocaleInfo);
        if (textAsset == null)
        {
            Debug.LogError("invalid Localization.csv...");
            return;
        }

        // 言語を登録する
        Localization.LoadCSV(textAsset.bytes, false);

        // Reached only after a successful load, so a missing locale file leaves the object subject
        // to normal scene unloading.
        DontDestroyOnLoad(this);
    }

    public string Localize(string key)
    {
        // 翻訳テキストの取得
        return Localization.Get(key);
    }
}
