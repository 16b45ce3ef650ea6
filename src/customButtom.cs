/*
 * OnClick starts raising both fader materials' alpha by 0.1 per frame; once it passes 2, after
 * about 20 frames, the level loads asynchronously and fading stops.
 */
using UnityEngine;

public class customButtom : MonoBehaviour {
	public string level;
	public Material faderB;
	public Material faderW;
	private bool fade;
	private float alpha;
	
	
	void Update(){
		if (fade) {
			Color blackColor = faderB.color;
			Color whiteColor = faderW.color;
			blackColor.a = alpha;
			whiteColor.a = alpha;
			faderB.color = blackColor;
			faderW.color = whiteColor;
			alpha += 0.1f;
			// Alpha goes beyond 1 to delay the load, which starts once.
			if (alpha > 2f) {
				Application.LoadLevelAsync(level);
				fade = false;
			}
		}
	}
	void OnClick(){
		fade = true;
	}
	
}
