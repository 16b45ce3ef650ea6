/*
 * A lazily created singleton that holds store state: three item tables parsed from resource text
 * files, plus balances, equipped items and unlocks kept in PlayerPrefs. The constructor replaces
 * each parsed item's status with the one implied by saved unlock and equip keys. The Buy methods
 * charge coinBalance, whose setter raises OnCoinBalanceChanged. An item's price is tripled until
 * it is marked acquired through AcquireItem. Powerup queue slots are separate string keys numbered
 * from zero.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using System.Globalization;

public class StoreInfo
{
	/// <summary>
	/// Cap applied by AddCoins; it is below int.MaxValue, so positive additions made through
	/// AddCoins cannot overflow.
	/// </summary>
	private const int MAXIMUM_BALANCE = 2000000000;

	public delegate void CoinBalanceChangedHandler(int new_balance);
	public event CoinBalanceChangedHandler OnCoinBalanceChanged;

	static StoreInfo instance;
	
	public BuyableItemsInfo levelInfo;
	public BuyableItemsInfo cannonInfo;
	public BuyableItemsInfo powerupInfo;
	
	/// <summary>
	/// Reads as 3 slots until a value is stored.
	/// </summary>
	public int availablePowerupSlots
	{
		get
		{ 
			return PlayerPrefs.GetInt("powerupSlots", 3);
		}
		set
		{
			PlayerPrefs.SetInt("powerupSlots", value);
		}
	}
	
	public string equippedCannon
	{
		get
		{
			// EquipCannon indexes cannonInfo.items with this value, so it must be a cannon id
			// present there.
			return PlayerPrefs.GetString("equippedCannon", "chrome");
		}
		
		set
		{
			PlayerPrefs.SetString("equippedCannon", value);
		}
	}
	
	public string equippedLevel
	{
		get
		{
			return PlayerPrefs.GetString("equippedLevel", "default");
		}
		
		set
		{
			PlayerPrefs.SetString("equippedLevel", value);
			// This is the only setter here that calls PlayerPrefs.Save; the others only call
			// PlayerPrefs setters.
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Searches the cannons in order and returns the idNr of the one whose id matches, or an empty
	/// string if none does; name must not be null.
	/// </summary>
	public string getCannonId(string name)
	{
		foreach (ItemInfo cannon in cannonInfo.items.Values)
		{
			if (name.Equals(cannon.id))
			{
				return cannon.idNr;
			}
		}
		return string.Empty;
	}
	
	public string getUnlockLevel(string name)
	{
		foreach (ItemInfo cannon in cannonInfo.items.Values)
		{
			if (name.Equals(cannon.id))
			{
				return cannon.levelRequirement.ToString();
			}
		}
		return string.Empty;
	}
	
	public int coinBalance
	{
		get
		{
			return PlayerPrefs.GetInt("coinBalance", 0);

		}
		set
		{
			// The value is stored before handlers are notified, so a handler that reads
			// coinBalance sees the new value.
			PlayerPrefs.SetInt("coinBalance", value);          

	                if (OnCoinBalanceChanged != null)
                {
	                    OnCoinBalanceChanged(value);
	                }
		}
	}
	
	public int doubleCoinsPowerupBalance
	{
		set
		{
			PlayerPrefs.SetInt("doubleCoinsPowerupBalance", value);

		}
		get
		{
			return PlayerPrefs.GetInt("doubleCoinsPowerupBalance", 0);
		}
	}
	
	public int lastResortPowerupBalance
	{
		get
		{
			return PlayerPrefs.GetInt("lastResortPowerupBalance", 0);
		}
		
		set
		{
			PlayerPrefs.SetInt("lastResortPowerupBalance", value);
		}
	}

	public int extraLivesBalance
	{
		get
		{
			return PlayerPrefs.GetInt("extraLivesBalance", 0);
		}
		
		set
		{
			PlayerPrefs.SetInt("extraLivesBalance", value);
		}
	}

	private StoreInfo()
	{
		cannonInfo = new BuyableItemsInfo((TextAsset)Resources.Load("cannon_store_info", typeof(TextAsset)));
		levelInfo = new BuyableItemsInfo((TextAsset)Resources.Load("level_info", typeof(TextAsset)));
		powerupInfo = new BuyableItemsInfo((TextAsset)Resources.Load("powerup_info", typeof(TextAsset)));

		// Saved state overrides the status set during parsing. The equipped level is forced to
		// unlocked and saved that way, and every other level follows its unlockLevel_ key.
		foreach (string item in levelInfo.items.Keys)
		{
			ItemInfo level = levelInfo.items[item];
			
			if (equippedLevel == level.id)
			{
				level.status = BuyStatus.EQUIPPED;
				PlayerPrefs.SetInt("unlockLevel_" + level.id, 1);
			}
			else if (PlayerPrefs.GetInt("unlockLevel_" + level.id, 0) == 0)
			{		
				level.status = BuyStatus.LOCKED;
			}
			else
			{		
				level.status = BuyStatus.UNLOCKED;
			}
		}


		// Cannons follow the same rule, except that a cannon whose price is 0 counts as unlocked
		// even without a saved key. Price is rawPrice, tripled if not acquired, so it is 0 only
		// when rawPrice is 0. Saved upgrade levels are restored here too.
		foreach (string item in cannonInfo.items.Keys)
		{
			ItemInfo cannon = cannonInfo.items[item];

			if (equippedCannon == cannon.id)
			{
				cannon.status = BuyStatus.EQUIPPED;
				PlayerPrefs.SetInt("unlockCannon_" + cannon.id, 1);
			}
			else if (PlayerPrefs.GetInt("unlockCannon_" + cannon.id, 0) == 0 && cannon.price > 0)
			{
				cannon.status = BuyStatus.LOCKED;
			}
			else
			{
				cannon.status = BuyStatus.UNLOCKED;
			}
	
			cannon.upgradeLevel = PlayerPrefs.GetInt("cannonUpgradeLevel_" + cannon.id, 0);
		}
	}

	/// <summary>
	/// Each later call returns the same instance.
	/// </summary>
	public static StoreInfo Get()
	{
		if (instance == null)
		{
			instance = new StoreInfo();
		}
	
		return instance;
	}

	public void BeginPurchase(string _productId)
	{
		Debug.Log ("BeginPurchase");
	}
	

	/// <summary>
	/// The old cannon is looked up before equippedCannon is overwritten. Both ids must be keys in
	/// cannonInfo.items, or the indexer throws KeyNotFoundException.
	/// </summary>
	public void EquipCannon(string new_cannon)
	{
		// unequip current cannon
		cannonInfo.items[equippedCannon].status = BuyStatus.UNLOCKED;

		// equip new cannon
		cannonInfo.items[new_cannon].status = BuyStatus.EQUIPPED;
		equippedCannon = new_cannon;
		Hashtable parameters = new Hashtable();
		parameters["Cannon"] = equippedCannon;
	}
	
	public void AddCoins(int amount, bool affectMissions = true)
	{
		// Clamps the amount so the balance stops at MAXIMUM_BALANCE: a balance of 1,999,999,900
		// plus 500 adds only 100. Negative amounts pass through unchanged.
		amount = Mathf.Min(amount, MAXIMUM_BALANCE - this.coinBalance);

		coinBalance += amount;
		
	}

	public void AddLastResort(int amount, bool affectMissions = true)
	{
		lastResortPowerupBalance += amount;

	}

	public bool BuyCannon(string cannon)
	{
		// Only a locked cannon is charged; for a cannon that is already unlocked or equipped, the
		// method just returns true.
		if (cannonInfo.items[cannon].status == BuyStatus.LOCKED)
		{
			// The price is tripled unless the cannon is acquired: a rawPrice of 500 costs 1500
			// here.
			int afterPrice = cannonInfo.items[cannon].price;
			
			if (afterPrice > coinBalance)
			{
				Debug.Log("Buy Cannon: Not enough coins");
			}
			else
			{
				coinBalance -= afterPrice;
				cannonInfo.items[cannon].status = BuyStatus.UNLOCKED;
				PlayerPrefs.SetInt("unlockCannon_" + cannonInfo.items[cannon].id, 1);
				StoreInfo.AcquireItem(cannonInfo.items[cannon]);
				Hashtable parameters = new Hashtable();
				parameters["Cannon"] = cannon;
			}
		}

		// True if the cannon is now owned or already was; false only when it stays locked for lack
		// of coins.
		return (cannonInfo.items[cannon].status != BuyStatus.LOCKED);
	}
	
	public int GetCannonUpgradeLevel(string cannon)
	{
		return cannonInfo.items[cannon].upgradeLevel;
	}
	
	public bool BuyCannonUpgrade(string cannon)
	{
		if (cannonInfo.items[cannon].status == BuyStatus.LOCKED)
		{
			Debug.Log( "Tried to buy an upgrade for cannon " + cannon + " but the cannon is still locked; ignoring" );
			return false;
		}

		// A cost of 0 also means no further upgrades are available.
		int upgradeCost = GetCannonUpgradeCost(cannon);
		
		if (upgradeCost == 0)
		{
			Debug.Log( "Tried to upgrade cannon " + cannon + " but it is either at max level or has no upgrades; ignoring" );
			return false;
		}
		
		if ( upgradeCost > coinBalance )
		{
			Debug.Log( "Tried to upgrade cannon " + cannon + " but there are not enough coins; ignoring" );
			return false;
		}

		coinBalance -= upgradeCost;
		string upgradeKey = "cannonUpgradeLevel_" + cannon;
		ItemInfo c = cannonInfo.items[cannon];
		// Raises the in-memory level and saves it under the same key the constructor reads.
		PlayerPrefs.SetInt( upgradeKey, c.upgradeLevel = c.upgradeLevel + 1);
		string upgradeString = "Cannon";
		upgradeString += CultureInfo.InvariantCulture.TextInfo.ToTitleCase(cannon.Replace('_', ' '));
		upgradeString += string.Format("Level{0}",cannonInfo.items[cannon].upgradeLevel);
		return true;
	}

	public int GetCannonUpgradeCost(string cannon)
	{
		// Upgrades stop at level 3 or when the cannon has no upgrade price. The cost doubles per
		// level: an upgradePrice of 100 gives 100, 200 and 400 for levels 0, 1 and 2.
		if (cannonInfo.items[cannon].upgradePrice == 0 || cannonInfo.items[cannon].upgradeLevel >= 3)
		{
			return 0;
		}
	
		return (int)(cannonInfo.items[cannon].upgradePrice * Mathf.Pow (2,cannonInfo.items[cannon].upgradeLevel));
	}
	
	/// <summary>
	/// Charges the level's current price and saves its unlockLevel_ key; unlike BuyCannon, it
	/// writes no itemAcquired key.
	/// </summary>
	public bool BuyLevel(string level)
	{
		if (levelInfo.items[level].status == BuyStatus.LOCKED )
		{
			if (levelInfo.items[level].price > coinBalance)
			{
				Debug.Log("Buy Level: Not enough coins: " + level);
			}
			else
			{
				coinBalance -= levelInfo.items[level].price;
				levelInfo.items[level].status = BuyStatus.UNLOCKED;
				PlayerPrefs.SetInt("unlockLevel_" + levelInfo.items[level].id, 1);
				Hashtable parameters = new Hashtable();
				parameters["Level"] = level;
			}
		}

		return (levelInfo.items[level].status != BuyStatus.LOCKED);
	}
	
	public void UnlockAllCannons()
	{
		foreach (ItemInfo cannon in cannonInfo.items.Values)
		{
			PlayerPrefs.SetInt("unlockCannon_" + cannon.id, 1);
			// The equipped cannon stays equipped, and every other cannon becomes unlocked; all are
			// marked acquired.
			cannon.status = (cannon.status == BuyStatus.EQUIPPED) ? BuyStatus.EQUIPPED : BuyStatus.UNLOCKED;
			AcquireItem(cannon);
		}
	}

	public bool AllLevelsUnlocked()
	{
		// Equipped levels count as unlocked, and an empty table returns true.
		return Enumerable.All(this.levelInfo.items, level => level.Value.status != BuyStatus.LOCKED);
	}

	public string GetPowerupQueue(int position)
	{
		string queue = PlayerPrefs.GetString("powerupQueue" + position);
		
		// An unset slot reads as the empty string and is returned as null.
		return (queue == string.Empty) ? null : queue;
	}
	
	public void SetPowerupQueue(int position, string id)
	{
		PlayerPrefs.SetString("powerupQueue" + position, id);
	}
	
	/// <summary>
	/// Fills the lowest-numbered empty slot below availablePowerupSlots and returns its index, or
	/// -1 when all slots are taken.
	/// </summary>
	public int EnqueuePowerUp(string id)
	{
		for (int slot = 0; slot < StoreInfo.Get().availablePowerupSlots; slot++)
		{
			if (StoreInfo.Get().GetPowerupQueue(slot) == null)
			{
				StoreInfo.Get().SetPowerupQueue(slot, id);
				return slot;
			}
		}
		return -1;
	}
	
	
	public void AcquireCannonItem(string id)
	{
		AcquireItem(cannonInfo.items[id]);
	}
	
	public void AcquirePowerupItem(string id)
	{
		AcquireItem(powerupInfo.items[id]);
	}

	public static bool ItemAcquired(ItemInfo item)
	{
		// Without a stored key, an item counts as acquired only if its status is UNLOCKED, so an
		// equipped or locked item without the key does not count.
		return PlayerPrefs.GetInt("itemAcquired" + item.id, item.status == BuyStatus.UNLOCKED ? 1 : 0) == 1;
	}
	
	public static void AcquireItem(ItemInfo item)
	{
		PlayerPrefs.SetInt("itemAcquired" + item.id, 1);
	}
	
	/**
	 * powerup slots have an exponential growing price.
	 * the base price of the item is multiplied with 2 to the power of
	 * the number of owned slots -3
	 *
	 * So: if you have 4 powerup slots, and you want to buy another one, you need to pay
	 * the base price times 2 ^ (4-3) = the base price times 2
	*/
	public int GetPowerupSlotPrice()
	{
		int level = StoreInfo.Get().availablePowerupSlots;
		// This price is already tripled while the slot item is not acquired.
		int base_price = powerupInfo.items["powerup_slot"].price;

		// This equals level minus 3. With two slots it is -1, and the int cast of 0.5 makes the
		// price 0.
		int delta_level = level+2-5;

		int final_price;

		final_price = base_price * (int)(Mathf.Pow(2f,delta_level));

		
		return final_price;
	}


}
