/*
 * Eases the local height toward flyingOffset each frame, but only if an object named "AIRPLANE"
 * was found at start.
 */
using UnityEngine;

[System.Serializable]
public class CameraOffset : MonoBehaviour {

	private Transform thePlane;
	public float speed = 1.0f;
	public float flyingOffset = 2.5f;
	
	void Start () 
	{
		if (GameObject.Find("AIRPLANE") != null) thePlane = GameObject.Find("AIRPLANE").transform;
	}

	void LateUpdate () 
	{
		if (thePlane != null)
		{
			// The factor is clamped to 1; for example, y 0, speed 1 and a 0.02 s frame give 0.05.
			float newFlyingPos = Mathf.Lerp(transform.localPosition.y, flyingOffset, Time.deltaTime * speed);
			transform.localPosition = new Vector3(transform.localPosition.x, newFlyingPos, transform.localPosition.z);
		}
	}
}
