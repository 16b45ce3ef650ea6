/*
 * Parses the rewards table text into RewardInfo records keyed by level and linked to their
 * neighbours. Each record is a "level reward" line split on whitespace, followed by a line that
 * must be "---". A record without that line is dropped and not linked.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
public class RewardInfo {
	public string level;
	public string reward;
	public RewardInfo nextItem;
	public RewardInfo prevItem;
	
	
}

public class RewardsInfo
{
	[NonSerialized]
	public readonly Dictionary<string,RewardInfo> items = new Dictionary<string,RewardInfo>();
	
	public RewardsInfo(TextAsset text) {
		
		
		StringReader sr = new StringReader(text.text);
		
		RewardInfo lastItem = null; 
		while(true) {
			
			RewardInfo item = new RewardInfo();
			
			string line = sr.ReadLine();
			
			if (line == null) break;
			string[] vals = line.Split();
			item.level = vals[0];
			item.reward = vals[1];
			
		    line = sr.ReadLine();
			
			
			if (line != "---") continue;				
			
			if (lastItem != null) {
				lastItem.nextItem = item;
			}
			item.prevItem = lastItem;
			lastItem = item;
			// Dictionary.Add throws ArgumentException on a repeated level.
			items.Add(item.level, item);
			
			
			
		}
		
	}
	
}
