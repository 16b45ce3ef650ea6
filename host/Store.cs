// The in-game store that opens between waves, as the level scenes hold it.
using UnityEngine;

public static partial class Scenes
{
	static GameObject Store(Transform ui)
	{
		GameObject store = Go("Store", ui, false);
		Go("FirstScreen", store.transform, false);
		store.AddComponent<StoreInit>();
		return store;
	}
}
