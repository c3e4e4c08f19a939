using UnityEngine;

public class SceneManager
{
	/* === PRIVATE PROPERTIES === */
	private static float gameSpeed = 1;
	
	/* === SINGLETON REQUIREMENTS === */
	private static readonly SceneManager instance = new SceneManager();
	
	public static SceneManager Instance { get { return instance; } }
	
	/* === PUBLIC ACCESSORS === */
	// note: ms of this frame in game time (scaled by the game speed) and in real time
	public static float DtMs { get { return RtDtMs * gameSpeed; } }
	public static float RtDtMs { get { return Time.deltaTime * 1000; } }
	public static float GameSpeed { get { return gameSpeed; } }
	
	/* === PUBLIC METHODS === */
	public void SetSpeed(float speed)
	{
		gameSpeed = speed;
	}
	
	public void LoadScene(string name)
	{
		Application.LoadLevel(name);
	}
}
