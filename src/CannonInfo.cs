/// <summary>
/// One cannon of the cannon info db (see CannonInfoDb): resource paths of its models and
/// effects, and its flags. Optional paths stay null when the entry leaves them out.
/// </summary>
public class CannonInfo {
	public string id;
	public string cannonMesh;
	public string cannonMaterial;
	public string cannonballMesh;
	public string cannonballMaterial;
	public string upgradedOnHitParticle;
	public string upgradedCannonballMesh;
	public string upgradedCannonballMaterial;
	public string upgradedTrail;
	public bool showHudCrosshair;
	public float distanceCannon;
	// One chance per upgrade level.
	public int[] specialChanceByLevel = new int[3];
}
