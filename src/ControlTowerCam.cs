/*
 * Keeps this holder in place, turns it to face the airplane, and moves a child pivot to sit behind
 * the target.
 */
using UnityEngine;
using System.Collections;

// CONTROL TOWER SIMULATOR - Head Turning Only (Camera Holder Doesn't Change Position)
[System.Serializable]
public class ControlTowerCam : MonoBehaviour {

	public Transform target;
	public static Transform pivot;
	public float pivotDistance = 25.0f;
		
	IEnumerator Start () {
		while (PlaneBody.com == null) yield return null;
		if (GameObject.Find("AIRPLANE") != null) target = GameObject.Find("AIRPLANE").transform;
		// The last non-null child wins, and since pivot is static every instance shares it.
		foreach (Transform child in transform) {
			if (child) {
				pivot = child;
			}
		}
	}
	
	void FixedUpdate ()
	{
		if (target != null && pivot)
		{
			transform.LookAt(target);
			// Pivot
			pivot.position = target.position;
			// Translate works in the pivot's own space, so this steps pivotDistance back along the
			// pivot's forward.
			pivot.Translate(-Vector3.forward * pivotDistance);
		}
	}
}
