/*
 * Sets per-layer culling distances on the camera named "Main Camera" and turns lens flares on
 * layer 25 on or off by their distance from the player's plane. Start polls once per frame until
 * that camera exists and then applies the distances. It caches the layer-25 flares once, waits for
 * PlaneBody.com, and then schedules the repeating flare check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CameraLayerCulling : MonoBehaviour {
	
	private Camera mainCamera;
	public bool useSphericalLayerCulling = true;
	public float terrainCullingDistance = 3000.0f;
	public float furthestCullingDistance = 1000.0f;
	public float farCullingDistance = 800.0f;
	public float mediumCullingDistance = 600.0f;
	public float closeCullingDistance = 400.0f;
	public float roadCullingDistance = 1000.0f;
	public float cloudToyCullingDistance = 10000.0f;
	public float waterCullingDistance = 30000.0f;
	public float buildingCullingDistance = 1000.0f;
	public float runwayFlaresCullingDistance = 2000.0f;
	/// <summary>
	/// Filled once in Start, so flares created later are never toggled.
	/// </summary>
	public LensFlare[] cachedFlares;
	
	private Transform plane;
	
	IEnumerator Start () {
		
		// LayerCulling Setup
		while (GameObject.Find("Main Camera") == null) yield return null;
		if (GameObject.Find("Main Camera") != null && GameObject.Find("Main Camera").GetComponent<Camera>() != null) {
			mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
			SetupCullDistances(mainCamera);
			Debug.Log("CAMERA LAYER CULLING: Setup Complete.");
		}
		
		// RunwayFlare Culling Setup
		LensFlare[] allCachedFlares = FindObjectsOfType<LensFlare>();
		List<LensFlare> arrFlares = new List<LensFlare>();
		arrFlares.Clear();
		// Layer 25 matches the dist[25] runway-flare entry in SetupCullDistances.
		foreach (LensFlare fl in allCachedFlares) if (fl != null) if (fl.gameObject.layer == 25) arrFlares.Add(fl);
		cachedFlares = arrFlares.ToArray();
		
		// Wait For Player To Spawn
		while (PlaneBody.com == null) yield return null;
		plane = PlaneBody.com.transform;
		// Begins at once and repeats every 0.05 seconds; FixFlares relies on plane being set just
		// before this.
		InvokeRepeating("RunwayFlares", 0, 0.05f);
	}
	
	public void RunwayFlares () {
		StopCoroutine("FixFlares");
		StartCoroutine("FixFlares");
	}
	
	public void FixFlares () {
		if (mainCamera != null) {
			foreach (LensFlare cf in cachedFlares) {
				if (cf != null) {
					// The comparison is strict: with the default 2000, a flare 1999 units away is
					// enabled and one at 2000 is disabled.
					if (Vector3.Distance(plane.position, cf.gameObject.transform.position) < runwayFlaresCullingDistance) cf.enabled = true;
					else cf.enabled = false;
				}
			}
		}
	}
	
	public void SetupCullDistances (Camera c) {
		float multiplier = 1.0f;
		float[] dist;
		// Unity expects one entry for each of the 32 layers; layers left at 0 use the camera's far
		// clip plane.
		dist = new float[32];
		dist[14] = terrainCullingDistance * multiplier; // Terrain
		dist[26] = terrainCullingDistance * multiplier;
		dist[15] = furthestCullingDistance * multiplier;
		dist[16] = farCullingDistance * multiplier;
		dist[17] = mediumCullingDistance * multiplier;
		dist[18] = closeCullingDistance * multiplier;
		dist[19] = roadCullingDistance * multiplier; // Roads
		dist[22] = cloudToyCullingDistance * multiplier; // CloudToy
		dist[4] = waterCullingDistance * multiplier; // Water
		dist[24] = buildingCullingDistance * multiplier; // Buildings
		dist[25] = runwayFlaresCullingDistance * multiplier; // Runway Flares
		c.layerCullDistances = dist;
		// When true, culling uses true distance from the camera; when false, it uses depth along
		// the view direction.
		c.layerCullSpherical = useSphericalLayerCulling;
	}
}
