/*
 * Spawns an EvilMage from MagePrefab at wave starts, as a child of this object, when none is
 * alive. It subscribes to GameControl's wave event in Start and unsubscribes in OnDestroy.
 */
using System;
using UnityEngine;

public class EvilMageController : MonoBehaviour 
{
	private static EvilMageController _instance;
	public static  EvilMageController Instance
	{
		get 
		{
			return _instance;
		}
	}


	public bool 	SpawnEveryWave;
	public GameObject MagePrefab;
	private EvilMage _mageInstance;
	
	void Start()
	{
		_instance = this;
		GameControl.instance.OnWaveStart += OnWaveStart;
	}

	void OnDestroy()
	{
		if (GameControl.instance != null)
		{
			GameControl.instance.OnWaveStart -= OnWaveStart;
		}
	}

	private void OnWaveStart(WaveController.WaveInfo info)
	{
		// Random.Range(1, 26) yields 1 to 25, so at wave 5 the chance is 5/25 = 20%, and from wave
		// 25 on a mage always spawns.
		if (GameControl.instance.waveController.currentWave == 0 || UnityEngine.Random.Range(1, 26) <= GameControl.instance.waveController.currentWave || SpawnEveryWave)
		{
			if (_mageInstance == null)
			{
				InstantiateMage();
			}
		}
	}

	private void InstantiateMage()
	{
		var instance = (GameObject) GameObject.Instantiate(MagePrefab);
		_mageInstance = instance.GetComponent<EvilMage>();
		
		_mageInstance.transform.parent = this.transform;
		_mageInstance.Spawn();
	}
}
