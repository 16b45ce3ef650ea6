/*
 * Drives one level's entry on the level select screen. This object's name (Boot, Pira or Medi)
 * decides which level it is, and each level's unlock state is kept in PlayerPrefs. buildLevelList
 * shows the locked or unlocked description and hides the lock icon when the level is open.
 * buyLevel spends 2500 coins to unlock the level and rebuild the entry, or opens the
 * not-enough-coins screen. PlayLevel loads a scene chosen by the LevelSelected preference.
 */
using UnityEngine;

public class LevelSelectScreen : MonoBehaviour {
	
	struct LevelEntryInfo {
		public ItemInfo item;
	}
	
	public NotEnoughCoinsScreen nec;
	UILabel[] description;
	Transform[] locker;
	public BuyableItemsInfo levelInfo;
	
	void Awake () {
		
		Resources.UnloadUnusedAssets();
		buildLevelList();
	}
	
	/// <summary>
	/// Takes the first child named LevelLocker and the first label whose name contains Des, then
	/// matches each level item against this object's name. The default level is always shown as
	/// unlocked.
	/// </summary>
	void buildLevelList(){
		BuyableItemsInfo info = StoreInfo.Get().levelInfo;
		var items = info.items.Values;
		description = GetComponentsInChildren<UILabel>();
		locker = GetComponentsInChildren<Transform>();
		Transform lockerChild = null;
		UILabel Description = null;
		foreach(Transform ck in locker){
			if(ck.name.Equals("LevelLocker")){
				lockerChild = ck;
				break;
			}
		}
		foreach(UILabel d in description){
			if(d.name.Contains("Des")){
				Description = d;
				break;
			}
		}
		// Only the item matching this entry changes anything; the others are passed over.
		foreach(ItemInfo item in items){
			if(name.Contains("Boot") && item.id.Equals("default")){
				Description.text = item.description;
				lockerChild.gameObject.SetActive(false);
			}
			if(name.Contains("Pira") && item.id.Equals("pirates")){
				// Stored values other than 0 and 1 leave the text unchanged.
				if(PlayerPrefs.GetInt("unlockLevel_pirates", 0) == 1){
					Description.text = item.description;
					lockerChild.gameObject.SetActive(false);
				}else if(PlayerPrefs.GetInt("unlockLevel_pirates", 0) == 0){
					Description.text = item.lockedDescription;
				}
			}
			if(name.Contains("Medi") && item.id.Equals("medieval")){
				if(PlayerPrefs.GetInt("unlockLevel_medieval", 0) == 1){
					Description.text = item.description;
					lockerChild.gameObject.SetActive(false);
				}else if(PlayerPrefs.GetInt("unlockLevel_medieval", 0) == 0){
					Description.text = item.lockedDescription;
				}
			}
		}
	}
	
	/// <summary>
	/// Example: with 1800 coins the screen asks for 700 more. With 3000 the balance drops to 500,
	/// and the level's PlayerPrefs flag and store status are set before the entry is redrawn.
	/// </summary>
	public void buyLevel(){
		if(StoreInfo.Get().coinBalance >= 2500){
			Debug.Log("Comprando Level");
			StoreInfo.Get().coinBalance -= 2500;
			if(name.Contains("Pira")){
				PlayerPrefs.SetInt("unlockLevel_pirates", 1);
				StoreInfo.Get().levelInfo.items["pirates"].status = BuyStatus.UNLOCKED;
			}else if(name.Contains("Medi")){
				PlayerPrefs.SetInt("unlockLevel_medieval", 1);
				StoreInfo.Get().levelInfo.items["medieval"].status = BuyStatus.UNLOCKED;
			}
			buildLevelList();
			
		}else{
			// The screen is activated before init and setMissingCoins are called on it.
			nec.gameObject.SetActive(true);
			nec.init();
			nec.setMissingCoins((2500 - StoreInfo.Get().coinBalance).ToString());
		}
	}
	
	/// <summary>
	/// LevelSelected values 0, 1 and 2 load the default, pirates and medieval scenes; any other
	/// value loads nothing.
	/// </summary>
	public void PlayLevel(){
		if(PlayerPrefs.GetInt("LevelSelected", 0) == 0){
			Application.LoadLevel("default");
		}else if(PlayerPrefs.GetInt("LevelSelected", 0) == 1){
			Application.LoadLevel("pirates");
		}else if(PlayerPrefs.GetInt("LevelSelected", 0) == 2){
			Application.LoadLevel("medieval");
		}
	}
}
