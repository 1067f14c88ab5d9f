using System;
using UnityEngine;

/// <summary>
/// A streamed terrain tile; the minimap caches every one in the scene.
/// </summary>
[Serializable]
public class TileStream : MonoBehaviour
{
}
