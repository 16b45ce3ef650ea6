using UnityEngine;

public class PegaDicas : MonoBehaviour {

	UILabel label;
	int dica;

	// Use this for initialization
	void Start () {
		// The upper bound is exclusive, so a tip from TIP_1 to TIP_32 is picked.
		dica = Random.Range (1, 33);
		label=transform.GetComponent<UILabel>();
		label.text = Localization.Get ("TIP_" + dica);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
