/*
 * Splash screen: the first Awake claims the shared instance, Start calls
 * LeanplumVariableManager.Init, and ToTitleScene loads TitleScene.
 */
using UnityEngine;

public class Splash : MonoBehaviour
{
	/* === SINGLETON REQUIREMENTS === */
	private static Splash instance;
	
	public static Splash Instance { get { return instance; } }
	
	/* === MONOBEHAVIOUR METHODS === */
	public void Awake()
	{
		if (!instance)
		{
			instance = this;
		}
	}
	
	public void Start()
	{
		LeanplumVariableManager.Instance.Init();
	}
	
	/* === PUBLIC METHODS === */
	public void ToTitleScene()
	{
		SceneManager.Instance.LoadScene("TitleScene");
	}
}
