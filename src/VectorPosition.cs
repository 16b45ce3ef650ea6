/*
 * Holds the level display children and the current index p, which Awake loads from the stored
 * LevelSelected, defaulting to 0.
 */
using UnityEngine;

public class VectorPosition : MonoBehaviour {
	
	public Transform[] levelDisplayChild;
	public int p = 1;
	
	void Awake(){
		p = PlayerPrefs.GetInt("LevelSelected", 0);
	}
}
