using UnityEngine;

/// <summary>
/// Builds hinged plank segments from this transform to end_point in Awake; both this object and
/// end_point need a Rigidbody.
/// </summary>
public class BridgeCreator : MonoBehaviour {

	public Transform end_point;
	public float width;
	public float thickness;
	public float bridge_mass;
	public GameObject planksMesh;
	
	public int num_segments;
	public int planks_per_segment = 1;

	public Material rope_material;
	public float rope_width;
	public float rope_distance;
	
	/// <summary>
	/// Static, so every bridge shares one value, written by whichever bridge runs Awake last.
	/// </summary>
	public static float bridgeHeight = 0;
	
	[System.NonSerialized]	//.. prevents serialization because it's a circular reference
	public GameObject[] segments;
	private LineRenderer ropes;
	
	
	// Initialisation
	public void Awake() {
		BuildBridge();
		// Set after BuildBridge.
		bridgeHeight = transform.position.y;
	}
	
	// Update is called once per frame
	public void Update() {
		UpdateRopePositions();
	}
	
	public void BuildBridge() {
		// Total number of elements
		int num_elements = num_segments * planks_per_segment;
		
		// Span of one hinge joint
		Vector3 hingeSpan = (end_point.position - transform.position) / num_segments;
		// Start (0,0,0), end (10,0,0), 5 segments, 2 planks each: hingeSpan (2,0,0), plankSpan
		// (1,0,0), first segment centred at (1,0,0). num_segments must be above zero.
		Vector3 halfHingeSpan = hingeSpan / 2;
		// Span of one plank
		Vector3 plankSpan = (end_point.position - transform.position) / num_elements;
		Vector3 halfPlankSpan = plankSpan / 2;
		
		// Plank mass
		float plankMass = bridge_mass / num_segments;
		
		// Array of meshes
		segments = new GameObject[num_segments];
		
		// Position of first segment minus half the distance between planks
		Vector3 prefabSpawnPoint = transform.position + halfHingeSpan;
		
		// Create a prefab for the segment
		GameObject prefab = Instantiate(planksMesh, Vector3.zero, Quaternion.AngleAxis(180, Vector3.up)) as GameObject;
		prefab.name = "BridgeSection";
		prefab.SetActive(true);
		
		// Construct bridge GameObject
		prefab.tag ="bridge";
		// The template is set up once and then cloned; it is destroyed after the loop, leaving the
		// clones.
		prefab.layer = 13;
		
		//Add physic components
		
		// (Basic Object)
		BoxCollider box_collider = prefab.AddComponent<BoxCollider>();
		// Clones are spawned unrotated, so the box length lies along world x.
		box_collider.size = new Vector3(hingeSpan.magnitude, thickness, width);
		Rigidbody rigidBody = prefab.AddComponent<Rigidbody>();
		rigidBody.mass = plankMass;
		rigidBody.interpolation = RigidbodyInterpolation.None;
		
		// (Joint dependancies)
		HingeJoint hingeJoint = prefab.AddComponent<HingeJoint>();
		hingeJoint.anchor = halfHingeSpan;
		hingeJoint.axis = Vector3.forward;
		hingeJoint.useSpring = false;
		
		// (Set Rotation Limits)
		hingeJoint.useLimits = true;
		
		JointLimits limits = hingeJoint.limits;
		// Each hinge may bend only 5 degrees either way.
		limits.min = -5;
		limits.max = 5;
		hingeJoint.limits = limits;
		
		// Create segments
		for (int i = 0; i < num_segments; ++i) {
			segments[i] = Instantiate(prefab, prefabSpawnPoint, Quaternion.identity) as GameObject;
			
			// Prepare spawn point for next segment (move to midpoint).
			Vector3 planksSpawnPoint = prefabSpawnPoint - halfHingeSpan + halfPlankSpan;
			for (int j = 0; j < planks_per_segment; ++j) {
				planksSpawnPoint = planksSpawnPoint + plankSpan;
			}
			
			prefabSpawnPoint = prefabSpawnPoint + hingeSpan;
		}
		
		// Connect hinges, all except the last one
		for (int i = 0; i < num_segments - 1; ++i) {
			// Each hinge attaches to the next segment; the last has no next body, so its hinge is
			// removed.
			segments[i].hingeJoint.connectedBody = segments[i + 1].rigidbody;
		}
		// Remove the last one...
		Destroy(segments[num_segments - 1].hingeJoint);
		
		
		
		
		// Connect ends to players ship and end point
		SetupExtremityJoint(segments[0], rigidbody).anchor = new Vector3(halfHingeSpan.magnitude, 0, 0);
		// The first segment holds to this object's Rigidbody at +x, the last to end_point's at -x.
		SetupExtremityJoint(segments[num_segments - 1], end_point.rigidbody).anchor = new Vector3(-halfHingeSpan.magnitude, 0, 0);
		
		Destroy(prefab);
		
		
		// Create connections renderer
		GameObject ropesObject = new GameObject("BridgeRope");
		ropes = ropesObject.AddComponent<LineRenderer>();
		ropes.useWorldSpace = true;
		ropes.sharedMaterial = rope_material;
		// Both ropes share one line: the first runs forward along the bridge and the second comes
		// back, so 5 segments give 12 vertices.
		ropes.SetVertexCount(2 * (num_segments + 1));
		ropes.SetWidth(rope_width, rope_width);
		ropes.SetColors(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 1f));
		
		UpdateRopePositions();
	}
	
	public ConfigurableJoint SetupExtremityJoint(GameObject segment, Rigidbody attachment) {
		ConfigurableJoint extremityJoint = segment.AddComponent<ConfigurableJoint>();
		extremityJoint.axis = Vector3.right;
		extremityJoint.secondaryAxis = Vector3.up;
		extremityJoint.xMotion = ConfigurableJointMotion.Locked;
		extremityJoint.yMotion = ConfigurableJointMotion.Locked;
		extremityJoint.zMotion = ConfigurableJointMotion.Locked;
		extremityJoint.angularXMotion = ConfigurableJointMotion.Limited;
		extremityJoint.angularYMotion = ConfigurableJointMotion.Free;
		extremityJoint.angularZMotion = ConfigurableJointMotion.Free;
		
		// Prevent the joint from "decoupling" expanding under strain
		SoftJointLimit jointLimitAdjustment = extremityJoint.linearLimit;
		// With motion locked, a zero limit and damping keep the ends from drifting apart under
		// load.
		jointLimitAdjustment.limit = 0.0f;
		jointLimitAdjustment.damper = 50.0f;
		extremityJoint.linearLimit = jointLimitAdjustment;
		
		extremityJoint.connectedBody = attachment;
		return extremityJoint;
	}
	
	// Call every update / when positions change
	public void UpdateRopePositions() {
		// Recomputed from the current end distance, not the span used when building.
		float halfHingeSpan = Vector3.Distance(end_point.position, transform.position) / num_segments / 2;
		for (int j = 0; j < 2		/* Ropes */; ++j) {
			float hz;
			if (j == 0)
				hz = rope_distance;
			else
				hz = -rope_distance;
			
			// From ship to end
			for (int i = 0; i < num_segments; ++i) {
				// Each segment's +x edge, below the plank by half its thickness plus half the rope
				// width, off to one side by rope_distance.
				Vector3 position = segments[i].transform.TransformPoint(new Vector3(halfHingeSpan, -thickness / 2 - rope_width / 2, hz));
				// The (2 * (...) + 1) construct allows to reuse the ropes rendering object (draw lines one by one instead of strip endlessly)...
				ropes.SetPosition(j == 0 ? i : 2 * (num_segments + 1) - i - 1, position);
			}
			
			// End position
			Vector3 endPosition = segments[num_segments - 1].transform.TransformPoint(new Vector3(-halfHingeSpan, -thickness / 2 - rope_width / 2, hz));
			ropes.SetPosition(j == 0 ? num_segments : num_segments + 1, endPosition);
		}
	}
}
