using System;
using UnityEngine;

public enum CameraMode
{
	Chase,
	Cockpit
}

/// <summary>
/// Holds the flight camera's current view mode for the scripts that follow it.
/// </summary>
[Serializable]
public class CameraController : MonoBehaviour
{
	// Fields
	
	[NonSerialized]
	public static CameraController cc;
	
	public CameraMode cameraMode;
	
	// Methods
	
	public virtual void Awake()
	{
		cc = this;
	}
}
