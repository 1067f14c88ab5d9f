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
}
