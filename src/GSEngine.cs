using UnityEngine;

/// <summary>
/// Marks the bike's engine; the garage preview strips it from its copy of the bike.
/// </summary>
public class GSEngine : MonoBehaviour
{
}
