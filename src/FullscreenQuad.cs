/*
 * In Awake, builds a quad the size of the screen in pixels, picks a material by aspect ratio when
 * the materials array is filled, and otherwise, with a nonzero imagePixelRatio, sets UVs that crop
 * the texture to fill the screen without stretching.
 */
using UnityEngine;

public class FullscreenQuad : MonoBehaviour {
	public Material material;
	public Material[] materials;
	public float imagePixelRatio;

	void Awake ()
	{
		float hw = Screen.width / 2.0f;
		float hh = Screen.height / 2.0f;
		transform.position = new Vector3 (hw, -hh, transform.position.z);
		
		float screen_ratio = hw / hh;
		// Ratio times 100, rounded: a 1920x1080 screen gives 960/540 = 1.778, key 178, material
		// index 2; a ratio not listed falls back to index 0.
		int screen_ratio_key = (int)Mathf.Round(screen_ratio * Mathf.Pow (10, 2));
		if (materials.Length > 0) {
			// Zero selects the full 0-to-1 UVs below, so the material-array path never crops.
			imagePixelRatio = 0;
			int material_index = 0;
			switch (screen_ratio_key) {
			case 133:
				material_index = 0;
				break;
			case 150:
				material_index = 1;
				break;
			case 178:
				material_index = 2;
				break;
			default:
				break;
			}
			material = materials [material_index];
		}

		MeshFilter filter = gameObject.AddComponent<MeshFilter>();
		MeshRenderer renderer = gameObject.AddComponent<MeshRenderer>();
		
		
		renderer.sharedMaterial = material;
		
		Mesh mesh = filter.mesh;
		
		Vector3[] vertices = new Vector3[4];
		vertices[0] = new Vector3(-hw, hh, 0);	// Top-left.
		vertices[1] = new Vector3(hw, hh, 0);	// Top-right.
		vertices[2] = new Vector3(-hw, -hh, 0);	// Bottom-left.
		vertices[3] = new Vector3(hw, -hh, 0);	// Bottom-right.
		
		Vector2[] uvs = new Vector2[4];
		if (imagePixelRatio == 0) {
			uvs[0] = new Vector2(0, 1);
			uvs[1] = new Vector2(1, 1);
			uvs[2] = new Vector2(0, 0);
			uvs[3] = new Vector2(1, 0);
		} else if (imagePixelRatio < screen_ratio) {
			// Image is taller than it needs to be, shrink.
			float uv = imagePixelRatio / screen_ratio / 2;
			// For example, image ratio 1.5 on a 2.0 screen gives uv 0.375, so v spans 0.125 to
			// 0.875 and the top and bottom eighths are cut.
			uvs[0] = new Vector2(0, 0.5f + uv);
			uvs[1] = new Vector2(1, 0.5f + uv);
			uvs[2] = new Vector2(0, 0.5f - uv);
			uvs[3] = new Vector2(1, 0.5f - uv);
		} else {
			// Image is wider than it needs to be, shrink.
			float uv = screen_ratio / imagePixelRatio / 2;
			uvs[0] = new Vector2(0.5f - uv, 1);
			uvs[1] = new Vector2(0.5f + uv, 1);
			uvs[2] = new Vector2(0.5f - uv, 0);
			uvs[3] = new Vector2(0.5f + uv, 0);
		}
		
		int[] tris = new int[6]
		{
			// lower left triangle
			0, 1, 2,
			// upper right triangle
			3, 2, 1
		};
		
		mesh.Clear();
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.triangles = tris;
		mesh.RecalculateBounds();
	}
}
