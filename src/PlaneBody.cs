using System;
using UnityEngine;

/// <summary>
/// The player plane and the flight state that the flight scene's scripts read: speed, compass
/// heading, whether it is landed and whether the engine is sound. The flight model that moves the
/// plane and sets this state is not part of these scripts; it sets these fields from outside (the
/// host example, or a test).
/// </summary>
[Serializable]
public class PlaneBody : MonoBehaviour
{
	// Fields
	
	[NonSerialized]
	public static PlaneBody com;
	
	public Metrics metrics = new Metrics();
	public Dynamics dynamics = new Dynamics();
	public Engine engine = new Engine();
	
	[Serializable]
	public class Metrics
	{
		public float mph;
		public float uiMPH;
		public float compass;
	}
	
	[Serializable]
	public class Dynamics
	{
		public bool planeIsLanded;
	}
	
	[Serializable]
	public class Engine
	{
		// True while the engine is sound.
		public bool is_ok = true;
	}
	
	// Methods
	
	public virtual void Awake()
	{
		com = this;
	}
}
