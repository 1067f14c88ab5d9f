/*
 * Checks twice a second whether the plane has left the rectangle covered by this object's
 * renderer, and if so moves it back according to that side's mode. Awake disables tracking and
 * StartTracking re-enables it two seconds later. Start waits for PlaneBody.com and caches the
 * plane and components. It then schedules TrackPlane, which passes the crossed side, its mode and
 * its level name to NavigationAction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class MapBounds : MonoBehaviour
{
	// Fields
	
	[NonSerialized]
	public static MapBounds com;
	
	public bool trackBounds;
	private BoxCollider bc;
	private Transform plane;
	private Transform t;
	private Renderer r;
	private Vector3 tPos;
	private Vector3 tExtents;
	/// <summary>
	/// By default each side wraps to the opposite one, so leaving past the left edge puts the plane
	/// near the right edge.
	/// </summary>
	public MapBoundNavigation leftWrapMode = MapBoundNavigation.WrapRight;
	public MapBoundNavigation rightWrapMode = MapBoundNavigation.WrapLeft;
	public MapBoundNavigation topWrapMode = MapBoundNavigation.WrapBottom;
	public MapBoundNavigation bottomWrapMode = MapBoundNavigation.WrapTop;
	public String leftLevelToLoad = String.Empty;
	public String rightLevelToLoad = String.Empty;
	public String topLevelToLoad = String.Empty;
	public String bottomLevelToLoad = String.Empty;
	public bool useMinimumHeightWrap = true;
	public float minimumHeightPosition = 500;
	
	// Methods
	
	public virtual void Awake()
	{
		com = this;
		trackBounds = false;
	}
	
	public virtual IEnumerator StartTracking()
	{
		// For the first two seconds TrackPlane does nothing, even if the plane starts outside the
		// bounds.
		yield return new WaitForSeconds(2);
		trackBounds = true;
	}
	
	public virtual IEnumerator Start()
	{
		StartCoroutine(StartTracking());
		t = transform;
		r = (Renderer)GetComponent(typeof(Renderer));
		if (bc == null && GetComponent(typeof(BoxCollider)) != null) {bc = (BoxCollider)GetComponent(typeof(BoxCollider));}
		while (PlaneBody.com == null) {yield return null;}
		if (PlaneBody.com != null) {plane = PlaneBody.com.transform;}
		InvokeRepeating("TrackPlane", 0.5f, 0.5f);
		// Only logs a warning; the check runs once, after the plane is found.
		if (t.parent != null && t.parent.localScale != Vector3.one) {Debug.Log("MAP BOUNDS: The parent object of the map bounds is not scaled (1,1,1), this may cause problems!");}
	}
	
	public virtual void TrackPlane()
	{
		// Bounds are re-read on every call, so a moved or resized renderer takes effect. X and z
		// are tested separately, so leaving past a corner triggers two actions. For example, with
		// center x 0 and extent 1000, a plane at x -1001 is too far left.
		if (plane != null && trackBounds) {tPos = r.bounds.center;tExtents = r.bounds.extents;if (!(plane.position.x >= tPos.x - tExtents.x)) {UnityEngine.Debug.Log("MAP BOUNDS: Plane is too far left!");NavigationAction(MapBoundsTriggeredFrom.Left, leftWrapMode, leftLevelToLoad);} else if (!(plane.position.x <= tPos.x + tExtents.x)) {UnityEngine.Debug.Log("MAP BOUNDS: Plane is too far right!");NavigationAction(MapBoundsTriggeredFrom.Right, rightWrapMode, rightLevelToLoad);}if (!(plane.position.z >= tPos.z - tExtents.z)) {UnityEngine.Debug.Log("MAP BOUNDS: Plane is too far down!");NavigationAction(MapBoundsTriggeredFrom.Bottom, bottomWrapMode, bottomLevelToLoad);} else if (!(plane.position.z <= tPos.z + tExtents.z)) {UnityEngine.Debug.Log("MAP BOUNDS: Plane is too far up!");NavigationAction(MapBoundsTriggeredFrom.Top, topWrapMode, topLevelToLoad);};}
	}
	
	public virtual void NavigationAction(MapBoundsTriggeredFrom triggeredFrom, MapBoundNavigation action, String levelToLoad)
	{
		UnityEngine.Debug.Log("MAP BOUNDS: NAVIGATION ACTION -Triggered From: " + triggeredFrom.ToString());
		// A wrap places the plane 25 units inside the target edge and changes only that one
		// coordinate; with center 0 and extent 1000, WrapRight sets x to 975. The minimum height
		// is applied after any action, LoadNewLevel included.
		if (plane != null) {if (action == MapBoundNavigation.WrapLeft) {Vector3 wrappedPosition = plane.position;wrappedPosition.x = tPos.x - tExtents.x + 25;plane.position = wrappedPosition;} else if (action == MapBoundNavigation.WrapRight) {Vector3 wrappedPosition = plane.position;wrappedPosition.x = tPos.x + tExtents.x - 25;plane.position = wrappedPosition;} else if (action == MapBoundNavigation.WrapBottom) {Vector3 wrappedPosition = plane.position;wrappedPosition.z = tPos.z - tExtents.z + 25;plane.position = wrappedPosition;} else if (action == MapBoundNavigation.WrapTop) {Vector3 wrappedPosition = plane.position;wrappedPosition.z = tPos.z + tExtents.z - 25;plane.position = wrappedPosition;} else if (action == MapBoundNavigation.LoadNewLevel) {UnityEngine.Debug.Log("MAP BOUNDS - Load New Level: " + levelToLoad);UnityEngine.Debug.Log("MAP BOUNDS ** THIS IS NOT IMPLEMENTED YET!");}if (useMinimumHeightWrap) {if (!(plane.position.y >= minimumHeightPosition)) {Vector3 raisedPosition = plane.position;raisedPosition.y = minimumHeightPosition;plane.position = raisedPosition;}};}
	}
}
