/*
 * Computer-controlled opponent built on Character. It shoots back when the wall opens and reports
 * firing, kills and deaths to the round and player managers. It can be flagged to come back after
 * dying. After the match, Update watches the animator's sampled state changes to report a death or
 * a resurrection, and to resume play once a resurrected character leaves DEAD.
 */
using UnityEngine;

public abstract class CPUCharacter : Character
{
	/* === PROTECTED PROPERTIES === */
	protected bool willResurrect = false;
	protected bool hasResurrected = false;
	protected bool missed = false;
	
	/* === CONSTRUCTORS === */
	protected CPUCharacter()
		: base()
	{
	}
	
	/* === PUBLIC ACCESSORS === */
	public bool WillResurrect { get { return willResurrect; } }
	
	/* === PUBLIC METHODS === */
	public override void Update()
	{
		base.Update();
		
		if (GameManager.Instance.IsPostMatch())
		{
			// Whether the end of DYING counts as a resurrection or a real death depends on
			// willResurrect at the frame the state is left.
			if (hasChangedFromState(AnimState.DYING))
			{
				if (willResurrect)
				{
					RoundManager.Instance.OnResurrection(this);
				}
				else
				{
					RoundManager.Instance.OnCharacterDeath(this);
				}
			}
			
			// hasResurrected is set by Resurrect and is not cleared in this class, so this runs on
			// every later exit from DEAD. willResurrect is cleared so that the next death counts
			// normally.
			if (hasResurrected && hasChangedFromState(AnimState.DEAD))
			{
				GameManager.Instance.Play();
				willResurrect = false;
			}
		}
	}
	
	public void SetWillResurrect(bool willResurrect)
	{
		this.willResurrect = willResurrect;
	}
	
	public override bool IsShootable(float reactionMs)
	{
		if (isInState(AnimState.IDLE)) // handles Hit state
		{
			return true;
		}
		
		// The >= lets a tie favour the shot at this character: a CPU at 300 ms against an argument
		// of 300 is shootable, where PlayerCharacter's strict > would say no.
		if (this.reactionMs >= reactionMs)
		{
			return true;
		}
		
		return false;
	}
	
	public override void NotifyWallState(bool open)
	{
		base.NotifyWallState(open);
		
		if (open)
		{
			React();
		}
	}
	
	public override void Fire()
	{
		base.Fire();
		
		RoundManager.Instance.OnFire(this);
	}
	
	public override void Hit()
	{
		shake(0.35f, 400);
		// While a resurrection is pending, only the on-screen counter moves and the real kill is
		// not added here.
		if (willResurrect)
		{
			// player gets kill point later, post game/target destroy
			GUIGame.Instance.FakeKillCounter();
		}
		else
		{
			PlayerMananger.Instance.IncrementKills(false);
		}
		
		base.Hit();
	}
	
	public virtual void OnShotMiss(float reactionMs)
	{
		missed = true;
	}
	
	/// <summary>
	/// Clears the reaction timer, the miss flag and the dirt flag so the next GroundImpact plays
	/// its effect again.
	/// </summary>
	public virtual void Resurrect()
	{
		Idle();
		missed = false;
		reactionMs = 0;
		willResurrect = false;
		hasResurrected = true;
		playedDirt = false;
	}
	
	/* === ABSTRACT === */
	public abstract void React();
}
