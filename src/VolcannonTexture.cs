/*
 * Scrolls two textures of a cloned material and blends between them over time.
 */
using UnityEngine;

public class VolcannonTexture : MonoBehaviour {

	public GameObject Shifter;
	Material _shiftingMaterial;

	void Start () {

		// Clone the material in the shifter so we don't break everything
		_shiftingMaterial = (Material)Instantiate(Shifter.renderer.material);
		Shifter.renderer.material = _shiftingMaterial;
	}

	void Update () {

		// The offset moves 1 unit every 27 seconds on x and -1 every 13 seconds on y, the same for
		// both textures.
		Vector2 offset = new Vector2(Time.time / 27.0f, -(Time.time / 13.0f));
		_shiftingMaterial.SetTextureOffset("_MainTex", offset);
		_shiftingMaterial.SetTextureOffset("_Texture2", offset);
		// The blend swings between 0 and 1 with a period of about 12.6 seconds.
		float blend = (1 + Mathf.Sin(Time.time / 2.0f)) / 2.0f;
		_shiftingMaterial.SetFloat("_Blend", blend);
	}
}
