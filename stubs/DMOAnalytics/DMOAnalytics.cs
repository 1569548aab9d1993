// Stands in for the analytics service's client library (namespace as src/DMOHelper.cs imports it):
// each call writes the event to the log instead of sending it.
using System.Collections.Generic;

namespace Disney.DMOAnalytics
{
	public class DMOAnalytics
	{
		public static DMOAnalytics SharedAnalytics = new DMOAnalytics();

		public void LogGameAction(Dictionary<string, object> pData)
		{
			UnityEngine.Debug.Log("[DMOAnalytics](LogGameAction) " + _flatten(pData));
		}

		public void LogAnalyticsEventWithContext(string pEvent, Dictionary<string, object> pData)
		{
			UnityEngine.Debug.Log("[DMOAnalytics](LogAnalyticsEventWithContext) " + pEvent + " " + _flatten(pData));
		}

		public void LogMoneyAction(Dictionary<string, object> pData)
		{
			UnityEngine.Debug.Log("[DMOAnalytics](LogMoneyAction) " + _flatten(pData));
		}

		//--------------------------------------
		// key=value pairs, a nested dictionary as key={...}.
		//--------------------------------------
		private static string _flatten(Dictionary<string, object> pData)
		{
			List<string> _pairs = new List<string>();
			foreach (KeyValuePair<string, object> _pair in pData)
			{
				Dictionary<string, object> _nested = _pair.Value as Dictionary<string, object>;
				_pairs.Add(_pair.Key + "=" + (_nested != null ? "{" + _flatten(_nested) + "}" : _pair.Value));
			}
			return string.Join(", ", _pairs);
		}
	}
}
