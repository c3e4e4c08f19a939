/*
 * Per-run player state: health, total kills and networked kills. InitLeanplumConstants must run
 * before Init, which copies its starting health and zeroes both counters. IncrementKills also
 * lifts the best kill count held by ShootoutPersistence when beaten, without saving it.
 */
using UnityEngine;

public class PlayerMananger : MonoBehaviour
{
	/* === PRIVATE PROPERTIES === */
	private int maxHealth;
	private int initialHealth;
	private int health;
	private int totalKills;
	private int networkedKills;
	
	/* === SINGLETON REQUIREMENTS === */
	private static PlayerMananger instance;
	
	public static PlayerMananger Instance { get { return instance; } }
	
	/* === PUBLIC ACCESSORS === */
	public int Health { get { return health; } }
	public int MaxHealth { get { return maxHealth; } }
	public int TotalKills { get { return totalKills; } }
	public int NetworkedKills { get { return networkedKills; } }
	
	/* === MONOBEHAVIOUR METHODS === */
	public void Awake()
	{
		if (!instance)
		{
			instance = this;
		}
	}
	
	/* === PUBLIC METHODS === */
	public void InitLeanplumConstants(int maxHealth, int initialHealth)
	{
		this.maxHealth = maxHealth;
		this.initialHealth = initialHealth;
	}
	
	public void Init()
	{
		health = initialHealth;
		totalKills = 0;
		networkedKills = 0;
	}
	
	public void IncrementKills(bool networked)
	{
		totalKills++;
		if (networked)
		{
			networkedKills++;
		}
		
		if (totalKills > ShootoutPersistence.Instance.MaxKills)
		{
			ShootoutPersistence.Instance.MaxKills = totalKills;
		}
	}
	
	public void IncrementHealth(int amount)
	{
		// Healing is capped: health 8 plus 5 with a cap of 10 gives 10. DecrementHealth has no
		// floor, so health can go below zero.
		health = Mathf.Min(health + amount, maxHealth);
	}
	
	public void DecrementHealth(int amount)
	{
		health -= amount;
	}
}
