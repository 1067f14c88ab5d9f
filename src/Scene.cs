/*
 * Exposes the most recently awakened instance through the static com field.
 */
using System;
using UnityEngine;

[Serializable]
public class Scene : MonoBehaviour
{
	// Fields
	
	[NonSerialized]
	public static Scene com;
	
	// Methods
	
	public virtual void Awake()
	{
		com = this;
	}
}
