/*
 * Static CPU timing ranges; InitLeanplumConstants must fill them before either getter is called,
 * and each getter draws a random value within its range.
 */
using UnityEngine;

public class CPUReactionLevels
{
	/* === PRIVATE PROPERTIES === */
	// pairs of (min, max) reaction ms, one pair a kill
	private static float[] reactionTimes;
	private static float shieldBlockMsMin;
	private static float shieldBlockMsMax;
	
	/* === PUBLIC METHODS === */
	public static void InitLeanplumConstants(float[] reactionTimes, float shieldBlockMsMin, float shieldBlockMsMax)
	{
		CPUReactionLevels.reactionTimes = reactionTimes;
		CPUReactionLevels.shieldBlockMsMin = shieldBlockMsMin;
		CPUReactionLevels.shieldBlockMsMax = shieldBlockMsMax;
	}
	
	public static float GetReactionMs(int kills)
	{
		// Kills past the last pair reuse it: six values make three pairs, so 5 kills clamp to pair
		// 2 and draw between the entries at indices 4 and 5.
		int pair = Mathf.Min(kills, reactionTimes.Length / 2 - 1);
		return Random.Range(reactionTimes[pair * 2], reactionTimes[pair * 2 + 1]);
	}
	
	public static float GetShieldBlockMs()
	{
		return Random.Range(shieldBlockMsMin, shieldBlockMsMax);
	}
}
