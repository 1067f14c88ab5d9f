/*
 * Deforms this mesh once with a MegaNoise modifier set up from the public fields. It then removes
 * the modifier components and leaves the changed mesh in place. Start adds a MegaModifyObject
 * holding a copy of the mesh if none exists, adds and configures MegaNoise, and begins cleanup.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NoiseMeshDamage : MonoBehaviour {
	public Vector3 Offset = new Vector3(0, 0, 0);
	public Vector3 gizmoPos = new Vector3(0, 0, 0);
	public Vector3 gizmoRot = new Vector3(0, 0, 0);
	public Vector3 gizmoScale = new Vector3(1, 1, 1);
	public float Scale = 1;
	public float Freq = 0.25f;
	public float Phase = 0;
	public bool Fractal = true;
	public float Iterations = 6;
	public float Rough;
	public Vector3 Strength = new Vector3(0.22f, 0.22f, 0.22f);
	public bool Animate = false;
	
	public MegaModifyObject mega;
	public MegaNoise noise;
	public float multiplier = 1.0f;
	
	void Start () {
		Debug.Log("Creating Noise Damage On Object: " + gameObject.name);
		if (GetComponent<MeshFilter>() != null)
		{
			// If a MegaModifyObject is already there, mega keeps whatever it was set to, which may
			// be null.
			if (GetComponent<MegaModifyObject>() == null)
			{
				Mesh m = gameObject.GetComponent<MeshFilter>().mesh;
				mega = gameObject.AddComponent<MegaModifyObject>();
				mega.cachedMesh = Instantiate(m);
			}
			noise = gameObject.AddComponent<MegaNoise>();
			noise.Offset = Offset;
			noise.gizmoPos = gizmoPos;
			noise.gizmoRot = gizmoRot;
			noise.gizmoScale = gizmoScale;
			noise.Scale = Scale;
			noise.Freq = Freq;
			noise.Phase = Phase;
			noise.Fractal = Fractal;
			noise.Iterations = Iterations;
			noise.Rough = Rough;
			// Only Strength is scaled; for example, 0.22 on each axis with multiplier 2 gives
			// 0.44.
			noise.Strength = Strength * multiplier;
			noise.Animate = Animate;
			StartCoroutine(cleanup());
		}
	}
	
	/// <summary>
	/// Yielding a plain value such as 2 resumes on the next frame. This removes every MegaNoise and
	/// MegaSpherify on the object, including ones added by other damage scripts.
	/// </summary>
	public virtual IEnumerator cleanup () {
		yield return 2; // Wait To Clean Up.
		if (GetComponent<MegaNoise>() != null) Destroy(GetComponent<MegaNoise>());
		if (GetComponent<MegaSpherify>() != null) Destroy(GetComponent<MegaSpherify>());
		yield return null; // Destroy takes effect at the end of the frame.
		// Destroys mega and this script only once both modifiers are gone.
		if (mega != null && GetComponent<MegaNoise>() == null && GetComponent<MegaSpherify>() == null) {
			Destroy(mega);
			Destroy(this);
		}
		// When mega is null, the MegaModifyObject stays on the object and only this script is
		// removed.
		if (mega == null && GetComponent<MegaNoise>() == null && GetComponent<MegaSpherify>() == null) Destroy(this);
	}
}
