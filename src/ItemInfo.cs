using UnityEngine;

public class ItemInfo
{
	public string id;
	public string idNr;
	public int rawPrice;
	public BuyStatus status;
	public int upgradePrice;
	public int upgradeLevel;
	public string typePrefix;
	public int levelRequirement;
	
	public string realMoney;
	public string packageId;

	//reference to other items in store
	public ItemInfo nextItem;
	public ItemInfo prevItem;
	
	public string name
	{
		get
		{
			// Localization key example: typePrefix "CANNON_" and id "chrome" give
			// "ITEM_NAME_CANNON_CHROME".
			return Localization.Get("ITEM_NAME_" + typePrefix.ToUpper() + id.ToUpper());
		}
	}

	public string shortName
	{
		get
		{
			return Localization.Get("ITEM_SHORTNAME_" + typePrefix.ToUpper() + id.ToUpper());
		}
	}
	
	public string description
	{
		get
		{
			return Localization.Get("ITEM_DESCRIPTION_" + typePrefix.ToUpper() + id.ToUpper());
		}
	}

	public string technicalDescription
	{
		get
		{
			// Unlike the other keys, this one carries no type prefix, so items sharing an id
			// across types share one technical description.
			return Localization.Get("ITEM_TECHNICAL_DESCRIPTION_" + id.ToUpper());
		}
	}
	
	public string lockedDescription
	{
		get
		{
			return Localization.Get("ITEM_LOCKED_DESCRIPTION_" + typePrefix.ToUpper() + id.ToUpper());
		}
	}
	
	public string specialShotName
	{
		get
		{
			return Localization.Get("ITEM_SPECIAL_" + typePrefix.ToUpper() + id.ToUpper());
		}
	}
	
	/**
	 * if the item is not yet acquired (like the cannons that the player didn't have yet), the 
	 * price is multiplied by 3, so the player only pays 33% of that price
	 * when the player already has the item.
	*/
	public int price
	{
		get
		{
			// Worked example: rawPrice 100 costs 300 before the item is acquired and 100 after.
			return this.rawPrice* (StoreInfo.ItemAcquired(this) ? 1 : 3);
		}
	}
}
