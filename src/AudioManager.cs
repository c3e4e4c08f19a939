using UnityEngine;

// note: no sound device here; what would play is printed
public class AudioManager : MonoBehaviour
{
	/* === SINGLETON REQUIREMENTS === */
	private static AudioManager instance;
	
	public static AudioManager Instance { get { return instance; } }
	
	/* === MONOBEHAVIOUR METHODS === */
	public void Awake()
	{
		if (!instance)
		{
			instance = this;
		}
	}
	
	/* === PUBLIC METHODS === */
	public void PlayBgm(string name, bool loop, float volume, float fadeMs)
	{
		ConsoleLogger.Log("[AUDIO] BGM " + name + (loop ? " (loop)" : "") + " volume " + volume);
	}
	
	public void PlaySfx(string name)
	{
		ConsoleLogger.Log("[AUDIO] SFX " + name);
	}
}
