/*
 * Flickers a lightning texture by picking a random quadrant, mirroring and opacity on this
 * object's own material every changeInterval seconds.
 */
using UnityEngine;
using System.Collections;

public class LightningTexture : MonoBehaviour {

    public float changeInterval;
    public float minOpacity = .25f;

    Material material;

    IEnumerator Start() {
        material = renderer.material;
        while (true) {
		    yield return new WaitForSeconds(changeInterval);

            //Random uv transform
            float randomOffsetX = 0.5f*Random.Range(0,2);
            float randomOffsetY = 0.5f*Random.Range(0,2);
            float randomScaleX = Random.Range(0,2)-.5f;
            float randomScaleY = Random.Range(0,2)-.5f;
            
            //random opacity
            float tintFactor = Random.value * (1 - minOpacity) + minOpacity;
            // Integer Random.Range(0,2) yields 0 or 1, so offsets are 0 or 0.5 and scales are -0.5
            // or 0.5, showing one half of the texture per axis, possibly flipped.
            material.mainTextureOffset = new Vector2(randomOffsetX, randomOffsetY);
            material.mainTextureScale = new Vector2(randomScaleX, randomScaleY);
            // The tint lies between minOpacity and 1; with 0.25, a random value of 0.5 gives
            // 0.625.
            material.SetColor ("_Tint", new Color (tintFactor, tintFactor, tintFactor, tintFactor));
        }
    }
}
