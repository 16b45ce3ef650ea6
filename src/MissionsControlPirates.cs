/*
 * Tracks the player's progress on a fixed, looping list of three-objective missions and stores it
 * in PlayerPrefs. Gameplay code calls the On... event handlers on the lazily created singleton.
 * Each handler maps its event to an objective type and modifier and passes it to
 * Mission.DoProgress on the current mission. When an objective reaches its requirement, the nested
 * classes call back into OnObjectiveCompleted. That method shows the notification child and, once
 * every objective is done, advances the mission index, bumps the completed counter and queues
 * snapshots for the UI. Per-match, per-wave and no-death limits depend on OnGameStarted,
 * OnWaveStarted and OnLostLife being called to reset incomplete objectives.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Linq;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Text;
using System.Collections.Generic;

public class MissionsControlPirates : MonoBehaviour
{
	/// <summary>
	/// Holds the title, message and icon for a popup and cannot be changed after construction;
	/// Modifier stays null unless the four-argument constructor is used.
	/// </summary>
	public class Notification
	{
		public readonly string Title;
		public readonly string Message;
		public readonly IconType IconType;
		public readonly string Modifier;
		public Notification(string title, string message, IconType iconType)
		{
			this.Title = title;
			this.Message = message;
			this.IconType = iconType;
		}
		public Notification(string title, string message, IconType iconType, string modifier)
		{
			this.Title = title;
			this.Message = message;
			this.IconType = iconType;
			this.Modifier = modifier;
		}
	}
	
	/// <summary>
	/// One goal within a mission. Progress is mutable and grows through Mission.DoProgress, while
	/// the other fields come from the static MissionList and can be rewritten by the UnlockTheme
	/// swap in Mission.
	/// </summary>
	public class ObjectiveDefinition
	{
		public ObjectiveType ObjectiveType;
		public int Requirement;
		public LimitationType LimitationType = LimitationType.None;
		public string Modifier = string.Empty;
		public int Progress = 0;
		

		public ObjectiveDefinition(ObjectiveType objectiveType, int requirement, LimitationType limitationType, string modifier)
		{
			this.ObjectiveType = objectiveType;
			this.Requirement = requirement;
			this.LimitationType = limitationType;
			this.Modifier = modifier;
			this.Progress = 0;
		}

		public ObjectiveDefinition(ObjectiveType objectiveType, int requirement, LimitationType limitationType)
			: this(objectiveType, requirement, limitationType, string.Empty)
		{
		}
		public ObjectiveDefinition(ObjectiveType objectiveType, int requirement, string modifier)
			: this(objectiveType, requirement, LimitationType.None, modifier)
		{
		}
		public ObjectiveDefinition(ObjectiveType objectiveType, int requirement)
			: this(objectiveType, requirement, LimitationType.None, string.Empty)
		{
		}

		/// <summary>
		/// A Requirement of zero or less counts as complete at once; Progress may go past
		/// Requirement because DoProgress keeps adding after completion.
		/// </summary>
		public bool IsComplete 
		{
			get { return Progress >= Requirement; }
		}

		/// <summary>
		/// Requirement is not part of the key, so objectives in different missions with the same
		/// type, modifier and limitation share one PlayerPrefs slot. For example, Coins 150 and
		/// Coins 700 both map to "ProgressCoinsNone" plus the "PI" suffix that callers append.
		/// Completing a mission deletes these slots so the next mission starts from zero.
		/// </summary>
		public string PrefsKey { get { return "Progress" + ObjectiveType + Modifier + LimitationType; } }

		public string DescriptiveString
		{
			get
			{
				// Looks up the template by the upper-cased type name, e.g.
				// MISSIONS_DESCRIPTION_WAVE, and switches to the _NOMODIFIER variant when the
				// template expects a modifier but this objective has none.
				string text = Localization.Get("MISSIONS_DESCRIPTION_" + ObjectiveType.ToString().ToUpper());
				if (text.Contains("{modifier}") && Modifier == string.Empty)
					text = Localization.Get("MISSIONS_DESCRIPTION_" + ObjectiveType.ToString().ToUpper() + "_NOMODIFIER");
				string modifierText = Modifier;
				if (modifierText != string.Empty)
				{
					if (ObjectiveType == ObjectiveType.Score) modifierText = Localization.Get("ITEM_NAME_CANNON_" + Modifier.ToUpper());
					if (ObjectiveType == ObjectiveType.EnemyKnockDown || ObjectiveType == ObjectiveType.EnemyHit) modifierText = Localization.Get(Modifier.ToUpper() + "_NAME");
					if (ObjectiveType == ObjectiveType.Wave) modifierText =Localization.Get("ITEM_NAME_LEVEL_" + Modifier.ToUpper());
					if (ObjectiveType == ObjectiveType.PowerupPick || ObjectiveType == ObjectiveType.PowerupUse || ObjectiveType == ObjectiveType.PowerupFinishWave) 
						modifierText = Localization.Get("ITEM_NAME_POWERUP_" + Modifier.ToUpper());
				}
				text = text.Replace("{total}", this.Requirement.ToString(CultureInfo.InvariantCulture));
				text = text.Replace("{modifier}", modifierText);
				// The limitation is added in parentheses, or the placeholder is removed when the
				// limitation is None.
				text = text.Replace("{limitation}", LimitationType == LimitationType.None? string.Empty : " (" + Localization.Get("MISSIONS_" + LimitationType.ToString().ToUpper()) + ")");
				// The remaining-count suffix is added only for incomplete objectives with a
				// requirement above one. With Requirement 10 and Progress 9 it picks
				// MISSIONS_LEFT_SINGULAR with {left} = 1; with Progress 3 it picks PLURAL with 7.
				if (!this.IsComplete && Requirement > 1)
					text = text + " " + Localization.Get("MISSIONS_LEFT_" + (Requirement - Progress > 1 ? "PLURAL" : "SINGULAR"))
						.Replace("{left}", (Requirement - Progress).ToString(CultureInfo.InvariantCulture));
				return text;
			}
		}

		/// <summary>
		/// Completion is reported only on the change from incomplete to complete, so calling this
		/// on an already complete objective does nothing and raises no second notification.
		/// </summary>
		public void ForceCompletion()
		{
			if (IsComplete)
				return;
			Progress = Requirement;
			Instance.OnObjectiveCompleted(this);
		}
	}

	/// <summary>
	/// Missions are shared static instances from MissionList, so progress written to them is global
	/// game state rather than per controller.
	/// </summary>
	public class Mission
	{
		public ObjectiveDefinition[] Objectives;

		public Mission(ObjectiveDefinition[] objectives)
		{
			this.Objectives = objectives;
		}

		/// <summary>
		/// Every objective of the given type is credited, not just the first. An objective with an
		/// empty Modifier accepts any modifier; otherwise the comparison ignores case, so
		/// "volcannon" matches an equipped cannon named "VOLCANNON". OnObjectiveCompleted fires
		/// only when this call moves an objective from incomplete to complete.
		/// </summary>
		public void DoProgress(ObjectiveType objectiveType, int progress, string modifier = "")
		{
			foreach (var missionObjective in this.Objectives)
			{
				if (missionObjective.ObjectiveType == objectiveType)
				{
					if (missionObjective.Modifier == string.Empty || missionObjective.Modifier.ToLowerInvariant() == modifier.ToLowerInvariant())
					{
						var wasComplete = missionObjective.IsComplete;
						missionObjective.Progress += progress;
						if (!wasComplete && missionObjective.IsComplete)
							Instance.OnObjectiveCompleted(missionObjective);
					}
				}
			}
		}

		/// <summary>
		/// Clears progress in memory and in PlayerPrefs for every objective of this mission. When
		/// the store reports all levels unlocked, an UnlockTheme objective is permanently rewritten
		/// into a Score 10000 objective, which also changes its PrefsKey.
		/// </summary>
		public void ResetProgress()
		{
			foreach (var objective in Objectives)
			{
				objective.Progress = 0;
				PlayerPrefs.DeleteKey(objective.PrefsKey + "PI");

				if (objective.ObjectiveType == ObjectiveType.UnlockTheme && StoreInfo.Get().AllLevelsUnlocked())
				{
					objective.ObjectiveType = ObjectiveType.Score;
					objective.Requirement = 10000;
				}
			}
		}

		/// <summary>
		/// Completed objectives keep their progress; only unfinished objectives of this type are
		/// zeroed, both in memory and in PlayerPrefs.
		/// </summary>
		public void ResetIncompleteProgress(ObjectiveType objectiveType)
		{
			foreach (var objective in this.Objectives.Where(objective => objective.ObjectiveType == objectiveType && !objective.IsComplete))
			{
				objective.Progress = 0;
				PlayerPrefs.DeleteKey(objective.PrefsKey + "PI");
			}
		}

		/// <summary>
		/// Enforces limitations. For example, losing a life zeroes every unfinished WithoutDying
		/// objective, so a Wave 5 WithoutDying goal standing at 4 restarts from 0.
		/// </summary>
		public void ResetIncompleteProgress(LimitationType limitationType)
		{
			foreach (var objective in this.Objectives.Where(objective => objective.LimitationType == limitationType && !objective.IsComplete))
			{
				objective.Progress = 0;
				PlayerPrefs.DeleteKey(objective.PrefsKey + "PI");
			}
		}

		public void LoadProgress()
		{
			foreach (var objective in Objectives)
			{
				// The value is read under the original key before any UnlockTheme swap below;
				// after the swap, the objective saves under the new Score key.
				objective.Progress = PlayerPrefs.GetInt(objective.PrefsKey + "PI", 0);

				if (objective.ObjectiveType == ObjectiveType.UnlockTheme && StoreInfo.Get().AllLevelsUnlocked())
				{
					objective.ObjectiveType = ObjectiveType.Score;
					objective.Requirement = 10000;
				}
			}
		}

		public void SaveProgress()
		{
			foreach (var objective in Objectives)
			{
				PlayerPrefs.SetInt(objective.PrefsKey + "PI", objective.Progress);
			}
		}
	}

	public class MissionReward
	{
		public enum RewardType
		{
			Coins,
			CannonUnlock,
			ExtraLives,
			None
		}

		public RewardType Type;
		public int Quantity;
		public string Modifier;
		public int Level;

		public MissionReward(RewardType type, int quantity, string modifier)
		{
			this.Type = type;
			this.Quantity = quantity;
			this.Modifier = modifier;
		}

		public MissionReward(RewardType type, int quantityOrAlternativeCoins) : this(type, quantityOrAlternativeCoins, string.Empty)
		{
		}
		/// <summary>
		/// The coin amount is stored in Quantity alongside the modifier, so DoReward's CannonUnlock
		/// branch reads only Modifier while Quantity carries the coins.
		/// </summary>
		public MissionReward(RewardType type, string modifier, int alternativeCoins) : this(type, alternativeCoins, modifier)
		{
		}
	}

	public const int MaxLevel = 20;

	/// <summary>
	/// Missions are played in order and wrap back to the first after the last. Every entry has
	/// exactly three objectives, which CurrentLevelProgress relies on when it divides by 3.
	/// </summary>
	public static readonly Mission[] MissionList = new[]
		{
			new Mission(new[]
				{
		            new ObjectiveDefinition(ObjectiveType.Wave, 10),
		            new ObjectiveDefinition(ObjectiveType.Score, 10000),
		            new ObjectiveDefinition(ObjectiveType.Wave, 5, LimitationType.WithoutDying)
				}),

			new Mission(new[]
				{
                    new ObjectiveDefinition(ObjectiveType.TentacleHit, 20),
                    new ObjectiveDefinition(ObjectiveType.Coins, 150),
                    new ObjectiveDefinition(ObjectiveType.PowerupUse, 7, LimitationType.SingleMatch)
				}),

			new Mission(new[]
				{
                    new ObjectiveDefinition(ObjectiveType.Wave, 10, LimitationType.SingleMatch),
                    new ObjectiveDefinition(ObjectiveType.PowerupUse, 7, "PUNCH"),
                    new ObjectiveDefinition(ObjectiveType.Crate, 10),
				}),

			new Mission(new[]
				{
                    new ObjectiveDefinition(ObjectiveType.EnemyHitHead, 50),
                    new ObjectiveDefinition(ObjectiveType.Score, 15000, LimitationType.SingleMatch),
                    new ObjectiveDefinition(ObjectiveType.Coins, 100, LimitationType.WithoutDying)
				}),

			new Mission(new[]
				{
                    new ObjectiveDefinition(ObjectiveType.PowerupUse, 3, "ANVIL"),
                    new ObjectiveDefinition(ObjectiveType.TentacleHit, 25, LimitationType.SingleMatch),
                    new ObjectiveDefinition(ObjectiveType.Shoot, 200, LimitationType.WithoutDying)
				}),

			new Mission(new[]
				{
                    new ObjectiveDefinition(ObjectiveType.Wave, 30),
                    new ObjectiveDefinition(ObjectiveType.PowerupUse, 15),
                    new ObjectiveDefinition(ObjectiveType.GetLifeFromCrate, 5)
				}),

			new Mission(new[]
				{
                    new ObjectiveDefinition(ObjectiveType.Score, 40000, "PIRATE"),
                    new ObjectiveDefinition(ObjectiveType.PowerupUse, 5, LimitationType.SingleWave),
                    new ObjectiveDefinition(ObjectiveType.Wave, 12, LimitationType.WithoutDying)
				}),

			new Mission(new[]
				{
                    new ObjectiveDefinition(ObjectiveType.Coins, 700),
                    new ObjectiveDefinition(ObjectiveType.EnemyHitHead, 60),
                    new ObjectiveDefinition(ObjectiveType.PowerupUse, 4, "KOMODO")
				}),

			new Mission(new[]
				{
                    new ObjectiveDefinition(ObjectiveType.Crate, 20),
                    new ObjectiveDefinition(ObjectiveType.Coins, 400, LimitationType.SingleMatch),
                    new ObjectiveDefinition(ObjectiveType.Score, 60000, "volcannon")
				}),

			new Mission(new[]
				{
                    new ObjectiveDefinition(ObjectiveType.Shoot, 350, LimitationType.WithoutDying),
					new ObjectiveDefinition(ObjectiveType.EnemyHitHead, 15, LimitationType.SingleWave),
					new ObjectiveDefinition(ObjectiveType.Wave, 15)
				}),
					
		};

	public enum IconType
	{
		ObjectiveComplete,
		MissionComplete
	}

	public enum NotificationStatus
	{
		Uninitialized,
		MovingUp,
		Waiting,
		MovingDown,
	}

	public enum ObjectiveType
	{
		Score, EnemyKnockDown, EnemyHit, EnemyHitHead, Coins, Crate, Wave, PowerupPick, PowerupUse, UnlockTheme, TankTriggerHit, 
		ShareHighscore, DailyMission, Shoot, PowerupFinishWave, GetLifeFromCrate, TentacleHit, SharkHit, Match
	}

	public enum LimitationType
	{
		None, SingleMatch, SingleWave, WithoutDying
	}

	public GameObject FanfarePrefab;

	public AudioClip ObjectiveCompletedSound;
	public AudioClip MissionCompletedSound;

	/// <summary>
	/// Lazy singleton: the first access instantiates the prefab from Resources and takes its
	/// component. Unity runs Awake during Instantiate, so the mission index and progress are
	/// already loaded before this returns.
	/// </summary>
	public static MissionsControlPirates Instance
	{
		get
		{
			if (_instance == null)
			{
				var missionsGameObject = (GameObject)Instantiate(Resources.Load("MissionsControlPiratesPrefab", typeof(GameObject)));
				missionsGameObject.name = "MissionsControlPirates";
				_instance = missionsGameObject.GetComponent<MissionsControlPirates>();
			}
			return _instance;
		}
	}

	public Mission CurrentMission
	{
		get { return MissionList[_currentMissionIndex]; }
	}

	/// <summary>
	/// Cached from PlayerPrefs, with -1 meaning not yet read. Three completed missions give level
	/// 4, and the result is capped at 10 however many missions were completed.
	/// </summary>
	public int Level
	{
		get 
		{
			if (_localLevel < 0)
			{
				_localLevel = PlayerPrefs.GetInt("MissionsCompletedPI", 0) + 1;
			}

			return Mathf.Min(_localLevel, 10);
		}
	}

	/// <summary>
	/// Returns the fraction of the current mission's objectives that are done, e.g. two of three
	/// gives 0.667; at the level cap it reports 1.
	/// </summary>
	public float CurrentLevelProgress
	{
		get
		{
			if (Level >= 10) 
				return 1;
			return CurrentMission.Objectives.Count(o => o.IsComplete) / 3f;
		}
	}

	public bool HasMissionRewardsToNotify
	{
		get { return _rewardsPendingNotification.Count > 0; }
	}

	/// <summary>
	/// Each read removes the oldest entry, and Queue.Dequeue throws when the queue is empty, so
	/// check HasMissionRewardsToNotify first.
	/// </summary>
	public List<MissionReward> MissionRewardToNotify
	{
		get { return _rewardsPendingNotification.Dequeue(); }
	}

	/// <summary>
	/// Each read also removes a queued snapshot and throws when the queue is empty.
	/// </summary>
	public ObjectiveDefinition[] ObjectivesToNotify
	{
		get { return _objectivesToNotify.Dequeue(); }
	}


	private static MissionsControlPirates _instance;
	
	private Vector3 _hiddenPosition;
	private Vector3 _shownPosition;
	private int _currentMissionIndex;
	/// <summary>
	/// Game time at which each powerup name was last used; read when a wave ends.
	/// </summary>
	private readonly Dictionary<string, float> _lastTimePowerupsUsed = new Dictionary<string, float>();

	private GameObject _fanfareLeft;
	private GameObject _fanfareRight;
	private Notification _currentNotification;
	private NotificationStatus _currentNotificationStatus;
	private float _currentNotificationStatusTime;
	private int _localLevel = -1;
	private readonly Queue<List<MissionReward>> _rewardsPendingNotification = new Queue<List<MissionReward>>();
	private readonly Queue<ObjectiveDefinition[]> _objectivesToNotify = new Queue<ObjectiveDefinition[]>();

	/// <summary>
	/// Copies the objectives instead of referencing them, so later progress and resets on the
	/// shared Mission objects do not change a snapshot already queued for display.
	/// </summary>
	private void EnqueueCurrentObjectives()
	{
		var objectives = new ObjectiveDefinition[CurrentMission.Objectives.Length];
		for (int i = 0; i < CurrentMission.Objectives.Length; i++)
		{
			objectives[i] = new ObjectiveDefinition
				                (
					                CurrentMission.Objectives[i].ObjectiveType, 
					                CurrentMission.Objectives[i].Requirement,
					                CurrentMission.Objectives[i].LimitationType,
					                CurrentMission.Objectives[i].Modifier
				                );

			objectives[i].Progress = CurrentMission.Objectives[i].Progress;
		}
		
		_objectivesToNotify.Enqueue(objectives);
	}
	
	public void Awake()
	{
		// A stored index past the end of the list falls back to the first mission.
		_currentMissionIndex = PlayerPrefs.GetInt("CurrentMissionIndexPI", 0);
		if (_currentMissionIndex >= MissionList.Length)
			_currentMissionIndex = 0;
		CurrentMission.LoadProgress();
	}

	/// <summary>
	/// Progress lives only in memory between saves, so it is written out on pause or quit. The null
	/// check skips saving when no instance was created through Instance.
	/// </summary>
	public void OnApplicationPause(bool pause)
	{
		if(_instance == null) return;
		
		if(pause)
		{
			CurrentMission.SaveProgress();
		}
	}

	public void OnApplicationQuit()
	{
		if(_instance == null) return;

		CurrentMission.SaveProgress();
	}

	#region Notification Control

	/// <summary>
	/// Activates the "Notification" child and also saves the current mission's progress, so each
	/// completed objective is stored at once.
	/// </summary>
	public void DoNotification(Notification notification)
	{
		transform.FindChild("Notification").gameObject.SetActive(true);
		
		CurrentMission.SaveProgress();
	}

	#endregion

	#region Event Handling

	/// <summary>
	/// Each match starts every limited objective fresh; then the pending queues are emptied and a
	/// snapshot of the mission as it stands at the start is queued.
	/// </summary>
	public void OnGameStarted()
	{
		CurrentMission.ResetIncompleteProgress(LimitationType.SingleMatch);
		CurrentMission.ResetIncompleteProgress(LimitationType.SingleWave);
		CurrentMission.ResetIncompleteProgress(LimitationType.WithoutDying);
		_rewardsPendingNotification.Clear();
		_objectivesToNotify.Clear();
		EnqueueCurrentObjectives();
	}

	public void OnGameEnded()
	{

	}

	/// <summary>
	/// Only SingleWave objectives are reset here; SingleMatch and WithoutDying objectives keep
	/// their progress across waves.
	/// </summary>
	public void OnWaveStarted(int waveNumber)
	{
		CurrentMission.ResetIncompleteProgress(LimitationType.SingleWave);
	}

	/// <summary>
	/// Wave objectives use the equipped level as the modifier. A powerup counts toward
	/// PowerupFinishWave if it was used less than 8 seconds before the wave ended: used at 100.0
	/// with the wave ending at 106.0 counts, at 109.0 it does not.
	/// </summary>
	public void OnWaveEnded(int waveNumber)
	{
		CurrentMission.DoProgress(ObjectiveType.Wave, 1, StoreInfo.Get().equippedLevel);

		foreach (var powerUpTiming in _lastTimePowerupsUsed)
		{
			if (Time.time - powerUpTiming.Value < 8)
				CurrentMission.DoProgress(ObjectiveType.PowerupFinishWave, 1, powerUpTiming.Key);
		}
	}

	/// <summary>
	/// Enemy objectives are keyed by the enemy's prefab name. The unanchored pattern finds "_head"
	/// followed by two digits anywhere in the limb name, so "pirate_head01" counts as a head hit as
	/// well as a plain hit.
	/// </summary>
	public void OnEnemyHit(EnemyBase enemy, string limbName)
	{
		var enemyClass = enemy.OriginalPrefabName;
		CurrentMission.DoProgress(ObjectiveType.EnemyHit, 1, enemyClass);
		var headMatch = new Regex(".*?_head\\d\\d").Match(limbName);
		if (headMatch.Success)
			CurrentMission.DoProgress(ObjectiveType.EnemyHitHead, 1, enemyClass);
	}

	public void OnEnemyDefeated(EnemyBase enemy)
	{
		var enemyClass = enemy.OriginalPrefabName;
		CurrentMission.DoProgress(ObjectiveType.EnemyKnockDown, 1, enemyClass);
	}

	/// <summary>
	/// Score objectives are credited with the points earned, using the equipped cannon as the
	/// modifier.
	/// </summary>
	public void OnScoringPoints(int points)
	{
		CurrentMission.DoProgress(ObjectiveType.Score, points, StoreInfo.Get().equippedCannon);
	}

	public void OnCoinsAcquired(int coins)
	{
		CurrentMission.DoProgress(ObjectiveType.Coins, coins, string.Empty);
	}

	public void OnCratePicked()
	{
		CurrentMission.DoProgress(ObjectiveType.Crate, 1, string.Empty);
	}

	public void OnPowerupPicked(string powerup)
	{
		CurrentMission.DoProgress(ObjectiveType.PowerupPick, 1, powerup);
	}

	/// <summary>
	/// The use time is recorded after crediting so OnWaveEnded can reward powerups used shortly
	/// before a wave ends.
	/// </summary>
	public void OnPowerupUsed(string powerup)
	{
		CurrentMission.DoProgress(ObjectiveType.PowerupUse, 1, powerup);
		_lastTimePowerupsUsed[powerup] = Time.time;
	}

	public void OnTankTriggerHit()
	{
		CurrentMission.DoProgress(ObjectiveType.TankTriggerHit, 1, string.Empty);
	}

	public void OnSharedHighscore()
	{
		CurrentMission.DoProgress(ObjectiveType.ShareHighscore, 1, string.Empty);
	}

	public void OnCannonFired()
	{
		CurrentMission.DoProgress(ObjectiveType.Shoot, 1, string.Empty);
	}

	/// <summary>
	/// Any unfinished WithoutDying objective restarts from zero; finished ones stay complete.
	/// </summary>
	public void OnLostLife()
	{
		CurrentMission.ResetIncompleteProgress(LimitationType.WithoutDying);
	}

	public void OnPickedLifeFromCrate()
	{
		CurrentMission.DoProgress(ObjectiveType.GetLifeFromCrate, 1, string.Empty);
	}

	public void OnTentacleHit()
	{
		CurrentMission.DoProgress(ObjectiveType.TentacleHit, 1, string.Empty);
	}

	public void OnSharkHit()
	{
		CurrentMission.DoProgress(ObjectiveType.SharkHit, 1, string.Empty);
	}

	public void OnCompleteMatch()
	{
		CurrentMission.DoProgress(ObjectiveType.Match, 1, string.Empty);
	}

	#endregion

	#region Reaction to Objectives and Missions

	/// <summary>
	/// The notification comes first, and it saves progress; the mission advances only when every
	/// objective of the current mission is complete.
	/// </summary>
	private void OnObjectiveCompleted(ObjectiveDefinition objective)
	{
		DoNotification(new Notification(Localization.Get("MISSIONS_OBJECTIVE_TITLE"), objective.DescriptiveString, IconType.ObjectiveComplete));

		if (CurrentMission.Objectives.All(missionObjective => missionObjective.IsComplete))
		{
			OnMissionCompleted();
		}
	}

	/// <summary>
	/// A reward list and message are queued for the UI. Then the finished mission is reset and the
	/// index advances, wrapping to 0 after the last mission.
	/// </summary>
	private void OnMissionCompleted()
	{
		var rewards = new List<MissionReward>();
		var message = new StringBuilder(Localization.Get("MISSIONS_REWARD_NOTIFIER_YOUR_REWARD"));
		message.Append(" ");
		DoNotification(new Notification(Localization.Get("MISSIONS_MISSION_TITLE"), message.ToString().Trim(' ', ','), IconType.MissionComplete));
		_rewardsPendingNotification.Enqueue(rewards);
		
		CurrentMission.ResetProgress();
		_currentMissionIndex++;
		if (_currentMissionIndex >= MissionList.Length)
			_currentMissionIndex = 0;

		PlayerPrefs.SetInt("CurrentMissionIndexPI", _currentMissionIndex);
		// MissionsCompletedPI is incremented, but the total and NeedShowNewLevel counters only
		// move while the new count is below 10. The ninth completion (count 9) is counted; the
		// tenth (count 10) is not.
		PlayerPrefs.SetInt("MissionsCompletedPI", PlayerPrefs.GetInt("MissionsCompletedPI", 0) + 1);

		if (PlayerPrefs.GetInt("MissionsCompletedPI") < 10)
		{
			PlayerPrefs.SetInt("MissionsCompletedTotal", PlayerPrefs.GetInt("MissionsCompletedTotal", 0) + 1);
			PlayerPrefs.SetInt("NeedShowNewLevel", PlayerPrefs.GetInt("NeedShowNewLevel", 0) + 1);
		}
		// Forces Level to re-read PlayerPrefs on its next access.
		_localLevel = -1;
		
		// This call runs on the newly selected mission, clearing any progress left in its shared
		// PrefsKey slots before its snapshot is queued.
		CurrentMission.ResetProgress();
		EnqueueCurrentObjectives();
	}

	/// <summary>
	/// Applies a reward to the store balances; a cannon unlock uses Modifier as the item name, and
	/// None has no effect.
	/// </summary>
	private void DoReward(MissionReward reward)
	{
		switch (reward.Type)
		{
			case MissionReward.RewardType.Coins:
				StoreInfo.Get().coinBalance += reward.Quantity;
				break;

			case MissionReward.RewardType.CannonUnlock:
				StoreInfo.Get().AcquireCannonItem(reward.Modifier);
				break;

			case MissionReward.RewardType.ExtraLives:
				StoreInfo.Get().extraLivesBalance += reward.Quantity;
				break;

			default:
				break;
		}
	}

	#endregion
}
