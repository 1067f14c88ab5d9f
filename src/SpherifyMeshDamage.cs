/*
 * Deforms this mesh once with a MegaSpherify modifier and then removes the components the same way
 * the noise damage script does. A new MegaModifyObject holding a mesh copy is added only if none
 * exists.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpherifyMeshDamage : MonoBehaviour {
	public float percent = 32.57f;
	public float fallOff = 2.97f;

	public MegaModifyObject mega;
	public MegaSpherify ms;
	public float multiplier = 1.0f;
	
	void Start () {
		if (GetComponent<MeshFilter>() != null)
		{
			if (GetComponent<MegaModifyObject>() == null)
			{
				Mesh m = gameObject.GetComponent<MeshFilter>().mesh;
				mega = gameObject.AddComponent<MegaModifyObject>();
				mega.cachedMesh = Instantiate(m);
			}
			ms = gameObject.AddComponent<MegaSpherify>();
			ms.Offset = Vector3.zero;
			ms.gizmoPos = Vector3.zero;
			ms.gizmoRot = Vector3.zero;
			ms.gizmoScale = Vector3.one;
			// Both values scale with multiplier; for example, multiplier 2 gives percent 65.14 and
			// fall-off 5.94.
			ms.percent = percent * multiplier;
			ms.FallOff = fallOff * multiplier;
			StartCoroutine(cleanup());
		}
	}
	
	public virtual IEnumerator cleanup () {
		// Resumes next frame; this also deletes any MegaNoise left by other damage scripts on the
		// object.
		yield return 2; // Wait To Clean Up.
		if (GetComponent<MegaNoise>() != null) Destroy(GetComponent<MegaNoise>());
		if (GetComponent<MegaSpherify>() != null) Destroy(GetComponent<MegaSpherify>());
		yield return null; // Destroy takes effect at the end of the frame.
		// This branch runs only when this script added mega; otherwise the line below removes just
		// this script.
		if (mega != null && GetComponent<MegaNoise>() == null && GetComponent<MegaSpherify>() == null) {
			Destroy(mega);
			Destroy(this);
		}
		if (mega == null && GetComponent<MegaNoise>() == null && GetComponent<MegaSpherify>() == null) Destroy(this);
	}
}
