/// <summary>
/// Chooses which board SocialServiceManager posts a score to or shows.
/// </summary>
public enum LeaderboardType
{
	Kills,
	Rating
}
