/*
 * Drives a top-down map camera that pans and zooms from axis or touch input, shows a marker at the
 * plane's position and heading, and clamps the view inside a bounds mesh. Start waits for
 * PlaneBody.com, then caches the plane, the camera and the renderer of "_MapBounds". It hides that
 * renderer and disables the camera. DoMap performs one input step and calls KeepInBounds.
 * FindPlaneCoroutine recenters on the plane. Awake also caches every TileStream in the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Map : MonoBehaviour
{
	// Fields
	
	[NonSerialized]
	public static Map com;
	
	public Camera cam;
	private Transform plane;
	private MeshRenderer map;
	public Transform planeMiniMap;
	private float x;
	private float y;
	private float z;
	private Vector2 curDist = Vector2.zero;
	private Vector2 prevDist = Vector2.zero;
	private float touchDelta;
	private float boundsLeftX;
	private float boundsRightX;
	private float boundsTopY;
	private float boundsBottomY;
	private float navigationBuffer = 300;
	private float camBoundsLeftX;
	private float camBoundsRightX;
	private float camBoundsTopY;
	private float camBoundsBottomY;
	public float setupEdgeXBuffer = 2000;
	public float setupEdgeYBuffer = 640;
	private float cameraEdgeXBuffer = 2000;
	private float cameraEdgeYBuffer = 1000;
	private float zoomMultiplier = 1;
	public TileStream[] tileStreams;
	
	// Methods
	
	public virtual void Awake()
	{
		com = this;
		CacheAllTileStreams();
	}
	
	public virtual void CacheAllTileStreams()
	{
		// Gathered once in Awake, so TileStreams created later are missed unless this is called
		// again.
		tileStreams = (TileStream[])UnityEngine.Object.FindObjectsOfType(typeof(TileStream));
	}
	
	public virtual IEnumerator Start()
	{
		// Polls once per frame until the plane exists.
		while (PlaneBody.com == null) {yield return null;}
		if (PlaneBody.com != null) {plane = PlaneBody.com.transform;if (planeMiniMap != null) {planeMiniMap.parent = null;}if (GetComponent(typeof(Camera)) != null) {cam = (Camera)GetComponent(typeof(Camera));}if (UnityEngine.GameObject.Find("_MapBounds") != null && UnityEngine.GameObject.Find("_MapBounds").GetComponent(typeof(MeshRenderer)) != null) {map = (MeshRenderer)UnityEngine.GameObject.Find("_MapBounds").GetComponent(typeof(MeshRenderer));map.enabled = false;}if (cam != null) {cam.enabled = false;}}
	}
	
	public virtual void DoMap()
	{
		// Axis input takes priority over touch. A one-finger drag pans by the touch delta. A
		// two-finger pinch zooms by the change in finger distance: fingers moving from 100 to 130
		// pixels apart give z = 30. Vertical input moves the camera along world z. Orthographic
		// size stays negative, between -1000 and -250. The marker is lifted to height 300 and
		// turned to the compass heading.
		if (plane != null && planeMiniMap != null && cam != null) {if (cInput.GetAxis("Aileron") != 0 || cInput.GetAxis("Elevator") != 0 || cInput.GetAxis("Camera Zoom") != 0) {x = cInput.GetAxis("Aileron") * -200;y = cInput.GetAxis("Elevator") * 200;z = cInput.GetAxis("Camera Zoom") * 50;} else if (UnityEngine.Input.touchCount > 0) {if (UnityEngine.Input.touchCount == 1 && UnityEngine.Input.GetTouch(0).phase == TouchPhase.Moved) {x = UnityEngine.Input.GetTouch(0).deltaPosition.x;y = UnityEngine.Input.GetTouch(0).deltaPosition.y;} else if (UnityEngine.Input.touchCount == 2 && (UnityEngine.Input.GetTouch(0).phase == TouchPhase.Moved || UnityEngine.Input.GetTouch(1).phase == TouchPhase.Moved)) {curDist = UnityEngine.Input.GetTouch(0).position - UnityEngine.Input.GetTouch(1).position;prevDist = UnityEngine.Input.GetTouch(0).position - UnityEngine.Input.GetTouch(0).deltaPosition - (UnityEngine.Input.GetTouch(1).position - UnityEngine.Input.GetTouch(1).deltaPosition);touchDelta = curDist.magnitude - prevDist.magnitude;x = 0;y = 0;z = touchDelta;} else {x = 0;y = 0;z = 0;}} else {x = 0;y = 0;z = 0;}planeMiniMap.position = plane.position;Vector3 miniMapPosition = planeMiniMap.position;miniMapPosition.y = 300;planeMiniMap.position = miniMapPosition;if (PlaneBody.com != null) {Vector3 miniMapAngles = planeMiniMap.localEulerAngles;miniMapAngles.y = PlaneBody.com.metrics.compass;planeMiniMap.localEulerAngles = miniMapAngles;}Vector3 xPosition = transform.position;xPosition.x += x;transform.position = xPosition;Vector3 zPosition = transform.position;zPosition.z += y;transform.position = zPosition;cam.orthographicSize = Mathf.Clamp(cam.orthographicSize + z, -1000, -250);KeepInBounds();}
	}
	
	public virtual void KeepInBounds()
	{
		// Edge buffers scale with zoom. At size -1000 the multiplier is 1, giving buffers of 2000
		// on x and 640 on z; at -500 they halve to 1000 and 320, letting a closer view pan nearer
		// the edges. If the map is narrower than both buffers together, the left and top limits
		// win, because each axis clamps only once.
		if (map != null && cam != null) {boundsLeftX = map.bounds.min.x + navigationBuffer;boundsRightX = map.bounds.max.x - navigationBuffer;boundsTopY = map.bounds.max.z - navigationBuffer;boundsBottomY = map.bounds.min.z + navigationBuffer;zoomMultiplier = cam.orthographicSize / -1000;cameraEdgeXBuffer = setupEdgeXBuffer * zoomMultiplier;cameraEdgeYBuffer = setupEdgeYBuffer * zoomMultiplier;camBoundsLeftX = map.bounds.min.x + cameraEdgeXBuffer;camBoundsRightX = map.bounds.max.x - cameraEdgeXBuffer;camBoundsTopY = map.bounds.max.z - cameraEdgeYBuffer;camBoundsBottomY = map.bounds.min.z + cameraEdgeYBuffer;if (!(transform.position.x >= camBoundsLeftX)) {Vector3 clampedPosition = transform.position;clampedPosition.x = camBoundsLeftX;transform.position = clampedPosition;} else if (!(transform.position.x <= camBoundsRightX)) {Vector3 clampedPosition = transform.position;clampedPosition.x = camBoundsRightX;transform.position = clampedPosition;}if (!(transform.position.z <= camBoundsTopY)) {Vector3 clampedPosition = transform.position;clampedPosition.z = camBoundsTopY;transform.position = clampedPosition;} else if (!(transform.position.z >= camBoundsBottomY)) {Vector3 clampedPosition = transform.position;clampedPosition.z = camBoundsBottomY;transform.position = clampedPosition;}}
	}
	
	public virtual void FindPlane()
	{
		StopCoroutine("FindPlaneCoroutine");
		StartCoroutine("FindPlaneCoroutine");
	}
	
	public virtual void FindPlaneCoroutine()
	{
		// Centers the camera on the plane's x and z and resets the zoom to -500, half the widest
		// size. It then clamps, so centering near an edge still keeps the view inside the map.
		if (map != null && cam != null && plane != null) {Vector3 camPosition = cam.transform.position;camPosition.x = plane.position.x;cam.transform.position = camPosition;camPosition = cam.transform.position;camPosition.z = plane.position.z;cam.transform.position = camPosition;cam.orthographicSize = -500;KeepInBounds();}
	}
}
