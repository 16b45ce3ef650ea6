/*
 * When selected in the editor, forwards the gizmo draw request to the parent.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Waypoint : MonoBehaviour {
	void OnDrawGizmosSelected() {
		transform.parent.SendMessage("OnDrawGizmosSelected");
	}
}
