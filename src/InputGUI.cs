using System;
using UnityEngine;

/// <summary>
/// The flight scene's on-screen controls: whether the speed shown is the UI speed, and the map.
/// </summary>
[Serializable]
public class InputGUI : MonoBehaviour
{
	// Fields
	
	[NonSerialized]
	public static InputGUI com;
	
	[NonSerialized]
	public static bool showingMap;
	
	public bool useUIMPH;
	
	// Methods
	
	public virtual void Awake()
	{
		com = this;
	}
	
	public virtual void Update()
	{
		if (showingMap) {Map.com.DoMap();}
	}
	
	/// <summary>
	/// The map button: shows or hides the minimap, recentred on the plane when it is shown.
	/// </summary>
	public virtual void ToggleMap()
	{
		showingMap = !showingMap;
		Map.com.cam.enabled = showingMap;
		if (showingMap) {Map.com.FindPlane();}
	}
}
