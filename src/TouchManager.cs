using UnityEngine;

/// <summary>
/// Treats a left mouse button press as a tap. Pressed is true only on the frame of the press.
/// </summary>
public class TouchManager
{
	/* === SINGLETON REQUIREMENTS === */
	private static readonly TouchManager instance = new TouchManager();
	
	public static TouchManager Instance { get { return instance; } }
	
	/* === PUBLIC ACCESSORS === */
	// the tap of this frame
	public bool Pressed { get { return Input.GetMouseButtonDown(0); } }
}
