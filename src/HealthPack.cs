/*
 * A shootable item that adds one health when hit and can only be shot while IDLE.
 */
using UnityEngine;

public class HealthPack : Item
{
	public HealthPack()
		: base()
	{
	}
	
	public override void Hit()
	{
		base.Hit();
		PlayerMananger.Instance.IncrementHealth(1);
	}
	
	public override bool IsShootable(float reactionMs)
	{
		if (isInState(State.IDLE)) // handles Hit state
		{
			return true;
		}
		
		return false;
	}
}
