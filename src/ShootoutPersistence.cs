/*
 * Lazily created store for rating, best kill count, nickname and tutorial flag in PlayerPrefs.
 * Rating and best kills are read once when the instance is built and then live in memory; their
 * setters change only that copy until Save writes both, adds the tutorial flag from GameManager
 * and flushes. Nickname and the flag are read afresh on each call.
 */
using UnityEngine;

public class ShootoutPersistence
{
	/* === CONSTANTS === */
	private const string KEY_RATING = "Rating";
	private const string KEY_MAX_KILLS = "MaxKills";
	private const string KEY_NICKNAME = "Nickname";
	private const string KEY_TUTORIAL_CLEARED = "TutorialCleared";
	
	/* === PRIVATE PROPERTIES === */
	private int rating;
	private int maxKills;
	
	/* === SINGLETON REQUIREMENTS === */
	private static ShootoutPersistence instance;
	
	public static ShootoutPersistence Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ShootoutPersistence();
			}
			return instance;
		}
	}
	
	/* === CONSTRUCTORS === */
	public ShootoutPersistence()
	{
		rating = PlayerPrefs.GetInt(KEY_RATING, 0);
		maxKills = PlayerPrefs.GetInt(KEY_MAX_KILLS, 0);
	}
	
	/* === PUBLIC ACCESSORS === */
	public int Rating { get { return rating; } set { rating = value; } }
	public int MaxKills { get { return maxKills; } set { maxKills = value; } }
	public string Nickname { get { return PlayerPrefs.GetString(KEY_NICKNAME, "Player"); } }
	
	/* === PUBLIC METHODS === */
	public bool TutorialCleared()
	{
		// Only a stored 1 counts as cleared; an absent key reads as 0.
		return PlayerPrefs.GetInt(KEY_TUTORIAL_CLEARED, 0) == 1;
	}
	
	public void Save()
	{
		PlayerPrefs.SetInt(KEY_RATING, rating);
		PlayerPrefs.SetInt(KEY_MAX_KILLS, maxKills);
		PlayerPrefs.SetInt(KEY_TUTORIAL_CLEARED, GameManager.Instance.TutorialCleared ? 1 : 0);
		PlayerPrefs.Save();
	}
}
