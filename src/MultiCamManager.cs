/*
 * Keeps a child camera's field of view matched to its parent camera and picks which cameras
 * render. The map view turns both off. Cockpit mode uses the cockpit layer mask and turns on the
 * child camera. Any other mode uses the normal mask with the child camera off.
 */
using UnityEngine;

[System.Serializable]
public class MultiCamManager : MonoBehaviour 
{
	private Camera mainCam;
	private Camera cam;
	public LayerMask mainCamLayers;
	public LayerMask mainCamLayersCockpit;
	
	void Start () 
	{
		// This assumes the object has a parent; the camera is taken from that parent.
		if (transform.parent.GetComponent<Camera>() != null) mainCam = transform.parent.GetComponent<Camera>();
		if (GetComponent<Camera>() != null) cam = GetComponent<Camera>();
	}
	
	void LateUpdate () 
	{
		if (cam != null && mainCam != null) cam.fieldOfView = mainCam.fieldOfView;
		// From here on mainCam, cam and CameraController.cc are used without null checks.
		if (InputGUI.showingMap) 
		{
			mainCam.enabled = false;
			cam.enabled = false;
		}
		else if (CameraController.cc.cameraMode == CameraMode.Cockpit) 
		{
			mainCam.cullingMask = mainCamLayersCockpit;
			if (!mainCam.enabled) mainCam.enabled = true;
			cam.enabled = true;
		}
		else 
		{
			mainCam.cullingMask = mainCamLayers;
			if (!mainCam.enabled) mainCam.enabled = true;
			cam.enabled = false;
		}
	}
}
