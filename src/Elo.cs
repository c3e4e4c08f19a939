/*
 * Computes a player's Elo rating after one match from both ratings and the result, using the K and
 * D values passed to InitLeanplumConstants; losses at low rating levels are shrunk, and the result
 * never goes below zero.
 */
using UnityEngine;

public class Elo
{
	public static int K;
	public static int D;
	
	/* === PUBLIC METHODS === */
	public static void InitLeanplumConstants(int k, int d)
	{
		K = k;
		D = d;
	}
	
	public static int CalculateNewRating(int playerRating, int opponentRating, bool won)
	{
		float s = won ? 1 : 0;

		float R1 = playerRating;
		float R2 = opponentRating;
		float Q1 = Q(R1);
	    float Q2 = Q(R2);
	    // With equal ratings E1 is 0.5, so with K = 32 a win gives +16 and a loss gives -16; Delta
	    // forces any nonzero change smaller than one to ±1.
	    float E1 = E(Q1, Q2);

		int M = Delta(s, E1);
		if (M == 0)
		{
			M = won ? 1 : -1;
		}
		
		/* === DEFLATION === */
		if (M < 0)
		{
			// The shift is arithmetic, so a loss of -16 becomes -4 below level 5 and -8 below
			// level 10; level 10 and up keeps the full loss.
			int level = RatingLevels.GetRatingLevel(playerRating);
			if (level < 5)
			{
				M >>= 2; // 75% deflation
				if (M == 0)
				{
					M = -1;
				}
			}
			else if (level < 10)
			{
				M >>= 1; // 50% deflation
				if (M == 0)
				{
					M = -1;
				}
			}
		}
		/* ================ */
		
		int newRating = playerRating + M;
		if (newRating < 0)
		{
			newRating = 0;
		}
		
		return newRating;
	}

	/* === PRIVATE METHODS === */
	private static float Q(float r)
	{
		return Mathf.Pow(10, r / D);
	}
	

	private static float E(float q1, float q2)
	{
		return q1 / (q1 + q2);
	}

	private static int Delta(float s, float e)
	{
		float delta = K * (s - e);
		if (delta != 0 && Mathf.Abs(delta) < 1)
		{
			return (delta > 0 ? 1 : -1);
		}
		return (int)Mathf.Round(delta);
	}
}
