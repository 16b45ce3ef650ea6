using UnityEngine;

/// <summary>
/// Waypoint paths placed in the scene; enemies pick one and walk its points in order.
/// </summary>
public class PathContainer : MonoBehaviour {

	[System.Serializable]
	public class EnemyPath {
		public Transform[] Points;

		public Vector3 Get(int index) {
			return Points[index].position;
		}
	}

	public EnemyPath[] Paths;
}
