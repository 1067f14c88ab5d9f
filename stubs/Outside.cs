// Stand-ins for the outside code that the scripts call and that can't be had here, with only the
// members that they use:
// - cInput, an input manager: GetAxis reads the named axis from the stand-in's Input;
// - CloudsToy, a cloud renderer: its colours only;
// - MegaModifyObject, MegaNoise, MegaSpherify, mesh deformers: the settings that the damage scripts set.
using UnityEngine;

public static class cInput
{
    public static float GetAxis(string description) => Input.GetAxis(description);
}

public class CloudsToy : MonoBehaviour
{
    public Color CloudColor = Color.white;
    public Color MainColor = Color.white;
    public Color SecondColor = Color.white;
}

public class MegaModifyObject : MonoBehaviour
{
    public Mesh cachedMesh;
}

public class MegaNoise : MonoBehaviour
{
    public Vector3 Offset, gizmoPos, gizmoRot, gizmoScale, Strength;
    public float Scale, Freq, Phase, Iterations, Rough;
    public bool Fractal, Animate;
}

public class MegaSpherify : MonoBehaviour
{
    public Vector3 Offset, gizmoPos, gizmoRot, gizmoScale;
    public float percent, FallOff;
}
