/*
 * Sets a negative mipmap bias on the renderer's main texture at start, so sharper mip levels are
 * sampled. The texture itself is changed, affecting every material that uses it.
 */
using System;
using UnityEngine;

[Serializable]
public class MaterialSharpener : MonoBehaviour
{
	// Fields
	
	public float newMipmapBias = -0.75f;
	
	// Methods
	
	public virtual void Start()
	{
		if (GetComponent(typeof(Renderer)) != null && ((Renderer)GetComponent(typeof(Renderer))).material != null) {((Renderer)GetComponent(typeof(Renderer))).material.GetTexture("_MainTex").mipMapBias = newMipmapBias;}
	}
}
