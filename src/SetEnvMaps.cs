/*
 * Keeps the cubemaps whose names start with the equipped level name plus an underscore, in list
 * order. It then gives each material the one at its rounded _Roughness; e.g. a roughness of 1.4
 * selects the second match.
 */
using UnityEngine;

public class SetEnvMaps : MonoBehaviour {
	
	public Material[] materialList;
	public Cubemap[] cubemaps;

	void Awake () {
		
		int mapCount = 0;
		Cubemap[] maps = new Cubemap[4];
		foreach(Cubemap map in cubemaps)
		{
			if(map.name.StartsWith(StoreInfo.Get().equippedLevel + "_"))
				maps[mapCount++] = map;
		}
		cubemaps = maps;

		foreach(Material mat in materialList)
		{
			int roughness = Mathf.RoundToInt(mat.GetFloat("_Roughness"));
			mat.SetTexture("_Reflect", cubemaps[roughness]);
		}
	}

}
