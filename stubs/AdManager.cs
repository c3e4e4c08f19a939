// Stand-in for the ad service (not rebuilt): the icon strip is only printed.
using UnityEngine;

public class AdManager
{
	private static readonly AdManager instance = new AdManager();

	public static AdManager Instance { get { return instance; } }

	public void ShowIconStrip() { Debug.Log("[ADS] icon strip shown"); }

	public void HideIconStrip() { Debug.Log("[ADS] icon strip hidden"); }
}
