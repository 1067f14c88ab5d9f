/*
 * Keeps the object's local position inside per-axis limits. Each axis is clamped only when its
 * flag is set, and each axis is handled on its own.
 */
using UnityEngine;

[System.Serializable]
public class CameraLocalClamp : MonoBehaviour 
{
	public bool clampX;
	public float minX = -10f;
	public float maxX = 10f;

	public bool clampY;
	public float minY = -10f;
	public float maxY = 10f;
	
	public bool clampZ;
	public float minZ = -10f;
	public float maxZ = 10f;
	
	/// <summary>
	/// Runs after the Update calls, so a position moved earlier in the frame is pulled back before
	/// rendering. For example, with clampX set, a local x of -12 becomes minX (-10) and y and z
	/// stay as they were. If min is greater than max, the lower-bound check is made first and sets
	/// the value to min.
	/// </summary>
	public void LateUpdate()
	{
		if (clampX)
			if (transform.localPosition.x < minX) 
				transform.localPosition = new Vector3(minX,transform.localPosition.y,transform.localPosition.z);
			else if (transform.localPosition.x > maxX)
				transform.localPosition = new Vector3(maxX,transform.localPosition.y,transform.localPosition.z);
		if (clampY)
			if (transform.localPosition.y < minY)
				transform.localPosition = new Vector3(transform.localPosition.x,minY,transform.localPosition.z);
			else if (transform.localPosition.y > maxY)
				transform.localPosition = new Vector3(transform.localPosition.x,maxY,transform.localPosition.z);
		if (clampZ)
			if (transform.localPosition.z < minZ) 
				transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,minZ);
			else if (transform.localPosition.z > maxZ)
				transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,maxZ);				
	}
}
