using UnityEngine;

public abstract class Item : MonoBehaviour
{
	/* === CONSTANTS === */
	protected enum State
	{
		IDLE,
		HIT
	}
	
	/* === PROTECTED PROPERTIES === */
	protected State state = State.IDLE;
	
	/* === PUBLIC METHODS === */
	// the item is used up
	public virtual void Hit()
	{
		state = State.HIT;
		AudioManager.Instance.PlaySfx("ItemHit");
		Destroy(gameObject);
	}
	
	/* === INTERFACE METHODS === */
	public abstract bool IsShootable(float reactionMs);
	
	/* === PROTECTED METHODS === */
	protected bool isInState(State state)
	{
		return this.state == state;
	}
}
