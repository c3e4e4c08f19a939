/*
 * Static play-result figures that Reset zeroes and SendPlayResultValues sends as one PlayResult
 * analytics event, with play time cut to whole milliseconds, e.g. 1234.9 becomes 1234.
 */
using System.Collections.Generic;

public class KPIValues
{
	/* === PUBLIC PROPERTIES === */
	public static int RatingInitial;
	public static int RatingFinal;
	public static float PlayTimeMs;
	
	/* === PUBLIC METHODS === */
	public static void Reset()
	{
		RatingInitial = 0;
		RatingFinal = 0;
		PlayTimeMs = 0;
	}
	
	public static void SendPlayResultValues()
	{
		LeanplumSDK.Leanplum.Track("PlayResult", new Dictionary<string, object> {
			{ "ratingInitial", RatingInitial },
			{ "ratingFinal", RatingFinal },
			{ "playTimeMs", (int)PlayTimeMs }
		});
	}
}
