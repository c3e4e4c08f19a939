/*
 * Each frame, this pins the object's height to 0.01 above the root's height at Start, while x and
 * z follow the parent.
 */
using UnityEngine;

public class CharacterShadow : MonoBehaviour 
{
	private float fixedY;
	private Transform rootTr;
	
	public void Start()
	{
		rootTr = transform;
		fixedY = transform.root.position.y + 0.01f;
		rootTr.position = new Vector3(rootTr.position.x, fixedY, rootTr.position.z);
	}
	
	public void Update()
	{
		rootTr.position = new Vector3(rootTr.position.x, fixedY, rootTr.position.z);
	}
}
