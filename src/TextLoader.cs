/*
 * Fixed English strings by key; several are composite format strings whose numbered slots callers
 * fill with string.Format. For example REACTION_TIME with 183.6 gives "184 ms", as {0:0} rounds to
 * a whole number, and RATING with 120, Drifter and 200 gives "RATING 120 Drifter (NEXT 200)".
 * Level names are keyed LEVEL_0 to LEVEL_19, by the number GUIRating appends to the key.
 */
using System.Collections.Generic;

public class TextLoader
{
	/* === THE TEXT TABLE === */
	private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
	{
		{ "TITLE", "SHOOTOUT" },
		{ "START", "TAP TO START" },
		{ "READY", "READY..." },
		{ "NEW_CHALLENGER", "A NEW CHALLENGER APPROACHES!" },
		{ "PLEASE_WAIT", "PLEASE WAIT" },
		{ "NETWORK_MATCH_CANCELED", "NETWORK MATCH CANCELED" },
		{ "GAME_OVER", "GAME OVER" },
		{ "GAME_OVER_KILLS", "KILLS: {0}" },
		{ "GAME_OVER_NETWORKED_KILLS", "CHALLENGERS DEFEATED: {0}" },
		{ "GAME_OVER_BEST_KILLS", "BEST: {0}" },
		{ "KILLS", "KILLS {0}" },
		{ "KILL_MILESTONE", "{0} KILLS!" },
		{ "RATING", "RATING {0} {1} (NEXT {2})" },
		{ "HEALTH", "HEALTH {0}/{1}" },
		{ "REACTION_TIME", "{0:0} ms" },
		{ "RETRY", "RETRY" },
		{ "KILLS_LEADERBOARD", "KILLS RANKING" },
		{ "RATING_LEADERBOARD", "RATING RANKING" },
		{ "REVIEW", "REVIEW" },
		{ "LINE_POST", "LINE" },
		{ "TWITTER_POST", "TWITTER" },
		{ "BACK_TO_TITLE", "TITLE" },
		{ "LINE_POST_TEXT", "I shot {0} outlaws and {1} challengers in Shootout!" },
		{ "TWITTER_POST_TEXT", "I shot {0} outlaws and {1} challengers in #Shootout!" },
		{ "LEVEL_0", "Greenhorn" },
		{ "LEVEL_1", "Tenderfoot" },
		{ "LEVEL_2", "Drifter" },
		{ "LEVEL_3", "Cowpoke" },
		{ "LEVEL_4", "Wrangler" },
		{ "LEVEL_5", "Deputy" },
		{ "LEVEL_6", "Bounty Hunter" },
		{ "LEVEL_7", "Gunslinger" },
		{ "LEVEL_8", "Sharpshooter" },
		{ "LEVEL_9", "Marshal" },
		{ "LEVEL_10", "Sheriff" },
		{ "LEVEL_11", "Desperado" },
		{ "LEVEL_12", "Outlaw" },
		{ "LEVEL_13", "Pistolero" },
		{ "LEVEL_14", "Quick Draw" },
		{ "LEVEL_15", "Dead Eye" },
		{ "LEVEL_16", "Legend" },
		{ "LEVEL_17", "Living Legend" },
		{ "LEVEL_18", "Myth" },
		{ "LEVEL_19", "Fastest Gun in the West" }
	};
	
	/* === PUBLIC METHODS === */
	public static string GetText(string key)
	{
		// The Dictionary indexer throws KeyNotFoundException for an unknown key, so a misspelt key
		// or a level with no LEVEL_ entry fails at the call instead of showing empty text.
		return texts[key];
	}
}
