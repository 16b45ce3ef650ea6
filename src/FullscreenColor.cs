/*
 * Builds a screen-sized quad at runtime and tints it, hiding the renderer whenever the color is
 * clear. FlashColor shows a color and fades it linearly to clear over the given seconds; it stops
 * running coroutines first, so a new flash replaces an older one. meshRenderer is assigned only in
 * Start, so SetColor and FlashColor need Start to have run.
 */
using UnityEngine;
using System.Collections;

public class FullscreenColor : MonoBehaviour {
	public Material material;
	
	private MeshRenderer meshRenderer;

	public static FullscreenColor instance = null;
	
	void Awake () {
		instance = this;
	}

	void Start ()
	{
		MeshFilter filter = gameObject.AddComponent<MeshFilter>();
		meshRenderer = gameObject.AddComponent<MeshRenderer>();
		
		
		meshRenderer.renderer.sharedMaterial = material;
		
		Mesh mesh = filter.mesh;
		// The quad's center goes to (hw, -hh), so its corners span x from 0 to the screen width
		// and y from 0 to minus the height.
		float hw = Screen.width / 2.0f;
		float hh = Screen.height / 2.0f;
		transform.position = new Vector3 (hw, -hh, transform.position.z);
		
		Vector3[] vertices = new Vector3[4];
		vertices[0] = new Vector3(-hw, hh, 0);	// Top-left.
		vertices[1] = new Vector3(hw, hh, 0);	// Top-right.
		vertices[2] = new Vector3(-hw, -hh, 0);	// Bottom-left.
		vertices[3] = new Vector3(hw, -hh, 0);	// Bottom-right.
		
		int[] tris = new int[6]
		{
			// lower left triangle
			0, 1, 2,
			// upper right triangle
			3, 2, 1
		};
		
		mesh.Clear();
		mesh.vertices = vertices;
		mesh.triangles = tris;
		mesh.RecalculateBounds();
		
		SetColor (Color.clear);
	}
	
	public void SetColor (Color col) {
		meshRenderer.material.color = col;
		
		if (col == Color.clear) {
			meshRenderer.enabled = false;
		} else {
			meshRenderer.enabled = true;
		}
	}
	
	public void FlashColor (Color col, float duration) {
		StopAllCoroutines ();
		StartCoroutine (FlashColorCoroutine (col, duration));
	}
	
	IEnumerator FlashColorCoroutine (Color col, float duration) {
		SetColor (col);
		float t = 0;
		while (t < duration) {
			SetColor (Color.Lerp (col, Color.clear, t / duration));
			t += Time.deltaTime;
			yield return StartCoroutine (Clk.WaitFrame ());
		}
		SetColor (Color.clear);
	}
}
