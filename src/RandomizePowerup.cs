/*
 * At start, picks a random powerup prefab from the game, stores it as this coin's info, and gives
 * the coin that powerup's custom mesh or the default one, matching sparkles and its texture.
 */
using UnityEngine;

[RequireComponent( typeof(PowerupScript) )]
public class RandomizePowerup : MonoBehaviour {

	void Start () {
		PowerupScript powerupScript = GetComponent<PowerupScript>();
		GameObject powerupPrefab = GameControl.instance.GetRandomPowerup(false);
		powerupScript.powerupInfo = powerupPrefab;

		PowerupBase powerup = powerupPrefab.GetComponent<PowerupBase>();

		MeshFilter meshFilter = GetComponent<MeshFilter>();
		Mesh mesh = powerup.customMesh == null ? powerupScript.DefaultMesh : powerup.customMesh;
		GetComponent<MeshCollider>().sharedMesh = mesh;
		meshFilter.mesh                         = mesh;

		GetComponent<PowerupSparkleHelper>().InitiateParticles(powerup.customMesh != null);

		try
		{
			// A failure while assigning the texture is printed instead of aborting Start.
			renderer.material.mainTexture = powerup.coinTexture;
		}
		catch (UnityException e)
		{
			print(e);
		}
	}
}
