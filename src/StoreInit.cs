using UnityEngine;

/// <summary>
/// Plays a horizontal grow-in when the store opens and refreshes the lock state of cannons against
/// the player level.
/// </summary>
public class StoreInit : MonoBehaviour {

	bool finished; //show animation  of first SS
	float scaleX;

	void OnEnable () {
		init ();
	}

	void Start () {
		init ();
	}

	void init(){

		int levelPlayer = MissionsControl.Instance.Level;
		foreach(ItemInfo item in StoreInfo.Get().cannonInfo.items.Values) {	//update lock in
			// An equipped cannon keeps its status; every other cannon is unlocked or locked again
			// from its level requirement on each opening.
			if(item.status!=BuyStatus.EQUIPPED && item.levelRequirement<=levelPlayer){
				item.status=BuyStatus.UNLOCKED;
			}else if(item.status!=BuyStatus.EQUIPPED){
				item.status=BuyStatus.LOCKED;
			}
		}
		transform.parent.FindChild ("HUD").gameObject.SetActive (false);
		transform.FindChild ("FirstScreen").gameObject.SetActive (true); //first page showed before ok button
		finished = false;
		scaleX = 0;

	}

	void Update () {
		if (!finished) {
			transform.localScale=new Vector3(scaleX,1,1);
			// Grows by 0.1 per frame, so the opening takes about 10 frames and ends at full width.
			scaleX+=0.1f;
			if(scaleX>1){
				transform.localScale=Vector3.one;
				finished=true;
				scaleX=0;
			}
		}
	}
}
