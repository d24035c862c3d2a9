using UnityEngine;

/// <summary>
/// Marks the tank's shell, which Alien looks for on a hit.
/// </summary>
public class Bullet : MonoBehaviour {
}
