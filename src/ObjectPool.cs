/*
 * Keeps two parallel fixed-size sets of prefab instances, a plain one and an upgraded one, which
 * Initialize creates inactive and Reset replaces, so Reset must run after Initialize.
 * GetInstanceFromPool activates and hands out the first inactive instance of the requested set. It
 * stamps that index in the shared poolAge with a rising generation number and sends ResetInstance
 * to the object before returning it.
 */
using UnityEngine;

public class ObjectPool
{
	[System.NonSerialized]
	public GameObject[] pool;
	public GameObject[] upgradedPool;

	private int[] poolAge;
	private int generation;

	// Use this for initialization
	public void Initialize(int size, GameObject prefab, GameObject upgradedPrefab = null)
	{
		pool = new GameObject[size];
		upgradedPool = new GameObject[size];
		poolAge = new int[size];
		if(upgradedPrefab != null) {
			upgradedPool = new GameObject[size];
		}

		for(int i = 0; i < size; i++)
		{
			pool[i] = Object.Instantiate(prefab) as GameObject;
			pool[i].SetActive(false);
			poolAge[i] = 0;
			// With no upgraded prefab, the upgraded set holds copies of the plain prefab, so
			// upgraded requests still work.
			if(upgradedPrefab == null) {
				upgradedPrefab = prefab;
			}
			upgradedPool[i] = Object.Instantiate(upgradedPrefab) as GameObject;
			upgradedPool[i].SetActive(false);
		}
	}

	/// <summary>
	/// Assumes Initialize ran; replaces every instance, destroying the old ones.
	/// </summary>
	public void Reset(GameObject prefab, GameObject upgradedPrefab = null)
	{
		for(int i = 0; i < pool.Length; i++)
		{
			GameObject.Destroy(pool[i]);
			pool[i] = (GameObject) Object.Instantiate(prefab);
			pool[i].SetActive(false);
			poolAge[i] = 0;
			if(upgradedPrefab == null) {
				upgradedPrefab = prefab;
			}
			GameObject.Destroy(upgradedPool[i]);
			upgradedPool[i] = Object.Instantiate(upgradedPrefab) as GameObject;
			upgradedPool[i].SetActive(false);
		}
	}

	public GameObject GetInstanceFromPool(bool upgraded = false)
	{
		// If every instance of the requested set is active, the loop ends on the index with the
		// smallest generation, the one handed out longest ago, and reuses it while it is still
		// active; e.g. ages [5,2,7] give index 1.
		int oldest = poolAge[0];
		int index = 0;
		for(int i = 0; i < pool.Length; i++)
		{
			if(poolAge[i] < oldest){
				oldest = poolAge[i];
				index = i;
			}
			if(!upgraded && !pool[i].activeInHierarchy)
			{
				index = i;
				pool[i].SetActive(true);
				break;
			}
			if(upgraded && !upgradedPool[i].activeInHierarchy)
			{
				index = i;
				upgradedPool[i].SetActive(true);
				break;
			}
		}
		
		poolAge[index] = ++generation;
		GameObject instance;
		if(upgraded) {
			upgradedPool[index].SendMessage("ResetInstance", null, SendMessageOptions.DontRequireReceiver);
			instance = upgradedPool[index];
		}
		else {
			pool[index].SendMessage("ResetInstance", null, SendMessageOptions.DontRequireReceiver);
			instance = pool[index];
		}
		return instance;
	}
}
