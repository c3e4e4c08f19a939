/*
 * Runs the arcade duel: it spawns the player and an opponent from prefabs, decides on each fire
 * who is hit by comparing reaction times, and on a death either advances to the next round, lets
 * the player recover, or ends the game. The characters list, opponent and item are the shared
 * round state that NextRound, RemoveCharacter and newOpponent keep consistent. In a networked
 * match the player's shot is held in slow motion until the opponent's reaction arrives through
 * OnOpponentReactionMs, which then fires again. InitLeanplumConstants has to run before
 * newOpponent for the shield and resurrection rules to take effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoundManager : MonoBehaviour
{
	/* === CONSTANTS === */
	private const float WAIT_FOR_SHOT_SPEED = 0.1f;
	
	/* === PUBLIC PROPERTIES === */
	public GameObject PLAYER_PREFAB;
	public GameObject CPU_PREFAB;
	public GameObject SHIELD_CPU_PREFAB;
	public GameObject NETWORKED_PREFAB;
	public GameObject HEALTH_PACK_PREFAB;
	public float HEALTH_PACK_PROBABILITY;
	public GUIOpponentName OPPONENT_NAME;
	
	/* === PRIVATE PROPERTIES === */
	private int introduceShieldKillCount;
	private int introduceResurrectKillCount;
	private float shieldProbability;
	private float resurrectProbability;
	
	private PlayerCharacter player;
	private Character opponent;
	private Item item;
	/// <summary>
	/// Holds every character made by spawn, so that UpdateSpeed and NextRound reach each one;
	/// RemoveCharacter takes characters out.
	/// </summary>
	private List<Character> characters = new List<Character>();
	private bool waitingForShot = false;
	
	/* === SINGLETON REQUIREMENTS === */
	private static RoundManager instance;
	
	public static RoundManager Instance { get { return instance; } }
	
	/* === PUBLIC ACCESSORS === */
	public PlayerCharacter Player { get { return player; } }
	public List<Character> Characters { get { return characters; } }
	
	/* === MONOBEHAVIOUR METHODS === */
	public void Awake()
	{
		// Only the first RoundManager becomes the instance; a later one does not replace it.
		if (!instance)
		{
			instance = this;
		}
	}
	
	/* === PUBLIC METHODS === */
	public void InitLeanplumConstants(int introduceShieldKillCount, int introduceResurrectKillCount, float shieldProbability, float resurrectProbability)
	{
		this.introduceShieldKillCount = introduceShieldKillCount;
		this.introduceResurrectKillCount = introduceResurrectKillCount;
		this.shieldProbability = shieldProbability;
		this.resurrectProbability = resurrectProbability;
	}
	
	public void Init()
	{
		// The player is spawned first, so Characters[0] is the player and Characters[1] is the
		// CPU, which the tests rely on.
		player = (PlayerCharacter)spawn(PLAYER_PREFAB);
		opponent = spawn(CPU_PREFAB);
	}
	
	public void UpdateSpeed()
	{
		foreach (Character character in characters)
		{
			character.setAnimatorSpeed(SceneManager.GameSpeed);
		}
	}
	
	public void RemoveCharacter(Character character)
	{
		characters.Remove(character);
		// Clearing opponent lets the !opponent check in NextRound bring in a new one.
		if (character == opponent)
		{
			opponent = null;
		}
		if (character is NetworkedCharacter)
		{
			OPPONENT_NAME.Hide();
		}
	}
	
	public bool IsNetworkedMatch()
	{
		return opponent is NetworkedCharacter;
	}
	
	public void WaitForShot(bool wait)
	{
		waitingForShot = wait;
	}
	
	/// <summary>
	/// A shot from anyone but the player can only hit the player. The player's shot goes first to
	/// an item, then to the opponent, and otherwise a CPU opponent is told of the miss. Each target
	/// decides from the shooter's reaction time whether it is shootable.
	/// </summary>
	public void OnFire(Character shooter)
	{
		if (shooter != player)
		{
			if (player.IsShootable(shooter.ReactionMs))
			{
				hit(player);
			}
		}
		else if (item && item.IsShootable(player.ReactionMs))
		{
			item.Hit();
			// Hitting an item ends the round without a kill; NextRound runs once the wall has
			// closed.
			WallManager.Instance.DramaticClose(true, NextRound);
		}
		else if (opponent && opponent.IsShootable(player.ReactionMs))
		{
			hit(opponent);
		}
		else if (opponent is CPUCharacter)
		{
			((CPUCharacter)opponent).OnShotMiss(player.ReactionMs);
		}
	}
	
	public void OnCharacterDeath(Character character)
	{
		// A dead opponent is removed and the next round starts. A dead player recovers while
		// health remains, and otherwise the game is over.
		if (character != player)
		{
			character.Destroy();
			NextRound();
		}
		else if (PlayerMananger.Instance.Health > 0)
		{
			player.Recover();
		}
		else
		{
			GameManager.Instance.GameOver();
		}
	}
	
	public void OnResurrection(CPUCharacter cpu)
	{
		cpu.Resurrect();
	}
	
	public void NextRound()
	{
		// note: a duel ends the networked match
		if (GameManager.Instance.InNetworkMatch)
		{
			PhotonManager.Instance.CancelNetworkMatch();
		}
		if (IsNetworkedMatch())
		{
			opponent.Destroy();
		}
		
		// A pending challenger skips the reset and the new opponent; PrepareNetworkMatch takes
		// over the flow.
		if (GameManager.Instance.PendingArcadeChallenger)
		{
			GameManager.Instance.PrepareNetworkMatch();
			return;
		}
		
		foreach (Character character in characters)
		{
			character.Reset();
		}
		// A new opponent comes only when neither an opponent nor an item remains, so a health pack
		// that has not been shot stays for the next round.
		if (!opponent && !item)
		{
			newOpponent();
		}
		
		GameManager.Instance.Play();
	}
	
	public void StartNetworkMatch(string opponentName)
	{
		if (item)
		{
			Destroy(item.gameObject);
		}
		if (opponent)
		{
			opponent.Destroy();
		}
		
		player.Reset();
		opponent = spawn(NETWORKED_PREFAB);
		OPPONENT_NAME.Show(opponentName);
	}
	
	// the player's shot waits for the opponent's reaction to arrive
	public bool OnPlayerShootNetwork()
	{
		// Returns true when the shot has to wait for the opponent's reaction. The player's own
		// reaction is always sent first. If the opponent's reaction has already arrived
		// (ReactionMs > 0), the shot resolves at once; otherwise the game runs at 0.1 speed with
		// blur until OnOpponentReactionMs releases it.
		if (!IsNetworkedMatch())
		{
			return false;
		}
		
		PhotonManager.Instance.RpcRelay.SendReactionMs(player.ReactionMs);
		if (opponent.ReactionMs > 0)
		{
			return false;
		}
		
		WaitForShot(true);
		GameManager.Instance.SetGameSpeed(WAIT_FOR_SHOT_SPEED);
		ViewManager.Instance.StartBlur();
		return true;
	}
	
	public void OnOpponentReactionMs(float reactionMs)
	{
		if (!IsNetworkedMatch())
		{
			return;
		}
		
		((NetworkedCharacter)opponent).SetReactionMs(reactionMs, true);
		// When the player's shot was held, this restores normal speed, removes the blur and fires
		// the player's shot again.
		if (waitingForShot)
		{
			WaitForShot(false);
			GameManager.Instance.SetGameSpeed(1);
			ViewManager.Instance.StopBlur();
			player.Shoot();
		}
	}
	
	/* === PRIVATE METHODS === */
	private void hit(Character target)
	{
		// won is true when the target is not the player. PostMatch is told whether the match was
		// networked, whether it was won, and whether the CPU opponent will resurrect.
		bool won = target != player;
		CPUCharacter cpu = opponent as CPUCharacter;
		
		GUIGame.Instance.ShowReactionTime(player.ReactionMs, true);
		GUIGame.Instance.ShowReactionTime(opponent.ReactionMs, false);
		GameManager.Instance.PostMatch(IsNetworkedMatch(), won, true, cpu != null && cpu.WillResurrect);
		if (won)
		{
			GameManager.Instance.TutorialCleared = true;
		}
		
		target.Hit();
	}
	
	private void newOpponent()
	{
		int kills = PlayerMananger.Instance.TotalKills;
		// A health pack replaces the opponent for this round only when the player is below max
		// health; for example, with probability 0.25 a roll of 0.1 gives a pack.
		if (PlayerMananger.Instance.Health < PlayerMananger.Instance.MaxHealth && Random.value < HEALTH_PACK_PROBABILITY)
		{
			item = ((GameObject)Instantiate(HEALTH_PACK_PREFAB)).GetComponent<Item>();
			return;
		}
		
		// For example, with a shield threshold of 10 kills and shieldProbability 0.3, at 12 kills
		// a roll of 0.2 spawns a shield CPU. The resurrect roll is made separately with its own
		// threshold.
		bool shield = kills >= introduceShieldKillCount && Random.value < shieldProbability;
		CPUCharacter cpu = (CPUCharacter)spawn(shield ? SHIELD_CPU_PREFAB : CPU_PREFAB);
		cpu.SetWillResurrect(kills >= introduceResurrectKillCount && Random.value < resurrectProbability);
		opponent = cpu;
	}
	
	private Character spawn(GameObject prefab)
	{
		Character character = ((GameObject)Instantiate(prefab)).GetComponent<Character>();
		character.Init();
		// Matching the current game speed keeps a character spawned during slow motion in step
		// with the others.
		character.setAnimatorSpeed(SceneManager.GameSpeed);
		characters.Add(character);
		return character;
	}
}
