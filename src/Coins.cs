/*
 * Copies the store's coin balance into this label at start and again every frame.
 */
using UnityEngine;

public class Coins : MonoBehaviour {

	UILabel coins;
	
	void Start () {
		coins = transform.GetComponent<UILabel>();
		coins.text = StoreInfo.Get().coinBalance.ToString();
	}
	
	void Update () {
		coins.text = StoreInfo.Get().coinBalance.ToString();
	}
}
