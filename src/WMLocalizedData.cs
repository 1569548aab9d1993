/*
 * Holds one localized string with its font, scale and offsets, matching the font name against the
 * FONT enum.
 */
using System;

public class WMLocalizedData
{
    public FONT font;
    public float scale;
    public float offsetX;
    public float offsetY;
    public string data;

    public WMLocalizedData(string pFont, float pScale, float pOffsetX, float pOffsetY, string pData)
    {
        // Basic, and any name that FONT does not define, both become NONE; only undefined names
        // are logged.
        if (pFont == "Basic")
            font = FONT.NONE;
        else
        {
            try
            {
                font = (FONT)Enum.Parse(typeof(FONT), pFont);
            }
            catch (ArgumentException)
            {
                UnityEngine.Debug.Log("[WMLocalizedData](new) Unhandled font id '" + pFont + "'");
                font = FONT.NONE;
            }
        }

        scale = pScale;
        offsetX = pOffsetX;
        offsetY = pOffsetY;
        data = pData;
        // <br> tags in the XML text become newlines.
        data = data.Replace("<br>", "\n");
    }
}
