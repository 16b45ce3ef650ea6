/*
 * Builds a screen-sized textured quad once in Awake. It adds a mesh filter and renderer, loads the
 * named material from Resources, and fills a fresh mesh with four corners, full-texture UVs and
 * two triangles. The object is moved so the quad covers the screen in a pixel space whose y runs
 * downward.
 */
using UnityEngine;

public class MeshBackgroundImageView : MonoBehaviour {
	public string materialName;
	
	void Awake() {
		float width = Screen.width / 2f;
		float height = Screen.height / 2f;
		
		// With unit scale on a 1280x720 screen, local corners span x -640..640 and y 360..-360, so
		// placing the object at (640,-360) puts the corners at world (0,0) and (1280,-720).
		transform.position = new Vector3(width, -height, transform.position.z);
		
		MeshFilter filter = gameObject.AddComponent<MeshFilter>();
		MeshRenderer renderer = gameObject.AddComponent<MeshRenderer>();
		renderer.castShadows = false;
		renderer.receiveShadows = false;
		
		renderer.renderer.sharedMaterial = (Material)Resources.Load(materialName, typeof(Material));
		
		Mesh mesh = filter.mesh;
		
		Vector3[] vertices = new Vector3[4];
		vertices[0] = new Vector3(-width, height,  0);
		vertices[1] = new Vector3( width, height,  0);
		vertices[2] = new Vector3(-width, -height, 0);
		vertices[3] = new Vector3( width, -height, 0);
		
		Vector2[] uv = new Vector2[4];
		uv[0] = new Vector2(0, 1);
		uv[1] = new Vector2(1, 1);
		uv[2] = new Vector2(0, 0);
		uv[3] = new Vector2(1, 0);
		
		int[] triangles = new int[6];
		triangles[0] = 0;
		triangles[1] = 1;
		triangles[2] = 2;
		triangles[3] = 3;
		triangles[4] = 2;
		triangles[5] = 1;
		
		mesh.Clear();
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.triangles = triangles;
		mesh.RecalculateBounds();
	}
}
