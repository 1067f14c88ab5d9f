/*
 * Copies the scene's ambient light into the sibling CloudsToy component's colors, as chosen by the
 * public flags. Awake publishes the instance through com, Start caches the component, and
 * LateUpdate applies the colors after each frame's updates.
 */
using System;
using UnityEngine;

[Serializable]
public class CloudsToyCloudsBridge : MonoBehaviour
{
	// Fields
	
	[NonSerialized]
	public static CloudsToyCloudsBridge com;
	
	private CloudsToy ct;
	public bool setCloudColorToAmbient;
	public bool setMainColorToAmbient = true;
	public bool setSecondaryColorToAmbient;
	public bool setSecondaryColorToHalfAmbient = true;
	public int maxCloudMultiplier = 1;
	
	// Methods
	
	public virtual void Awake()
	{
		com = this;
	}
	
	public virtual void Start()
	{
		if (GetComponent(typeof(CloudsToy)) != null) {ct = (CloudsToy)GetComponent(typeof(CloudsToy));}
	}
	
	public virtual void LateUpdate()
	{
		// Only CloudColor is compared, so while it differs from ambient the chosen colors are
		// rewritten every frame. With both secondary flags on, half ambient wins because it is
		// assigned last.
		if (ct.CloudColor != RenderSettings.ambientLight) {if (setCloudColorToAmbient) {ct.CloudColor = RenderSettings.ambientLight;} if (setMainColorToAmbient) {ct.MainColor = RenderSettings.ambientLight;} if (setSecondaryColorToAmbient) {ct.SecondColor = RenderSettings.ambientLight;} if (setSecondaryColorToHalfAmbient) {ct.SecondColor = RenderSettings.ambientLight * 0.5f;};}
	}
}
