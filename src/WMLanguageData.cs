/// <summary>
/// Pairs a supported language with the name of its translation XML resource.
/// </summary>
public class WMLanguageData
{
    public SUPPORTED_LANGUAGE language;
    public string translationXml;

    public WMLanguageData (SUPPORTED_LANGUAGE pLanguage, string pTranslationXml)
	{
        language = pLanguage;
        translationXml = pTranslationXml;
	}
}
