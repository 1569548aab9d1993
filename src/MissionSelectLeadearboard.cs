/*
 * Builds a five-row leaderboard of simulated rival scores next to the player's own, plus static
 * helpers that compute those scores and pick the next rival to beat. A rival's score is a shared
 * base score plus a fixed offset plus a small random bonus. The bonus seed depends only on the
 * base and the player, so every call for the same pair gives the same number. The base is
 * refreshed from the player's SPACE_SIM score once at least a day has passed since the last save.
 * LeaderboardPlayerData wraps each LEADERBOARD_PLAYER for display, and the comparer orders the
 * entries highest first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissionSelectLeadearboard : Element
{
	LeaderboardPlayerData[] _players;
	
	public MissionSelectLeadearboard(float pX, float pY) : base(ASSET.NONE, "msleaderboard", pX, pY)
	{
		_root.layer = 8;
		
		// Set basic players score for quirky randomness
		DateTime currentTime = DateTime.Now;
		DateTime lastSaveTime = SaveData.instance.lastSaveTime;
		TimeSpan lastSaved = currentTime.Subtract(lastSaveTime);
		
		// The base is reset only after 24 hours or more since the last save, so rival scores stay
		// fixed within a day and then move up with the player's best.
		if (lastSaved.TotalHours >= 24)
		{
			RalnoTec.instance.setInt(CLOUD.INT_BASE_SIM_SCORE, SaveData.instance.getLevelScore(0, PLANET.SPACE_SIM));
		}
		
		// Use seeded randomness
		RalnoTec.instance.random.setSeed("sim_scores", RalnoTec.instance.getInt(CLOUD.INT_BASE_SIM_SCORE));
		
		LEADERBOARD_PLAYER[] _playersEnum = WMUtils.getEnumList<LEADERBOARD_PLAYER>();
		_players = new LeaderboardPlayerData[_playersEnum.Length];
		for(int i = 0; i < _playersEnum.Length; i++)
		{
			_players[i] = new LeaderboardPlayerData(_playersEnum[i]);
		}
		_playersEnum = null;
		
		// Sort by highest score
		Array.Sort(_players, LeaderboardPlayerDataComparer.instance);
		
		Element ele = null;
		float containerWidth = 225;
		// Splits a 225-unit column into equal gaps; with five players the gap is 56.25, placing
		// rows from -112.5 to 112.5.
		float containerSpacer = containerWidth/(_players.Length - 1);
		addElement<TextLocalized>(new TextLocalized("eg_top_cosmic_explorers", FONT.MilesFontYellow, TextAnchor.MiddleCenter, 0, 0, 0, 0, -containerWidth*0.5f - 45, -1, 0, 0, 0, 0.3f));
		// Draws the top five sorted entries, so LEADERBOARD_PLAYER must hold at least five values.
		for(int i = 0; i < 5; i++)
		{
			ele = addElement(new Element(ASSET.mm_leaderboard_backing, "", 0, -containerWidth*0.5f + containerSpacer*i, -1));
			ele.addElement(new Element(_players[i].portaitAsset, "", -119, 0, -1));
			ele.addElement<TextLocalized>(new TextLocalized(_players[i].name, _players[i].font, TextAnchor.MiddleLeft, 0, 0, 0, -83f, 0f, -1f, 0f, 0f, 0f, 0.25f));
			ele.addElement<TextElement>(new TextElement(_players[i].score.ToString(), _players[i].font, TextAnchor.MiddleLeft, 0, 0, 0, 10f, 0f, -1f, 0f, 0f, 0f, 0.25f));
		}
	}
	
	/// <summary>
	/// Finds the lowest rival score still above pScore, using BLODGER's score as the starting bound
	/// and skipping MILES. Because a candidate must score strictly below BLODGER, the loop never
	/// picks BLODGER itself. If nothing qualifies, the result is MILES when the saved score beats
	/// BLODGER's, otherwise BLODGER. Example: with 5100, 7600, 10100 and 14100 and pScore 6000, it
	/// returns the 7600 entry.
	/// </summary>
	public static ScoreToBeat getScoreToBeat(int pScore)
	{
		LEADERBOARD_PLAYER[] players = WMUtils.getEnumList<LEADERBOARD_PLAYER>();
		LEADERBOARD_PLAYER scoreTo = LEADERBOARD_PLAYER.BLODGER;
		int score = 0;
		bool found = false;
		foreach (LEADERBOARD_PLAYER player in players)
		{
			if (player == LEADERBOARD_PLAYER.MILES)
			{
				continue;
			}
			score = getScore(player);
			
			if ( (score > pScore) && (score < getScore(scoreTo)) )
			{
				scoreTo = player;
				found = true;
			}
		}
		
		if (!found && (getScore(LEADERBOARD_PLAYER.MILES) > getScore(LEADERBOARD_PLAYER.BLODGER)))
		{
			scoreTo = LEADERBOARD_PLAYER.MILES;
		}
		
		return new ScoreToBeat(getScore(scoreTo), getName(scoreTo), scoreTo);
	}
	
	public static int getScore(LEADERBOARD_PLAYER pPlayer)
	{
		int baseScore = RalnoTec.instance.getInt(CLOUD.INT_BASE_SIM_SCORE);
		// Use seeded randomness
		RalnoTec.instance.random.setSeed("sim_scores", (RalnoTec.instance.getInt(CLOUD.INT_BASE_SIM_SCORE) + 1)*((int)(pPlayer+1)));
		switch(pPlayer)
		{
		case LEADERBOARD_PLAYER.BLODGER:
			// The offsets rank the rivals BLODGER, HARUNA, RYGAN, PIPP above the base; the 0–250
			// bonus is smaller than any gap between offsets.
			return baseScore + 14000 + RalnoTec.instance.random.getRandomInt(0, 250, "sim_scores");
		case LEADERBOARD_PLAYER.HARUNA:
			return baseScore + 10000 + RalnoTec.instance.random.getRandomInt(0, 250, "sim_scores");
		case LEADERBOARD_PLAYER.PIPP:
			return baseScore + 5000 + RalnoTec.instance.random.getRandomInt(0, 250, "sim_scores");
		case LEADERBOARD_PLAYER.RYGAN:
			return baseScore + 7500 + RalnoTec.instance.random.getRandomInt(0, 250, "sim_scores");
		case LEADERBOARD_PLAYER.MILES:
			// The player's entry is the saved SPACE_SIM score, independent of the base.
			return SaveData.instance.getLevelScore(0, PLANET.SPACE_SIM);
		}
		
		Debug.Log("[LeaderboardPlayerData](getScore) Unhandled score \""+pPlayer.ToString()+"\"");
		return 0;
	}
	
	public static string getName(LEADERBOARD_PLAYER pPlayer)
	{
		switch(pPlayer)
		{
		case LEADERBOARD_PLAYER.BLODGER:
			return "name_blodger";
		case LEADERBOARD_PLAYER.HARUNA:
			return "name_haruna";
		case LEADERBOARD_PLAYER.MILES:
			return "name_miles";
		case LEADERBOARD_PLAYER.PIPP:
			return "name_pipp";
		case LEADERBOARD_PLAYER.RYGAN:
			return "name_rygan";
		}
		
		Debug.Log("[LeaderboardPlayerData](name) Unhandled name \""+pPlayer.ToString()+"\"");
		return "not miles";
	}
}

/// <summary>
/// The result of getScoreToBeat: the target's score, the localisation key for its name, and which
/// player it is.
/// </summary>
public struct ScoreToBeat
{
	public int score;
	public string name;
	public LEADERBOARD_PLAYER player;
	
	public ScoreToBeat(int pScore, string pName, LEADERBOARD_PLAYER pPlayer)
	{
		score = pScore;
		name = pName;
		player = pPlayer;
	}
}

class LeaderboardPlayerData
{
	LEADERBOARD_PLAYER _player;
	
	public LeaderboardPlayerData(LEADERBOARD_PLAYER pPlayer)
	{
		_player = pPlayer;
	}
	
	public LEADERBOARD_PLAYER player
	{
		get { return _player; }
	}
	
	public FONT font
	{
		get
		{
			switch(_player)
			{
			case LEADERBOARD_PLAYER.MILES:
				return FONT.MilesFontGreen;
			}
			return FONT.MilesFontYellow;
		}
	}
	
	public int score
	{
		// Recomputed on each read; getScore reseeds first, so repeated reads agree.
		get { return MissionSelectLeadearboard.getScore(_player); }
	}
	
	public ASSET portaitAsset
	{
		get
		{
			switch(_player)
			{
			case LEADERBOARD_PLAYER.BLODGER:
				return ASSET.mm_leaderboard_blodger;
			case LEADERBOARD_PLAYER.HARUNA:
				return ASSET.mm_leaderboard_haruna;
			case LEADERBOARD_PLAYER.MILES:
				return ASSET.mm_leaderboard_miles;
			case LEADERBOARD_PLAYER.PIPP:
				return ASSET.mm_leaderboard_pip;
			case LEADERBOARD_PLAYER.RYGAN:
				return ASSET.mm_leaderboard_rygan;
			}
			
			Debug.Log("[LeaderboardPlayerData](portaitAsset) Unhandled asset \""+_player.ToString()+"\"");
			return ASSET.NONE;
		}
	}
	
	public string name
	{
		get { return MissionSelectLeadearboard.getName(_player); }
	}
}

class LeaderboardPlayerDataComparer : IComparer<LeaderboardPlayerData>
{
	static LeaderboardPlayerDataComparer _instance;
	
	public LeaderboardPlayerDataComparer() { }
	
	public static LeaderboardPlayerDataComparer instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new LeaderboardPlayerDataComparer();
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Orders by highest score first. On a tie, the MILES entry goes ahead, and any other tie
	/// counts as equal.
	/// </summary>
	public int Compare(LeaderboardPlayerData a, LeaderboardPlayerData b)
	{
		if (a.score < b.score)
		{
			return 1;
		}
		if (a.score > b.score)
		{
			return -1;
		}
		
		// -- if they have the SAME scores, MILES place higher as a tie breaker
		if (a.player == LEADERBOARD_PLAYER.MILES)
		{
			return -1;
		}
		if (b.player == LEADERBOARD_PLAYER.MILES)
		{
			return 1;
		}
		return 0;
	}
}
