/*
 * Chooses a language from the system language at construction time, and then, once init is called,
 * loads that language's XML and maps each string id to its font, scale, offsets and text. Only
 * English has a case, and every other language falls back to it. Lookups of unknown ids log a
 * message and return null, and getFontOrLocalizedFont then falls back to the font it was given.
 */
using System.Collections.Generic;
using UnityEngine;

public class WMLocalization
{
    WMLanguageData _language;
    Dictionary<string, WMLocalizedData> _data;

    /// <summary>
    /// ctor
    /// </summary>
    public WMLocalization()
    {
        // Generate language data.
        switch (Application.systemLanguage)
        {
            // Any language without its own case gets the English table.
            default:
                Debug.Log("[WMLocalization](new) Unhandled language '" + Application.systemLanguage.ToString() + "' defaulting to English.");
                _buildLanguage(SUPPORTED_LANGUAGE.ENGLISH, "translation_en");
                break;

            case SystemLanguage.English:
                _buildLanguage(SUPPORTED_LANGUAGE.ENGLISH, "translation_en");
                break;
        }
    }

    // -----------------------------------------------------

    /// <summary>
    /// Init. Execute parsing calls and stuff here.
    /// </summary>
    public void init()
    {
        // Must run before any lookup, because _data is created only here.
        _parseTranslationXml(_language.translationXml);
    }

    // -----------------------------------------------------

    /// <summary>
    /// Get localized string/data by string id (is the xml ID)
    /// </summary>
    public WMLocalizedData getTranslationData(string pId)
    {
        if (!_data.ContainsKey(pId))
        {
            Debug.Log("[WMLocalization](getTranslationData) No data exists for id '" + pId + "'");
            return null;
        }

        return _data[pId];
    }

    // -----------------------------------------------------

    public FONT getFontOrLocalizedFont(string pId, FONT pFont)
    {
        var data = getTranslationData(pId);
        // Returns pFont when the id is missing or its font is NONE, which includes entries whose
        // font name is Basic.
        if (data == null)
            return pFont;
        else if (data.font == FONT.NONE)
        {
            data = null;
            return pFont;
        }
        else
        {
            var ret = data.font;
            data = null;
            return ret;
        }
    }

    /// <summary>
    /// Private method to initialize all languages supported for this game!
    /// </summary>
    private void _buildLanguage(SUPPORTED_LANGUAGE pLanguage, string pTranslationXml)
    {
        _language = new WMLanguageData(pLanguage, pTranslationXml);
    }

    /// <summary>
    /// Translation xml parser.
    /// </summary>
    private void _parseTranslationXml(string pXml)
    {
        _data = new Dictionary<string, WMLocalizedData>();

        // The resource path is the language's name under Data/xml/, for example
        // Data/xml/translation_en.
        var xml = WMUtils.createXml(RalnoTec.instance.assets.loadResourceText("Data/xml/" + pXml));

        foreach (System.Xml.XmlNode stringNode in xml.SelectSingleNode("strings").SelectNodes("string"))
        {
            // Each string node needs id, fontName, fontScale, offsetX and offsetY attributes.
            // Numbers are parsed with the invariant culture, so 1.5 reads the same in every
            // locale, and a repeated id throws from Dictionary.Add.
            _data.Add(
                stringNode.Attributes.GetNamedItem("id").InnerText,
                new WMLocalizedData(
                    stringNode.Attributes.GetNamedItem("fontName").InnerText, float.Parse(stringNode.Attributes.GetNamedItem("fontScale").InnerText, System.Globalization.CultureInfo.InvariantCulture),
                    float.Parse(stringNode.Attributes.GetNamedItem("offsetX").InnerText, System.Globalization.CultureInfo.InvariantCulture), float.Parse(stringNode.Attributes.GetNamedItem("offsetY").InnerText, System.Globalization.CultureInfo.InvariantCulture),
                    stringNode.InnerText));
        }
    }
}
