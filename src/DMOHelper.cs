/*
 * Builds analytics payloads and hands them to the DMOAnalytics shared instance, logging a short
 * summary to the Unity console first. Every payload carries the stored player id. Game actions
 * also read the current planet and level from RalnoTec's cloud values, and payment actions take
 * the currency code from IAPPurchases.
 */
using System.Collections.Generic;
using UnityEngine;

using Disney.DMOAnalytics;

public class DMOHelper
{
	private static string _playerID = string.Empty;
	private static string _getPlayerID()
	{
		return _playerID;
	}

	public static void gameAction(string action, string type = "", string message = "")
	{
		// The planet int is cast to PLANET, so the enum name, not the number, is sent as the
		// context.
		string _context = ((PLANET)RalnoTec.instance.getInt(CLOUD.INT_PLANET)).ToString();
		string _level = RalnoTec.instance.getInt(CLOUD.INT_GAME_LEVEL).ToString();

		Dictionary<string, object> _data = new Dictionary<string, object>()
		{
			{"player_id", _getPlayerID()},
			{"context", _context},
			{"action", action},
			{"level", _level}
		};

		// Optional fields are added only when a non-empty value was passed, so the key is absent
		// rather than blank.
		if(type != string.Empty)
		{
			_data["type"] = type;
		}

		if(message != string.Empty)
		{
			_data["message"] = message;
		}

		Debug.Log("[DMOHelper](gameAction) " + _data["context"] + " / " + _data["action"] + " / " +  _data["level"] + " / ");
		DMOAnalytics.SharedAnalytics.LogGameAction(_data);
	}

	public static void navigationAction(string button_pressed, string from_location, string to_location = "", string target_url = "")
	{
		Dictionary<string, object> _data = new Dictionary<string, object>()
		{
			{"player_id", _getPlayerID()},
			{"button_pressed", button_pressed},
			{"from_location", from_location},
		};

		if(to_location != string.Empty)
		{
			_data["to_location"] = to_location;
		}

		if(target_url != string.Empty)
		{
			_data["target_url"] = target_url;
		}

		Debug.Log("[DMOHelper](navigationAction) " + _data["button_pressed"] + " / " + _data["from_location"]);
		// Sent as a named navigation_action event with context, rather than as a game action.
		DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("navigation_action", _data);
	}

	public static void timingAction(string location, float time)
	{
		Dictionary<string, object> _data = new Dictionary<string, object>()
		{
			{"player_id", _getPlayerID()},
			{"location", location},
			{"time", time.ToString()},
		};

		Debug.Log("[DMOHelper](timingAction) " + _data["location"] + " / " + _data["time"]);
		// Timing goes through the same game-action call as gameAction, with the time converted to
		// a string.
		DMOAnalytics.SharedAnalytics.LogGameAction(_data);
	}

    public static void paymentAction(string paid, string item, string type)
    {
    	// Payload for a one-item durable purchase. The type is the lowercased item id, the locale
    	// is fixed, and paid gets a leading minus, so "1.99" is sent as "-1.99".
    	Dictionary<string, object> _data = new Dictionary<string, object>()
    	{
    		{"player_id", _getPlayerID()},
    		{"currency", IAPPurchases.getCurrencyCode()},
    		{"item", new Dictionary<string, object>()
    			{
    				{"item_count", 1}, 
    				{"item_id", item}
    			}
    		},
    		{"type", item.ToLower()},
    		{"subtype", "durable"},
    		{"amount_paid", "-" + paid},
    		{"locale", "en_US"}
    	};

    	Debug.Log("[DMOHelper](paymentAction) " + _data["currency"] + " / " + _data["amount_paid"] + " / " + _data["item"] + " / " + _data["type"]);
    	DMOAnalytics.SharedAnalytics.LogMoneyAction(_data);
    }

    // page can be home / delux / cosmic_chase / rescue_mission / driving_mission / nav_computer / profile / challenges / iap_store
    public static void pageView(string page)
    {
    	Dictionary<string, object> _data = new Dictionary<string, object>()
    	{
    		{"player_id", _getPlayerID()},
    		{"page", page}
    	};

    	Debug.Log("[DMOHelper](pageView) " + _data["page"]);
    	DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("page_view", _data);
    }
}
