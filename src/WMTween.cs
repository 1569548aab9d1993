/// <summary>
/// Holds the easing signature shared by WMTweenDef and PennerManager.
/// </summary>
public class WMTween
{
	/// <summary>
	/// Returns the value at pTime of a change from pBegin by pChange over pDuration. pTime and
	/// pDuration are in the same unit (seconds in WMTweenDef).
	/// </summary>
	public delegate float EaseDelegate(float pBegin, float pChange, float pTime, float pDuration);
}
