/// <summary>
/// Pairs an event id with optional string-keyed data. EventWithKeysAndObjects reads its arguments
/// as key, value pairs, so ("data", d, "button", b) gives two entries; each even-index argument
/// must be a string.
/// </summary>
public class WMEvent
{
    EVENT _eventId;
    WMDictionary<string, object> _data;

    /// <summary>
    /// ctor
    /// </summary>
    public WMEvent(EVENT pId, WMDictionary<string, object> pData = null)
    {
        _eventId = pId;
        _data = pData;
    }

    public static WMEvent EventWithKeysAndObjects(EVENT pId, params object[] pParams)
    {
        WMDictionary<string, object> dict = new WMDictionary<string, object>();

        for (int d = 0; d <= pParams.Length - 1; d += 2)
        {
            dict.Add((string)pParams[d], pParams[d + 1]);
        }

        return new WMEvent(pId, dict);
    }

    public EVENT eventId                      { get { return _eventId; } }
    public WMDictionary<string, object> data  { get { return _data; } }
}
