/*
 * Drives the cannon details popup and the locked-cannon popup. OpenPopUp takes the clicked cell,
 * whose lowercased name is the cannon id. Locked cannons show only their name, unlock level and
 * image. Others show name, description, an equipped background, star bars and upgrade buttons.
 * Each star bar adds the saved upgrade level for a stat to the cannon's base value in upgrades[0],
 * and needUpgrade shows a button while that sum is below upgrades[1]. SelectCannons uses the
 * cannonName and idCannon left by the last OpenPopUp, so it must come after one.
 */
using UnityEngine;

public class PopUpCannons : MonoBehaviour{

	private Cannons c;
	private int idCannon;
	private GameObject popup;
	private GameObject layout;
	private GameObject labels;
	private Transform strenght;
	private Transform speed;
	private Transform critical;

	private Transform popupLocked;
	private UISprite cannonImage;
	private UILabel description;
	private UILabel nameCannon;

    private string cannonName = string.Empty;

    void Start()
    {
    	// Cannon stats come from a Cannons component on the object tagged "global_variables",
    	// which must exist when Start runs.
    	c = GameObject.FindGameObjectWithTag("global_variables").GetComponent<Cannons>();
		popup = transform.FindChild("PopUp").gameObject;
		layout = popup.transform.FindChild("Layout").gameObject;
		labels = layout.transform.FindChild("Labels").gameObject;
		strenght = popup.transform.FindChild("Strenght").FindChild("Stars");
		speed = popup.transform.FindChild("Speed").FindChild("Stars");
		critical = popup.transform.FindChild("Critical").FindChild("Stars");

		popupLocked = transform.FindChild("PopUpLocked");
		cannonImage = popupLocked.FindChild("Images").FindChild("CannonImage").GetComponent<UISprite>();
		nameCannon = popupLocked.FindChild("Labels").FindChild("Name").GetComponent<UILabel>();
		description = popupLocked.FindChild("Labels").FindChild("Description").GetComponent<UILabel>();

    }
  
    public void OpenPopUp(Transform cannon)
    {
    	cannonName = cannon.name.ToLower();

    	// The dictionary indexer throws KeyNotFoundException when the lowercased name is not a
    	// catalogue key, so cell names must match ids apart from case.
    	if(StoreInfo.Get().cannonInfo.items[cannonName].status==BuyStatus.LOCKED)
		{
			nameCannon.text = Localization.Get("ITEM_NAME_CANNON_" + cannonName.ToUpper());
			string levelUpgrade = StoreInfo.Get().getUnlockLevel(cannonName);
			description.text = Localization.Get("CANNON_LOCKED_DESCRIPTION").Replace("{level}", levelUpgrade);
			cannonImage.spriteName = cannonName;
			popupLocked.gameObject.SetActive(true);
			// Returns before idCannon is set, so idCannon keeps the value from the previous
			// unlocked cannon.
			return;
		}

		if(StoreInfo.Get().equippedCannon.Equals(cannonName))
		{
			layout.transform.FindChild("Images").FindChild("BackGround").GetComponent<UISprite>().spriteName = "selectedCannon";
		}else{
			layout.transform.FindChild("Images").FindChild("BackGround").GetComponent<UISprite>().spriteName = "background";
		}

    	idCannon = System.Convert.ToInt32(StoreInfo.Get().getCannonId(cannonName));

    	int strenghBar = PlayerPrefs.GetInt("cannonUpgradeLevel_strenght_" + cannonName, 0);
    	int speedBar = PlayerPrefs.GetInt("cannonUpgradeLevel_speed_" + cannonName, 0);
    	int criticalBar = PlayerPrefs.GetInt("cannonUpgradeLevel_critical_" + cannonName, 0);

    	layout.transform.FindChild("Images").FindChild("CannonImage").GetComponent<UISprite>().spriteName = cannonName;
		labels.transform.FindChild("Name").GetComponent<UILabel>().text = Localization.Get("ITEM_NAME_CANNON_" + cannonName.ToUpper());

		// All upgrade buttons and the locker are hidden first, so only the stats that needUpgrade
		// approves end up shown.
		layout.transform.FindChild("Buttons").FindChild("UpgradeStrenght").gameObject.SetActive(false);
		layout.transform.FindChild("Buttons").FindChild("UpgradeSpeed").gameObject.SetActive(false);
		layout.transform.FindChild("Buttons").FindChild("UpgradeCritical").gameObject.SetActive(false);
		layout.transform.FindChild("Buttons").FindChild("Locker").gameObject.SetActive(false);
		labels.transform.FindChild("Description").GetComponent<UILabel>().text = Localization.Get("ITEM_DESCRIPTION_CANNON_" + cannonName.ToUpper());


		if(needUpgrade(strenghBar,0))
		{
			layout.transform.FindChild("Buttons").FindChild("UpgradeStrenght").gameObject.SetActive(true);
		}
		if(needUpgrade(speedBar,1))
		{
			layout.transform.FindChild("Buttons").FindChild("UpgradeSpeed").gameObject.SetActive(true);
		}
		if(needUpgrade(criticalBar,2))
		{
			layout.transform.FindChild("Buttons").FindChild("UpgradeCritical").gameObject.SetActive(true);
		}

		// Every star is reset to off before filling, because the same star objects are reused for
		// every cannon.
		for(int i = 0; i < 5; i ++)
		{
			strenght.FindChild((i+1).ToString()).GetComponent<UISprite>().spriteName = "star_off_upgrade";
			speed.FindChild((i+1).ToString()).GetComponent<UISprite>().spriteName = "star_off_upgrade";
			critical.FindChild((i+1).ToString()).GetComponent<UISprite>().spriteName = "star_off_upgrade";
		}

		// Stars lit = saved upgrades + base. For example, base 2 with one bought upgrade lights
		// stars 1 to 3; any sum above 5 lights all five.
		strenghBar += c.cannons[idCannon].upgrades[0].strenght;
		for(int i = 0; i < 5; i ++)
		{
			if(i < strenghBar) strenght.FindChild((i+1).ToString()).GetComponent<UISprite>().spriteName = "star_upgrade";
		}

		speedBar += c.cannons[idCannon].upgrades[0].speed;
		for(int i = 0; i < 5; i ++)
		{
			if(i < speedBar) speed.FindChild((i+1).ToString()).GetComponent<UISprite>().spriteName = "star_upgrade";
		}

		criticalBar += c.cannons[idCannon].upgrades[0].critical;
		for(int i = 0; i < 5; i ++)
		{
			if(i < criticalBar) critical.FindChild((i+1).ToString()).GetComponent<UISprite>().spriteName = "star_upgrade";
		}

		popup.SetActive(true);
    }

    //upgradeLevel é referente ao nivel do upgrade que o player tem
    //caso o player tenha a upgrade level maior que a necessaria retorna false, 
    //caso o player não tenha upgrade level retorna true
    public bool needUpgrade(int upgradeLevel, int tipo)
    {
    	int actuallyLevelBeforeUpgrade = 0;
    	int actuallyLevelAfterUpgrade = 0;
    	
    	//força
    	if(tipo==0)
    	{
    		actuallyLevelBeforeUpgrade = c.cannons[idCannon].upgrades[0].strenght;
    		actuallyLevelAfterUpgrade = c.cannons[idCannon].upgrades[1].strenght;
    	}
    	//velocidade
    	else if(tipo==1)
    	{
    		actuallyLevelBeforeUpgrade = c.cannons[idCannon].upgrades[0].speed;
    		actuallyLevelAfterUpgrade = c.cannons[idCannon].upgrades[1].speed;
    	}
    	//critico
    	else if(tipo==2)
    	{
    		actuallyLevelBeforeUpgrade = c.cannons[idCannon].upgrades[0].critical;
    		actuallyLevelAfterUpgrade = c.cannons[idCannon].upgrades[1].critical;
    	}

    	if(actuallyLevelBeforeUpgrade!=actuallyLevelAfterUpgrade)
		{
			if((actuallyLevelBeforeUpgrade + upgradeLevel) < actuallyLevelAfterUpgrade)
			{
				return true;
			}else{
				return false;
			}
		}else{
			return false;
		}
    }

    public void SelectCannons()
    {
    	int strenghBar = c.cannons[idCannon].upgrades[0].strenght;
		int speedBar = c.cannons[idCannon].upgrades[0].speed;
		int criticalBar = c.cannons[idCannon].upgrades[0].critical;

    	// The ball stats stored for gameplay are the same sums the star bars show: saved upgrade
    	// level plus base.
    	PlayerPrefs.SetInt("speedBall", (PlayerPrefs.GetInt("cannonUpgradeLevel_speed_" + cannonName, 0) + speedBar));
    	PlayerPrefs.SetInt("strenghtBall", (PlayerPrefs.GetInt("cannonUpgradeLevel_strenght_" + cannonName, 0) + strenghBar));
    	PlayerPrefs.SetInt("criticalHit", (PlayerPrefs.GetInt("cannonUpgradeLevel_critical_" + cannonName, 0) + criticalBar));

    	StoreInfo.Get().EquipCannon(cannonName);

    	// Repaints the store grid so the newly equipped cannon gets the selected cell. This relies
    	// on CannonsStore being enabled, since its instance is set in its OnEnable.
    	CannonsStore.instance.UpdateCannons();
    	
    	// The popup background changes only if EquipCannon actually made this cannon the equipped
    	// one.
    	if(StoreInfo.Get().equippedCannon.Equals(cannonName))
		{
			layout.transform.FindChild("Images").FindChild("BackGround").GetComponent<UISprite>().spriteName = "selectedCannon";
		}
		GameControl.instance.cannon.ReinitCannon();
	}
}
