/*
 * Maps a rating to a level index using thresholds set by InitLeanplumConstants, which must run
 * first because the array starts null. Both loops stop at the first threshold above the rating, so
 * the array is read as ascending.
 */
using UnityEngine;

public class RatingLevels
{
	public static int[] RATING_LEVELS;
	
	/* === PUBLIC METHODS === */
	public static void InitLeanplumConstants(int[] ratingLevels)
	{
		RATING_LEVELS = ratingLevels;
	}
	
	public static int GetRatingLevel(int rating)
	{
		// Example: with thresholds {0,100,250}, rating 150 gives level 1. A rating below the first
		// threshold gives 0.
		int level = 0;
		for (int i = 0, cnt = RATING_LEVELS.Length; i < cnt; i++)
		{
			int threshold = RATING_LEVELS[i];
			if (rating >= threshold)
			{
				level = i;
			}
			else
			{
				break;
			}
		}
		return level;
	}
	
	public static void GetRatingThresholds(int rating, ref int lower, ref int upper)
	{
		// Example: with {0,100,250}, rating 150 gives lower 100 and upper 250. For rating 300,
		// upper is 250 and lower stays 100, because the last threshold is never used as lower. An
		// empty array leaves both values unchanged.
		for (int i = 0, cnt = RATING_LEVELS.Length; i < cnt; i++)
		{
			int threshold = RATING_LEVELS[i];
			upper = threshold;
			if (rating >= threshold)
			{
				if (i < cnt - 1)
				{
					lower = threshold;
				}
			}
			else
			{
				break;
			}
		}
	}
}
