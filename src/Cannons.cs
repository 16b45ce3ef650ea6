/*
 * Holds inspector-editable data for each cannon: a name, a feature text and a two-entry array of
 * upgrade attributes.
 */
using UnityEngine;

public class Cannons : MonoBehaviour {
	
	[System.Serializable]
	public class cProperties
	{
		public string name;
		public string feature;
		
		[System.Serializable]public struct cAttributes
		{
			public int strenght;
			public int speed;
			public int critical;
		}
		
		public cAttributes[] upgrades = new cAttributes[2];
	}
	
	
	public cProperties[] cannons;
}
