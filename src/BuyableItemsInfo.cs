/*
 * Parses a store text asset into items keyed by id. Each record is a whitespace-separated line
 * (id, idNr, price, optional upgrade price, optional level requirement) followed by a "---" line.
 * Records are linked to their neighbours in file order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class BuyableItemsInfo 
{
	[System.NonSerialized]
	public readonly Dictionary<string,ItemInfo> items = new Dictionary<string,ItemInfo>();

	public BuyableItemsInfo(TextAsset text)
	{
		StringReader reader = new StringReader(text.text);
		string type = string.Empty;
		
		// A name that matches none of the prefixes leaves type empty, so the prefix becomes just
		// "_".
		if(text.name.StartsWith("cannon_"))
		{
			type = "CANNON";
		}
		
		if(text.name.StartsWith("level_"))
		{
			type = "LEVEL";
		}
		
		if(text.name.StartsWith("powerup_"))
		{
			type = "POWERUP";
		}
		
		type += "_";
		
		ItemInfo prevItem = null;

		while (true)
		{
			ItemInfo cannonInfo = new ItemInfo();
			
			string idLine = reader.ReadLine();
			
			if (idLine == null)
			{
				break;
			}
			
			string[] values = idLine.Split();
			
			cannonInfo.id = values[0];
			cannonInfo.idNr = values[1];
			cannonInfo.rawPrice = int.Parse(values[2]);
			cannonInfo.upgradePrice = (values.Length > 3) ? int.Parse(values[3]) : 0;
			cannonInfo.upgradeLevel = 0;
			
			cannonInfo.typePrefix = type;
			cannonInfo.levelRequirement = (values.Length > 4) ? int.Parse(values[4]) : 0;
			
			// A free item, or one with no level requirement, starts unlocked and is marked
			// acquired in PlayerPrefs.
			if(cannonInfo.rawPrice == 0 || cannonInfo.levelRequirement == 0)
			{
				cannonInfo.status = BuyStatus.UNLOCKED;
				StoreInfo.AcquireItem(cannonInfo);
			}
			else
			{
				cannonInfo.status = BuyStatus.LOCKED;
			}
			
			string splitLine = reader.ReadLine();
			// A record without a following "---" line is neither linked nor added to items.
			if(splitLine != "---")
			{
				continue;
			}
			
			
			if(prevItem != null)
			{
				prevItem.nextItem = cannonInfo;
			}
			
			cannonInfo.prevItem = prevItem;
			prevItem = cannonInfo;
			
			items.Add(cannonInfo.id, cannonInfo);
		}
	}

}
