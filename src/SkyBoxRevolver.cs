/*
 * Advances the skybox material's rotation by rotationSpeed per second, subtracting 360 once it
 * passes a full turn.
 */
using System;
using UnityEngine;

[Serializable]
public class SkyBoxRevolver : MonoBehaviour
{
	// Fields
	
	public Material skyboxMat;
	private float rot;
	public float rotationSpeed = 1;
	
	// Methods
	
	public virtual void Update()
	{
		if (skyboxMat != null) {rot += rotationSpeed * UnityEngine.Time.deltaTime;if (!(rot <= 360)) {rot -= 360;}skyboxMat.SetFloat("_Rotation", rot);}
	}
}
