using UnityEngine;

/// <summary>
/// Marks a paintball shot; Color tints its trail, smoke and the enemies it hits.
/// </summary>
public class PaintballCannonballScript : MonoBehaviour {
	public Color Color;
}
