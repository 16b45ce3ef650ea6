/*
 * Drives a cannonball's particle trail: emission restarts on reset, stops on collision, and the
 * object deactivates once the last particle is gone. The trail's color ramp comes from one of two
 * static palettes, chosen by the cannonball's upgraded state.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleEmitter))]
[RequireComponent(typeof(CannonballScript))]
public class TeslaCannonballScript : MonoBehaviour
{
	ParticleEmitter emitter;

	/// <summary>
	/// Row 0 is for normal balls and row 1 for upgraded ones; each row has the five entries of a
	/// particle animator color ramp.
	/// </summary>
	static readonly Color[][] Colors;

	static TeslaCannonballScript()
	{
		Colors = new Color[2][];

		Colors[0] = new Color[5];
		Colors[1] = new Color[5];

		Colors[0][0] = new Color32(11, 0, 255, 10);
		Colors[0][1] = new Color32(0, 193, 255, 180);
		Colors[0][2] = new Color32(255, 255, 255, 255);
		Colors[0][3] = new Color32(62, 176, 255, 180);
		Colors[0][4] = new Color32(102, 80, 255, 10);

		Colors[1][0] = new Color32(255, 0, 11, 10);
		Colors[1][1] = new Color32(255, 193, 0, 180);
		Colors[1][2] = new Color32(255, 255, 255, 255);
		Colors[1][3] = new Color32(255, 176, 62, 180);
		Colors[1][4] = new Color32(255, 80, 102, 10);
	}

	void Awake()
	{
		emitter = GetComponent<ParticleEmitter>();
	}

	public void ResetInstance()
	{
		// Clearing leftover particles before emitting again lets a deactivated ball be reused
		// without an old trail.
		emitter.ClearParticles();
		emitter.emit = true;
	}

	public void OnCollisionEnter(Collision col) {
		emitter.emit = false;
		StartCoroutine(checkParticleCount());
	}
	
	IEnumerator checkParticleCount() {
		// Polls once per frame, so deactivation waits until the existing particles have died out.
		while( emitter.particleCount > 0 ) {
			yield return null;
		}
		gameObject.SetActive(false);
	}
	
	public void OnUpgradeStatusChanged()
	{
		GetComponent<ParticleAnimator>().colorAnimation = Colors[GetComponent<CannonballScript>().Upgraded ? 1 : 0];
	}
}
