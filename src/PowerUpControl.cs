/*
 * Logs each powerup use into a per-wave list, keyed by the wave controller's current wave, and
 * counts uses per powerup id in PlayerPrefs. GameControl.ShootPowerup calls NotifyPowerupUsage for
 * the head of its queue; instance is set in Start, so it is null until then.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerUpControl : MonoBehaviour {

	public static PowerUpControl instance;

	public static readonly int KOMODO_COUNT_ACHIEVEMENT = 3;
	public static readonly int POWERUP_COUNT_ACHIEVEMENT = 2;
	public static readonly int POWERUP_USES_UNLOCK_NEXT = 10;

	private Dictionary<int, List<PowerupUse>> _powerUpData;

	void Start ()
	{
		instance = this;
		_powerUpData = new Dictionary<int, List<PowerupUse>>();
	}

	public void NotifyPowerupUsage(PowerupBase powerup)
	{
		PowerupUse use = new PowerupUse()
		{
			PowerUp = powerup.id,
			TimeStamp = Time.time,
		};

		//On Powerup Used To Wave Data logging
		if(_powerUpData.ContainsKey(GameControl.instance.waveController.currentWave))
		{
			_powerUpData[GameControl.instance.waveController.currentWave].Add(use);
		}
		else
		{
			List<PowerupUse> used = new List<PowerupUse>();
			used.Add(use);
			_powerUpData.Add(GameControl.instance.waveController.currentWave,used);
		}

		// Increment the used count for the powerup on the device
		int uses = PlayerPrefs.GetInt("powerUpUse"+powerup.id, 0) + 1;
		PlayerPrefs.SetInt("powerUpUse"+powerup.id, uses);
		// Once a count reaches POWERUP_USES_UNLOCK_NEXT, e.g. the tenth use after nine stored, the
		// powerup's next store item is acquired and put into the stored queue. If a game is
		// running and a slot index came back, it also goes into GameControl's live queue at that
		// index; later uses skip all this because the item is already acquired.
		if(uses >= POWERUP_USES_UNLOCK_NEXT)
		{
			// unlock
			ItemInfo item = StoreInfo.Get().powerupInfo.items[powerup.id];
			if(item.nextItem != null && !StoreInfo.ItemAcquired(item.nextItem))
			{
				StoreInfo.AcquireItem(item.nextItem);
				int index = StoreInfo.Get().EnqueuePowerUp(item.nextItem.id);
				if(GameControl.instance != null && index != -1)
				{
					// also enqueue it!
					string powerupId = StoreInfo.Get().GetPowerupQueue(index);
					var queue = GameControl.instance.powerupQueue;
					queue[index] = ((GameObject) Instantiate(GameControl.instance.GetPowerupById(powerupId))).GetComponent<PowerupBase>();
				}
			}
		}

		CheckPowerUpAchievements();
	}

	public List<PowerupUse> GetCurrentWaveData()
	{
		// The indexer throws when the current wave has no logged use; NotifyPowerupUsage adds one
		// before calling CheckPowerUpAchievements.
		return _powerUpData[GameControl.instance.waveController.currentWave];
	}

	private void CheckPowerUpAchievements()
	{
		// addressing komodo achievement
		List<PowerupUse> data = GetCurrentWaveData();
		int komodosCount = 0;
		foreach(PowerupUse use in data)
		{
			if(use.PowerUp == "komodo"){
				komodosCount += 1;
			}
		}

	}
}
