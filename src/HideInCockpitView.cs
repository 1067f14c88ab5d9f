/*
 * Hides this object's MeshRenderer while the camera controller is in cockpit mode and shows it
 * otherwise.
 */
using UnityEngine;

[System.Serializable]
public class HideInCockpitView : MonoBehaviour 
{
	private MeshRenderer mr;

	void Start ()
	{
		if (GetComponent<MeshRenderer>() != null) mr = GetComponent<MeshRenderer>();
	}

	void FixedUpdate () 
	{
		if (mr != null)
		{
			if (CameraController.cc != null && CameraController.cc.cameraMode == CameraMode.Cockpit) mr.enabled = false;
			else mr.enabled = true;
		}
	}
}
