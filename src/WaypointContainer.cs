/*
 * When selected in the editor, passes the gizmo draw request up to the parent.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaypointContainer : MonoBehaviour {
	void OnDrawGizmosSelected() {
		transform.parent.SendMessage("OnDrawGizmosSelected");
	}
}
