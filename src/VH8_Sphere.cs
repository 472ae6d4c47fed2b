using UnityEngine;

/// <summary>
/// Marks a piece made by VH8_GenerationDefuldLevel; it has no behaviour of its own.
/// </summary>
public class VH8_Sphere : MonoBehaviour
{
}
