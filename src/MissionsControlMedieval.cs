/*
 * Tracks a rotating list of ten missions for the medieval mode, each with three objectives, and
 * saves their progress in PlayerPrefs under keys ending in "ME". Gameplay code calls the On* event
 * methods on the singleton, which is created on first access. Each call forwards a count and an
 * optional modifier to CurrentMission.DoProgress. When an objective reaches its requirement,
 * OnObjectiveCompleted shows a notification; once every objective of the mission is done,
 * OnMissionCompleted moves to the next mission and raises the completion counters. Objectives with
 * a limitation are zeroed at game start, wave start, life loss or a body hit, and copies of the
 * objectives are queued for the UI to dequeue.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using System.Globalization;

public class MissionsControlMedieval : MonoBehaviour
{
	public const int MaxLevel = 20;

	public GameObject FanfarePrefab;
	public AudioClip ObjectiveCompletedSound;
	public AudioClip MissionCompletedSound;

	/// <summary>
	/// Backing field for Instance; stays null until the first access to Instance.
	/// </summary>
	private static MissionsControlMedieval _instance;

	private Vector3 _hiddenPosition;
	private Vector3 _shownPosition;

	///////////////////////////////////////////// NORMAL MISSIONS ///////////////////////////////////////////
	private int _currentMissionIndex;	// The index of the mission the player currently has to complete
	/// <summary>
	/// A value of -1 means "not read yet": Level loads it from PlayerPrefs on demand, and
	/// OnMissionCompleted sets it back to -1 so the next read picks up the new count.
	/// </summary>
	private int _localLevel = -1;

	public static MissionsControlMedieval Instance
	{
		get {

			// Builds the singleton from the Resources prefab. For an active prefab, Unity runs
			// Awake during Instantiate, so the mission index and progress are already loaded when
			// GetComponent returns.
			if(_instance == null)
			{
				GameObject missionsGameObject = (GameObject)Instantiate( Resources.Load( "MissionsControlMedievalPrefab", typeof( GameObject ) ) );
				missionsGameObject.name = "MissionsControlMedieval";

				_instance = missionsGameObject.GetComponent<MissionsControlMedieval>();
			}

			return _instance;
		}
	}

	public Mission CurrentMission
	{
		// Valid only while _currentMissionIndex is inside MissionList; Awake and
		// OnMissionCompleted wrap it back to 0 to keep it there.
		get{ return MissionList[_currentMissionIndex]; }
	}

	public int Level
	{
		get { 
			// Level is the number of completed missions plus one, capped at 10. For example, 3
			// completed gives 4, and 14 completed gives 15, which Min cuts to 10.
			if(_localLevel<0)
			{
				_localLevel = PlayerPrefs.GetInt( "MissionsCompletedME", 0 ) + 1;
			}
			return Mathf.Min( _localLevel, 10 ); 
		}
	}

	public float CurrentLevelProgress {
		get {
		    // From level 10 up this always reports full progress. Below that it is the share of
		    // completed objectives, e.g. 2 of 3 gives 0.667.
		    if (Level >= 10)
		        return 1.0f;
			return ((float)CurrentMission.Objectives.Count(o => o.IsComplete))/CurrentMission.Objectives.Length;
		}
	}

	#region Missions definition

	/// <summary>
	/// Array order is play order, and the persisted index points into it. The definitions are
	/// static and mutable: their Progress fields hold the live state, so the same objects are
	/// shared by every instance for the whole session.
	/// </summary>
	public static readonly Mission[] MissionList = new[] {
        new Mission(new[]{
            new ObjectiveDefinition(ObjectiveType.Coins, 500), 
            new ObjectiveDefinition(ObjectiveType.EnemyHitHead, 20), 
            new ObjectiveDefinition(ObjectiveType.Shoot, 300)
        }),

        new Mission(new[]{
			new ObjectiveDefinition(ObjectiveType.Score, 100000), 
			new ObjectiveDefinition(ObjectiveType.PowerupPick, 15, LimitationType.SingleMatch), 
			new ObjectiveDefinition(ObjectiveType.Wave, 10)
		}),

        new Mission(new[]{
            new ObjectiveDefinition(ObjectiveType.PowerupUse, 5, "CHICKEN_SQUAD"), 
            new ObjectiveDefinition(ObjectiveType.Wave, 10, LimitationType.WithoutDying), 
            new ObjectiveDefinition(ObjectiveType.MageHit, 20)
		}),

        new Mission(new[]{
            new ObjectiveDefinition(ObjectiveType.PowerupUse, 20, LimitationType.SingleMatch), 
            new ObjectiveDefinition(ObjectiveType.Score, 100000, "ballista"), 
            new ObjectiveDefinition(ObjectiveType.EnemyHitHead, 10, LimitationType.HeadshotSequence)
		}),

        new Mission(new[]{
			new ObjectiveDefinition(ObjectiveType.Wave, 10), 
			new ObjectiveDefinition(ObjectiveType.EnemyHitHead, 50), 
			new ObjectiveDefinition(ObjectiveType.Score, 120000)
		}),

        new Mission(new[]{
            new ObjectiveDefinition(ObjectiveType.Match, 25), 
			new ObjectiveDefinition(ObjectiveType.DoubleOrNothing, 20), 
			new ObjectiveDefinition(ObjectiveType.Headshot, 0, LimitationType.SingleWave)
		}),

        new Mission(new[]{
            new ObjectiveDefinition(ObjectiveType.DinamiteOrBombHit, 1), 
			new ObjectiveDefinition(ObjectiveType.PowerupUse, 3, LimitationType.SingleWave, "KOMODO"), 
			new ObjectiveDefinition(ObjectiveType.EnemyHitHead, 100)
		}),

        new Mission(new[]{
			new ObjectiveDefinition(ObjectiveType.PowerupUse, 6, LimitationType.SingleWave), 
			new ObjectiveDefinition(ObjectiveType.Score, 250000), 
			new ObjectiveDefinition(ObjectiveType.Shoot, 250)
		}),

        new Mission(new[]{
			new ObjectiveDefinition(ObjectiveType.Wave, 20), 
			new ObjectiveDefinition(ObjectiveType.PowerupUse, 5, LimitationType.SingleWave), 
			new ObjectiveDefinition(ObjectiveType.EnemyHitHead, 100)
		}),

        new Mission(new[]{
			new ObjectiveDefinition(ObjectiveType.Wave, 10, LimitationType.WithoutDying), 
			new ObjectiveDefinition(ObjectiveType.Score, 300000), 
			new ObjectiveDefinition(ObjectiveType.DoubleOrNothing, 50)
		})

	};	

	#endregion


	public enum ObjectiveType
	{
		Score, EnemyKnockDown, EnemyHit, EnemyHitHead, Coins, Crate, Wave, PowerupPick, PowerupUse, UnlockTheme, TankTriggerHit, ShareHighscore, DailyMission, Shoot, PowerupFinishWave, GetLifeFromCrate, TentacleHit, Match, MageHit, DinamiteOrBombHit, Headshot, DoubleOrNothing
	}
	
	/// <summary>
	/// Scopes for progress that must happen in one go. SingleMatch is zeroed at game start;
	/// SingleWave at game start and at each wave start; WithoutDying at game start and on a lost
	/// life; HeadshotSequence on any hit that is not on a head.
	/// </summary>
	public enum LimitationType
	{
		None, SingleMatch, SingleWave, WithoutDying, HeadshotSequence
	}
	
	/// <summary>
	/// One goal of a mission. Progress accumulates toward Requirement and is saved under PrefsKey +
	/// "ME".
	/// </summary>
	public class ObjectiveDefinition
	{
		public ObjectiveType ObjectiveType;
		public int Requirement;
		public LimitationType LimitationType;
		public string Modifier;
		public int Progress;

		/// <summary>
		/// Modifier narrows which events count; an empty modifier accepts events with any modifier.
		/// </summary>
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
		{}

		public ObjectiveDefinition(ObjectiveType objectiveType, int requirement)
			: this(objectiveType, requirement, LimitationType.None, string.Empty)
		{}

		public bool IsComplete 
		{ 
			get{ return (Progress >= Requirement); }
		}

		public string PrefsKey 
		{ 
			// The key is built by plain concatenation, e.g. PowerupUse with "KOMODO" and
			// SingleWave gives "ProgressPowerupUseKOMODOSingleWave". Objectives in different
			// missions with the same type, modifier and limitation produce the same key.
			get{ return "Progress" + ObjectiveType.ToString() + Modifier + LimitationType.ToString(); }
		}

		public string DescriptiveString
		{
			get
			{
				// The template key comes from the upper-cased type, e.g.
				// MISSIONS_DESCRIPTION_ENEMYHITHEAD. If the template has a {modifier} slot but
				// this objective has no modifier, the _NOMODIFIER variant is used instead.
				string descriptiveString = Localization.Get("MISSIONS_DESCRIPTION_" + ObjectiveType.ToString().ToUpper());
				if(descriptiveString.Contains("{modifier}") && Modifier == string.Empty)
				{
					descriptiveString = Localization.Get("MISSIONS_DESCRIPTION_" + ObjectiveType.ToString().ToUpper() + "_NOMODIFIER");
				}
                // The raw modifier becomes a display name according to type: Score uses a cannon
                // name, enemy types use the enemy name, Wave uses a level name and the powerup
                // types use a powerup name. Any other type inserts the raw modifier as it is.
                string ObjectiveNameModifier = Modifier;
                if (ObjectiveNameModifier != string.Empty)
                {
                    if (ObjectiveType == ObjectiveType.Score)
                    {
                        ObjectiveNameModifier = Localization.Get("ITEM_NAME_CANNON_" + Modifier.ToUpper());
                    }

                    if (ObjectiveType == ObjectiveType.EnemyKnockDown || ObjectiveType == ObjectiveType.EnemyHit)
                    {
                        ObjectiveNameModifier = Localization.Get(Modifier.ToUpper() + "_NAME");
                    }

                    if (ObjectiveType == ObjectiveType.Wave)
                    {
                        ObjectiveNameModifier = Localization.Get("ITEM_NAME_LEVEL_" + Modifier.ToUpper());
                    }
                    if (ObjectiveType == ObjectiveType.PowerupPick || ObjectiveType == ObjectiveType.PowerupUse || ObjectiveType == ObjectiveType.PowerupFinishWave)
                    {
                        ObjectiveNameModifier = Localization.Get("ITEM_NAME_POWERUP_" + Modifier.ToUpper());
                    }
                }
				descriptiveString = descriptiveString.Replace("{total}", Requirement.ToString(CultureInfo.InvariantCulture));
                descriptiveString = descriptiveString.Replace("{modifier}", ObjectiveNameModifier);
				// A limitation adds a localized suffix in parentheses with a leading space; None
				// adds nothing.
				descriptiveString = descriptiveString.Replace("{limitation}", LimitationType == LimitationType.None ? string.Empty : " (" + Localization.Get("MISSIONS_" + LimitationType.ToString().ToUpper()) + ")");
				
				// Adds a "left" count only for incomplete goals above 1. For example, Requirement
				// 20 with Progress 19 gives the singular text with 1, and with Progress 5 gives
				// the plural text with 15.
				if(!IsComplete && Requirement > 1)
				{
					descriptiveString = descriptiveString + " " + Localization.Get("MISSIONS_LEFT_" + (Requirement - Progress > 1 ? "PLURAL" : "SINGULAR")).Replace("{left}", (Requirement - Progress).ToString(CultureInfo.InvariantCulture));
				}
				
				return descriptiveString;
			}
		}

		/// <summary>
		/// Returns early when already complete, so the completion notification and the mission
		/// check happen at most once per objective.
		/// </summary>
		public void ForceCompletion()
		{
			if(IsComplete)
			{
				return;
			}

			Progress = Requirement;
			Instance.OnObjectiveCompleted(this);
		}
	}

	public class Mission
	{
		public ObjectiveDefinition[] Objectives;

		public Mission(ObjectiveDefinition[] objectives)
		{
			this.Objectives = objectives;
		}

		/// <summary>
		/// Adds progress to every objective with the same type whose modifier is empty or matches
		/// case-insensitively, so one event can advance several objectives. Completion fires only
		/// on the step that crosses the requirement. The modifier argument must not be null while
		/// an objective with a modifier has the same type.
		/// </summary>
		public void DoProgress(ObjectiveType objectiveType, int progress, string modifier = "")
		{
			foreach (var objective in Objectives) 
			{
				if(objective.ObjectiveType == objectiveType && (objective.Modifier == string.Empty || objective.Modifier.ToLowerInvariant() == modifier.ToLowerInvariant() ))
				{
					var wasComplete = objective.IsComplete;
					objective.Progress += progress;
					if(!wasComplete && objective.IsComplete)
					{
						Instance.OnObjectiveCompleted(objective);
					}
				}
			}
		}

		/// <summary>
		/// Zeroes every objective and deletes its saved key. An UnlockTheme objective is rewritten
		/// in place into a 10000-point Score goal when all levels are unlocked; the rewrite changes
		/// the shared static definition.
		/// </summary>
		public void ResetProgress()
		{
			foreach (var objective in Objectives) 
			{
				objective.Progress = 0;
				PlayerPrefs.DeleteKey(objective.PrefsKey + "ME");

				if(objective.ObjectiveType == ObjectiveType.UnlockTheme && StoreInfo.Get().AllLevelsUnlocked())
				{
					//If all levels are unlocked, clear that progress too
					objective.ObjectiveType = ObjectiveType.Score;
					objective.Requirement = 10000;
				}
			}
		}

		/// <summary>
		/// Only incomplete objectives are zeroed, so an objective that is already complete stays
		/// complete even when its condition is broken later.
		/// </summary>
		public void ResetIncompleteProgress(ObjectiveType objectiveType)
		{
			foreach (var objective in Objectives.Where(objective => objective.ObjectiveType == objectiveType && !objective.IsComplete))
			{
				objective.Progress = 0;
				PlayerPrefs.DeleteKey(objective.PrefsKey + "ME");
			}
		}

		public void ResetIncompleteProgress(LimitationType limitationType)
		{
			foreach (var objective in Objectives.Where(objective => objective.LimitationType == limitationType && !objective.IsComplete))
			{
				objective.Progress = 0;
				PlayerPrefs.DeleteKey(objective.PrefsKey + "ME");
			}
		}

		/// <summary>
		/// Reads each saved value, defaulting to 0, and applies the same UnlockTheme rewrite as
		/// ResetProgress.
		/// </summary>
		public void LoadProgress()
		{
			foreach (var objective in Objectives) 
			{
				objective.Progress = PlayerPrefs.GetInt(objective.PrefsKey + "ME" , 0);
				
				if(objective.ObjectiveType == ObjectiveType.UnlockTheme && StoreInfo.Get().AllLevelsUnlocked())
				{
					//If all levels are unlocked, clear that progress too
					objective.ObjectiveType = ObjectiveType.Score;
					objective.Requirement = 10000;
				}
			}
		}

		/// <summary>
		/// Writes every objective of the mission. It runs on pause, on quit and on each
		/// notification.
		/// </summary>
		public void SaveProgress()
		{
			foreach (var objective in Objectives) 
			{
				PlayerPrefs.SetInt(objective.PrefsKey + "ME", objective.Progress);
			}
		}
	}
	
	/// <summary>
	/// Reward data. The (type, modifier, alternativeCoins) constructor stores alternativeCoins in
	/// Quantity, and no constructor sets Level.
	/// </summary>
	public class MissionReward
	{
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
		
		public MissionReward(RewardType type, int quantityOrAlternativeCoins) 
			: this(type, quantityOrAlternativeCoins, string.Empty)
		{
		}
		
		public MissionReward(RewardType type, string modifier, int alternativeCoins) 
			: this(type, alternativeCoins, modifier)
		{
		}
		
		public enum RewardType
		{ 
			Coins, CannonUnlock, ExtraLives, None
		}
	}
	
	public enum NotificationStatus
	{
		Uninitialized, MovingUp, Waiting, MovingDown
	}
	
	private NotificationStatus _currentNotificationStatus = NotificationStatus.Uninitialized;
	private float _currentNotificationStatusTime;
	public enum IconType
	{
		ObjectiveComplete, MissionComplete
	}
	
	public class Notification
	{
		public readonly string Title;
		public readonly string Message;
		public readonly IconType IconType;
		public readonly string Modifier;
		
		public Notification(string title, string message, IconType iconType)
		{
			Title = title;
			Message = message;
			this.IconType = iconType;
		}
		
		public Notification(string title, string message, IconType iconType, string modifier)
		{
			Title = title;
			Message = message;
			this.IconType = iconType;
			Modifier = modifier;
		}
	}
	
	private GameObject _fanfareLeft;
	private GameObject _fanfareRight;
	private Notification _currentNotification;
	
	/// <summary>
	/// Maps a powerup name to the Time.time of its latest use; a later use overwrites the entry.
	/// OnWaveEnded reads it for the PowerupFinishWave objective.
	/// </summary>
	private readonly Dictionary<string, float> _lastTimePowerupsUsed = new Dictionary<string, float>();

	public bool HasMissionRewardsToNotify
	{
		get{ return _rewardsPendingNotification.Count > 0; }
	}
	
	/// <summary>
	/// Each entry is a list of rewards. The MissionRewardToNotify getter dequeues, which throws
	/// InvalidOperationException on an empty queue, so HasMissionRewardsToNotify must be checked
	/// first.
	/// </summary>
	private readonly Queue<List<MissionReward>> _rewardsPendingNotification = new Queue<List<MissionReward>>();
	
	public List<MissionReward> MissionRewardToNotify
	{
		get{ return _rewardsPendingNotification.Dequeue(); }
	}
	
	private readonly Queue<ObjectiveDefinition[]> _objectivesToNotify = new Queue<ObjectiveDefinition[]>();
	
	/// <summary>
	/// Dequeues one snapshot; this throws InvalidOperationException when the queue is empty.
	/// </summary>
	public ObjectiveDefinition[] ObjectivesToNotify
	{
		get{ return _objectivesToNotify.Dequeue(); }
	}
	
	/// <summary>
	/// Copies type, requirement, limitation, modifier and progress into new objects, so later
	/// progress does not change the queued snapshot. Snapshots are queued at game start and after
	/// each mission change.
	/// </summary>
	private void EnqueueCurrentObjectives()
	{
		var objectivesNow = new ObjectiveDefinition[CurrentMission.Objectives.Length];
		for (int i = 0; i < CurrentMission.Objectives.Length; i++) 
		{
			objectivesNow[i] = new ObjectiveDefinition(CurrentMission.Objectives[i].ObjectiveType, CurrentMission.Objectives[i].Requirement, CurrentMission.Objectives[i].LimitationType, CurrentMission.Objectives[i].Modifier);
			objectivesNow[i].Progress = CurrentMission.Objectives[i].Progress;
		}
		_objectivesToNotify.Enqueue(objectivesNow);
	}

	/// <summary>
	/// A saved index at or beyond the list length falls back to the first mission before its
	/// progress is loaded.
	/// </summary>
	public void Awake()
	{
		_currentMissionIndex = PlayerPrefs.GetInt("CurrentMissionIndexME", 0);
		if(_currentMissionIndex >= MissionList.Length)
		{
			_currentMissionIndex = 0;
		}
		CurrentMission.LoadProgress();
	}

	/// <summary>
	/// Saves when the app goes to the background. The _instance check skips saving when no
	/// singleton has been created.
	/// </summary>
	public void OnApplicationPause( bool pause )
	{
		if ( _instance == null )
			return;

		if ( pause )
		{
			CurrentMission.SaveProgress();
		}
	}

	public void OnApplicationQuit()
	{
		if ( _instance == null )
			return;

		CurrentMission.SaveProgress();
	}

	/// <summary>
	/// Shows the notification child object and saves right away, so a completion is kept even if
	/// the app is closed afterwards.
	/// </summary>
	public void DoNotification(Notification notification)
	{
		transform.FindChild("Notification").gameObject.SetActive(true);
	    CurrentMission.SaveProgress();
	}

	/// <summary>
	/// Clears limited objectives that a new game restarts, empties both UI queues, then queues a
	/// fresh snapshot as their first entry.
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

	public void OnWaveStarted(int waveNumber)
	{
		CurrentMission.ResetIncompleteProgress(LimitationType.SingleWave);
	}

	/// <summary>
	/// The equipped level is the modifier, so a Wave objective with a level modifier counts only
	/// waves on that level. A powerup used within 8 s of the wave end also counts: used at 100 s
	/// and ended at 107 s counts, ended at 109 s does not.
	/// </summary>
	public void OnWaveEnded(int waveNumber)
	{
		CurrentMission.DoProgress(ObjectiveType.Wave, 1, StoreInfo.Get().equippedLevel);
		foreach(var lastTimeUsed in this._lastTimePowerupsUsed)
		{
			if(Time.time - lastTimeUsed.Value < 8f)
			{
				CurrentMission.DoProgress(ObjectiveType.PowerupFinishWave, 1, lastTimeUsed.Key);
			}
		}
	}

	public void OnEnemyHit(EnemyBase enemy, string limbName)
	{
		string enemyPrefabName = enemy.OriginalPrefabName;
		CurrentMission.DoProgress(ObjectiveType.EnemyHit, 1, enemyPrefabName);
		
		// Matches any limb name containing "_head" followed by two digits, e.g. "Knight_head01".
		// The match is not anchored, so any text may follow.
		var match = new Regex(@".*?_head\d\d").Match(limbName);
		if(match.Success)
		{
			CurrentMission.DoProgress(ObjectiveType.EnemyHitHead, 1, enemyPrefabName);
		}
		else
		{
			// A hit that is not on a head breaks any running headshot streak, so incomplete
			// sequence objectives and Headshot objectives start over.
			CurrentMission.ResetIncompleteProgress(LimitationType.HeadshotSequence);
			CurrentMission.ResetIncompleteProgress(ObjectiveType.Headshot);
		}
	}
	
	public void OnEnemyDefeated(EnemyBase enemy)
	{
		string enemyPrefabName = enemy.OriginalPrefabName;
		CurrentMission.DoProgress(ObjectiveType.EnemyKnockDown, 1, enemyPrefabName);
	}

	public void OnScoringPoints(int points)
	{
		// The modifier is the equipped cannon, so a Score objective such as "ballista" counts
		// points only while that cannon is equipped.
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

	public void OnPowerupUsed(string powerup)
	{
		CurrentMission.DoProgress(ObjectiveType.PowerupUse, 1, powerup);
		// Records the time of this use for the PowerupFinishWave check in OnWaveEnded.
		this._lastTimePowerupsUsed[powerup] = Time.time;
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
	
	public void OnMageHit()
	{
		CurrentMission.DoProgress(ObjectiveType.MageHit, 1, string.Empty);
	}
	
	public void OnDinamineOrBombHit()
	{
		CurrentMission.DoProgress(ObjectiveType.DinamiteOrBombHit, 1, string.Empty);
	}
	
	public void OnDoubleOrNothingHit()
	{
		CurrentMission.DoProgress(ObjectiveType.DoubleOrNothing, 1, string.Empty);
	}
	
	public void OnCompleteMatch()
	{
		CurrentMission.DoProgress(ObjectiveType.Match, 1, string.Empty);
	}

	#region Private Methods

	private void OnObjectiveCompleted(ObjectiveDefinition objective)
	{
		// The message uses the objective's description with its final progress, so the "left"
		// suffix is gone once the objective is complete.
		DoNotification(new Notification(Localization.Get("MISSIONS_OBJECTIVE_TITLE"), objective.DescriptiveString, IconType.ObjectiveComplete));

		//Check if all objectives are completed
		if(CurrentMission.Objectives.All(missionObjective => missionObjective.IsComplete))
		{
			OnMissionCompleted();
		}
	}

	/// <summary>
	/// The finished mission is reset before the index moves on, and the new mission is reset
	/// afterwards so it starts from zero. The index wraps from the last mission back to 0.
	/// </summary>
	private void OnMissionCompleted()
	{
		var message = new System.Text.StringBuilder(Localization.Get("MISSIONS_REWARD_NOTIFIER_YOUR_REWARD"));
		message.Append(" ");

		// The message is the localized prefix plus a space; Trim removes that trailing space
		// again.
		DoNotification(new Notification(Localization.Get("MISSIONS_MISSION_TITLE"), message.ToString().Trim(' ',','), IconType.MissionComplete));
		CurrentMission.ResetProgress();

		if((++_currentMissionIndex) >= MissionList.Length)
		{
			_currentMissionIndex = 0;
		}
		PlayerPrefs.SetInt("CurrentMissionIndexME", _currentMissionIndex);
		PlayerPrefs.SetInt("MissionsCompletedME", PlayerPrefs.GetInt("MissionsCompletedME", 0) + 1);
		// The counter is read again after the increment, so the total and NeedShowNewLevel grow
		// only for the first nine completions: the 9th gives 9 < 10, the 10th gives 10 and is
		// skipped.
		if(PlayerPrefs.GetInt("MissionsCompletedME") < 10)
		{
			PlayerPrefs.SetInt("MissionsCompletedTotal", PlayerPrefs.GetInt("MissionsCompletedTotal", 0) + 1);
			PlayerPrefs.SetInt("NeedShowNewLevel", PlayerPrefs.GetInt("NeedShowNewLevel", 0) + 1);
		}
		_localLevel = -1;
		
		CurrentMission.ResetProgress();
		
		EnqueueCurrentObjectives();
	}

	/// <summary>
	/// Applies a reward to StoreInfo by type. A type without a case, such as None, does nothing.
	/// </summary>
	private void DoReward(MissionReward reward)
	{
		switch (reward.Type)
		{
			case MissionReward.RewardType.Coins:
			{
				StoreInfo.Get().coinBalance += reward.Quantity;
				break;
			}

			case MissionReward.RewardType.CannonUnlock:
			{
				StoreInfo.Get().AcquireCannonItem(reward.Modifier);
				break;
			}

			case MissionReward.RewardType.ExtraLives:
			{
				StoreInfo.Get().extraLivesBalance += reward.Quantity;
				break;
			}
		}
	}
	#endregion
}
