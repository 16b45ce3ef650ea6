/*
 * Left or right arrow for the level carousel, set by direita. Both arrows share the index p and
 * child list held in the display's VectorPosition. At start the arrow centers on the stored level.
 * A click moves one entry, saves the new index as LevelSelected only if that level is unlocked,
 * and enables or dims the play button. Update keeps p in line with the centered entry and hides
 * the arrow at its end of the list.
 */
using UnityEngine;

public class buttonArrow : MonoBehaviour {

	UICenterOnChild levelDisplay;
	VectorPosition atual;
	public bool direita;
	
	void Start(){
		levelDisplay = transform.parent.parent.GetComponentInChildren<UICenterOnChild>();
		atual = levelDisplay.GetComponent<VectorPosition>();
		// Relies on VectorPosition's Awake having set p, and Awake runs before Start.
		levelDisplay.CenterOn(atual.levelDisplayChild[atual.p]);
	}

	public void Click () {
		levelDisplay.CenterOn(newTarget());
	}
	
	/// <summary>
	/// At either end it returns the entry already centered, so the view stays put. Example: p 0 on
	/// the right arrow with pirates unlocked saves 1, enables play and returns child 1.
	/// </summary>
	Transform newTarget(){
		if (direita && atual.p < atual.levelDisplayChild.Length-1){ 
			if(IsUnlocked(atual.p+1)){
				PlayerPrefs.SetInt("LevelSelected", atual.p+1);
				UnlockButton();
			}else{
				LockButton();
			}
			// p advances even onto a locked level, so the carousel can show it while LevelSelected
			// keeps the last unlocked one.
			return atual.levelDisplayChild[++atual.p];
		}else if (!direita && atual.p > 0){
			if(IsUnlocked(atual.p-1)){
				PlayerPrefs.SetInt("LevelSelected", atual.p-1);
				UnlockButton();
			}else{
				LockButton();
			}
			return atual.levelDisplayChild[--atual.p];
		}
		else
			return levelDisplay.centeredObject.transform;
	}

	void Update () {
		// Sets p from the centered entry, however that entry came to be centered.
		for(int i=0; i<atual.levelDisplayChild.Length; i++){
			if(atual.levelDisplayChild[i] == levelDisplay.centeredObject.transform){
				atual.p = i;
				break;
			}
		}
		
		// Turning off both the sprite and the button hides the arrow and stops clicks on it.
		if (!direita && atual.p == 0) {
			gameObject.GetComponent<UISprite>().enabled = false;
			gameObject.GetComponent<UIButton>().enabled = false;
		} else if (!direita) {
			gameObject.GetComponent<UISprite>().enabled = true;
			gameObject.GetComponent<UIButton>().enabled = true;
		}
		if (direita && atual.p == atual.levelDisplayChild.Length-1) { 
			gameObject.GetComponent<UISprite>().enabled = false;
			gameObject.GetComponent<UIButton>().enabled = false;
		}else if (direita){
			gameObject.GetComponent<UISprite>().enabled = true;
			gameObject.GetComponent<UIButton>().enabled = true;
		}
	}
	
	/// <summary>
	/// Index 0 is the default level; any index other than 0 or 1 is checked as medieval.
	/// </summary>
	private bool IsUnlocked(int level){
		if(level == 0){
			return true;
		}else if(level == 1){
			if(PlayerPrefs.GetInt("unlockLevel_pirates", 0) == 1){
				return true;
			}
			return false;
		} else { //level == 2
			if(PlayerPrefs.GetInt("unlockLevel_medieval", 0) == 1){
				return true;
			}
			return false;
		}
	}
	
	/// <summary>
	/// Finds the play button by the name ButtonJogar among this arrow's siblings; alpha 0.5 dims
	/// it.
	/// </summary>
	private void LockButton(){
		transform.parent.FindChild("ButtonJogar").GetComponent<UIButton>().enabled = false;
		transform.parent.FindChild("ButtonJogar").GetComponent<UISprite>().alpha = 0.5f;
	}
	
	private void UnlockButton(){
		transform.parent.FindChild("ButtonJogar").GetComponent<UIButton>().enabled = true;
		transform.parent.FindChild("ButtonJogar").GetComponent<UISprite>().alpha = 1f;
	}
}
