using UnityEngine;
using System.Collections;

public class ShieldCPUCharacter : BasicCPUCharacter
{
	// blocks for a while, then lowers the shield and reacts as a plain CPU
	public override void React()
	{
		Block();
		StartCoroutine(lowerShieldCoroutine(CPUReactionLevels.GetShieldBlockMs()));
	}
	
	public override void OnShotMiss(float reactionMs)
	{
		base.OnShotMiss(reactionMs);
		Deflect();
	}
	
	/* === PRIVATE METHODS === */
	private IEnumerator lowerShieldCoroutine(float ms)
	{
		float t = 0;
		while (t < ms)
		{
			t += SceneManager.DtMs;
			if (!GameManager.Instance.IsUpdatable())
			{
				yield break;
			}
			yield return null;
		}
		
		Idle();
		RoundManager.Instance.Player.NotifyCPUTargetable();
		base.React();
	}
}
