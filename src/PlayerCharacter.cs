/*
 * Player-controlled combatant. A touch press shoots while idle. A reaction timer counts
 * milliseconds from the wall opening, or from a CPU becoming targetable, until the player's first
 * shot. After the match it reports its own death and starts the next round once recovery ends.
 */
using UnityEngine;

public class PlayerCharacter : Character
{
	private bool countingReactionMs = false;
	
	public override void Update()
	{
		base.Update();
		
		if (GameManager.Instance.IsPostMatch())
		{
			// The else-if means at most one of these reports happens per frame.
			if (hasChangedFromState(AnimState.DYING))
			{
				RoundManager.Instance.OnCharacterDeath(this);
			}
			else if (hasChangedFromState(AnimState.RECOVERING))
			{
				playedDirt = false;
				RoundManager.Instance.NextRound();
			}
			
			// During the post-match phase the timer and touch input are both skipped.
			return;
		}
		
		if (!GameManager.Instance.IsUpdatable())
		{
			return;
		}
		
		if (countingReactionMs)
		{
			reactionMs += SceneManager.DtMs;
		}
		
		if (TouchManager.Instance.Pressed)
		{
			// handles Hit state
			if (isInState(AnimState.IDLE))
			{
				Shoot();
			}
		}
	}
	
	public override void Reset()
	{
		countingReactionMs = false;
		base.Reset();
	}
	
	public override bool IsShootable(float reactionMs)
	{
		if (isInState(AnimState.IDLE)) // handles Hit state
		{
			return true;
		}
		
		// Strict comparison: a player at 300 ms against an argument of 300 is not shootable.
		if (this.reactionMs > reactionMs)
		{
			return true;
		}
		
		return false;
	}
	
	public override void NotifyWallState(bool open)
	{
		base.NotifyWallState(open);
		countingReactionMs = open;
	}
	
	public void NotifyCPUTargetable()
	{
		// intentionally reset timer for whiffing
		reactionMs = 0;
		countingReactionMs = true;
	}
	
	public override void Shoot()
	{
		// note: do this in the Player's Shoot method so it takes priority over the CPU's Shoot method
		if (countingReactionMs)
		{
			// Only the first shot after the timer starts stops it. If the wall is open and
			// OnPlayerShootNetwork returns true, the local shoot animation is not started.
			countingReactionMs = false;
			
			if (WallManager.Instance.IsOpen() && RoundManager.Instance.OnPlayerShootNetwork())
			{
				return;
			}
		}
		
		base.Shoot();
	}
	
	public override void Fire()
	{
		base.Fire();
		
		// Shots fired while the wall is closed play their effects but are not reported to the
		// round.
		if (WallManager.Instance.IsOpen())
		{
			RoundManager.Instance.OnFire(this);
		}
	}
	
	public override void Hit()
	{
		PlayerMananger.Instance.DecrementHealth(1);
		shake(0.2f, 400);
		ViewManager.Instance.ShakeCamera(0.3f, 400);
		base.Hit();
	}
}
