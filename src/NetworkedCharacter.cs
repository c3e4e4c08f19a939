/*
 * Plays the remote opponent, whose shot timing comes from a reaction time received over the
 * network rather than from local AI. SetReactionMs and NotifyWallState schedule a shot relative to
 * the moment the wall opened. Reset allows a new reaction to be accepted.
 */
using UnityEngine;
using System.Collections;

public class NetworkedCharacter : Character
{
	private bool reactionMsSet = false;
	
	public override void Update()
	{
		base.Update();
		
		// Death is reported once the dying animation finishes during post-match.
		if (GameManager.Instance.IsPostMatch() && hasChangedFromState(AnimState.DYING))
		{
			RoundManager.Instance.OnCharacterDeath(this);
		}
	}
	
	public override void Reset()
	{
		reactionMsSet = false;
		base.Reset();
	}
	
	public override bool IsShootable(float reactionMs)
	{
		// An idle character can always be shot; otherwise the shooter must react at or before this
		// character's reaction time.
		if (isInState(AnimState.IDLE)) // handles Hit state
		{
			return true;
		}
		
		if (this.reactionMs >= reactionMs)
		{
			return true;
		}
		
		return false;
	}
	
	public void SetReactionMs(float reactionMs, bool process)
	{
		// With process false, the value is only stored. With process true, only the first value
		// after Reset counts.
		if (!process)
		{
			this.reactionMs = reactionMs;
		}
		else if (!reactionMsSet)
		{
			this.reactionMs = reactionMs;
			reactionMsSet = true;
			
			if (WallManager.Instance.IsOpen())
			{
				float wallMs = WallManager.Instance.MsElapsed();
				// If the wall is already open, the remaining wait is subtracted: a reaction of 300
				// ms with the wall open for 120 ms waits 180 ms; if the wall has been open for at
				// least 300 ms, the character fires at once.
				if (wallMs >= reactionMs)
				{
					Shoot();
				}
				else
				{
					float ms = reactionMs - wallMs;
					StartCoroutine(reactCoroutine(ms));
				}
			}
		}
	}
	
	public override void NotifyWallState(bool open)
	{
		// Without a received reaction, any stale value is cleared; with one, opening the wall
		// schedules the full delay.
		if (!reactionMsSet)
		{
			reactionMs = 0;
		}
		
		if (open && reactionMsSet)
		{
			StartCoroutine(reactCoroutine(reactionMs));
		}
	}

	public override void Fire()
	{
		base.Fire();
		
		RoundManager.Instance.OnFire(this);
	}
	
	public override void Hit()
	{
		// Being hit counts as a kill and one point of health for the local player.
		shake(0.35f, 400);
		PlayerMananger.Instance.IncrementKills(true);
		PlayerMananger.Instance.IncrementHealth(1);
		base.Hit();
	}
}
