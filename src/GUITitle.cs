/*
 * Title screen handler: the start press loads ArcadeScene.
 */
using UnityEngine;

public class GUITitle : MonoBehaviour {

	public void OnPressedStart()
	{
		SceneManager.Instance.LoadScene("ArcadeScene");
	}
}
