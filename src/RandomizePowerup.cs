using UnityEngine;

[RequireComponent( typeof(PowerupScript) )]
public class RandomizePowerup : MonoBehaviour {

	void Start () {
		PowerupScript ps = GetComponent<PowerupScript>();
		// The chosen powerup prefab only supplies the mesh, texture and info; it is not
		// instantiated here.
		GameObject go = GameControl.instance.GetRandomPowerup(false);
		ps.powerupInfo = go;

		PowerupBase pu = go.GetComponent<PowerupBase>();

		MeshFilter meshFilter = GetComponent<MeshFilter>();
		// Falls back to the default mesh when the powerup has none, and the sparkle helper picks
		// alternative particles only for custom meshes.
		Mesh mesh = pu.customMesh == null ? ps.DefaultMesh : pu.customMesh;
		GetComponent<MeshCollider>().sharedMesh = mesh;
		meshFilter.mesh                         = mesh;

		GetComponent<PowerupSparkleHelper>().InitiateParticles(pu.customMesh != null);

		try
		{
			renderer.material.mainTexture = pu.coinTexture;
		}
		catch (UnityException e)
		{
			print(e);
		}
	}
}
