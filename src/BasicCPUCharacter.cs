using UnityEngine;

public class BasicCPUCharacter : CPUCharacter
{
	// shoots after its reaction time, if still idle
	public override void React()
	{
		reactionMs = CPUReactionLevels.GetReactionMs(PlayerMananger.Instance.TotalKills);
		StartCoroutine(reactCoroutine(reactionMs));
	}
}
