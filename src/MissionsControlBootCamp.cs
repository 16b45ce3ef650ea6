/*
 * Tracks progress through a fixed, looping list of ten three-objective missions, stored in
 * PlayerPrefs under keys ending in "BC". Gameplay code calls the public On... handlers, and each
 * one becomes a Mission.DoProgress or ResetIncompleteProgress call on the current mission. When an
 * objective first reaches its requirement, DoProgress calls OnObjectiveCompleted. That method
 * shows a notification and, once all objectives are complete, OnMissionCompleted moves to the next
 * mission and updates the completion counters. The single component is created on demand by
 * Instance, loads the saved mission in Awake, saves on pause or quit, and queues copies of
 * objective state for a notifier to dequeue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;

using UnityEngine;

public class MissionsControlBootCamp : MonoBehaviour
{
    /// <summary>
    /// Ten missions of three objectives each, played in order; after the last one the index wraps
    /// to the first. The array is static and its ObjectiveDefinition objects are mutable, so the
    /// live Progress of the current mission lives in these shared instances, which LoadProgress,
    /// DoProgress and the reset methods write to directly. A modifier narrows which events count
    /// and is matched case-insensitively, so "porcupine" matches a "PORCUPINE" event.
    /// </summary>
    public static readonly MissionsControlBootCamp.Mission[] MissionList = new MissionsControlBootCamp.Mission[]
    {
        new MissionsControlBootCamp.Mission(new MissionsControlBootCamp.ObjectiveDefinition[]
		{
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.Score, 500),
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.EnemyHitHead, 5),
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.EnemyKnockDown, 15)
		}),
		new MissionsControlBootCamp.Mission(new MissionsControlBootCamp.ObjectiveDefinition[]
		{
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.PowerupUse, 5, MissionsControlBootCamp.LimitationType.SingleMatch),
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.Coins, 100),
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.Crate, 5)
		}),
		new MissionsControlBootCamp.Mission(new MissionsControlBootCamp.ObjectiveDefinition[]
		{
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.TankTriggerHit, 5),
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.PowerupUse, 3, "CHICKEN"),
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.Match, 10)
		}),
		new MissionsControlBootCamp.Mission(new MissionsControlBootCamp.ObjectiveDefinition[]
		{
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.PowerupUse, 3, MissionsControlBootCamp.LimitationType.SingleWave),
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.EnemyHitHead, 10, MissionsControlBootCamp.LimitationType.SingleMatch),
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.Score, 5000)
		}),
		new MissionsControlBootCamp.Mission(new MissionsControlBootCamp.ObjectiveDefinition[]
		{
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.Shoot, 50, MissionsControlBootCamp.LimitationType.WithoutDying),
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.Coins, 250),
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.TankTriggerHit, 15)
		}),
		new MissionsControlBootCamp.Mission(new MissionsControlBootCamp.ObjectiveDefinition[]
		{
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.Score, 15000),
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.Wave, 20),
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.PowerupUse, 3, MissionsControlBootCamp.LimitationType.SingleWave, "porcupine")
		}),
		new MissionsControlBootCamp.Mission(new MissionsControlBootCamp.ObjectiveDefinition[]
		{
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.Score, 25000, "MILITARY"),
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.PowerupUse, 5, "PIRANHA"),
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.GeneralHit, 10)
		}),
		new MissionsControlBootCamp.Mission(new MissionsControlBootCamp.ObjectiveDefinition[]
		{
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.Score, 40000),
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.EnemyHitHead, 20),
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.PowerupUse, 7, MissionsControlBootCamp.LimitationType.SingleMatch)
		}),
		new MissionsControlBootCamp.Mission(new MissionsControlBootCamp.ObjectiveDefinition[]
		{
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.GetLifeFromCrate, 3),
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.Coins, 500),
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.Shoot, 150, MissionsControlBootCamp.LimitationType.WithoutDying)
		}),
		new MissionsControlBootCamp.Mission(new MissionsControlBootCamp.ObjectiveDefinition[]
		{
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.Wave, 10, MissionsControlBootCamp.LimitationType.WithoutDying),
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.EnemyHitHead, 7),
			new MissionsControlBootCamp.ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType.TankTriggerHit, 25, MissionsControlBootCamp.LimitationType.SingleMatch)
		})
	};
    /// <summary>
    /// The first access loads the prefab from Resources, instantiates it and caches its component
    /// in _instance. Later accesses return the cached component. Awake never assigns _instance, so
    /// a copy placed in a scene by other means is not what this property returns.
    /// </summary>
    public static MissionsControlBootCamp Instance
    {
        get
        {
            if (MissionsControlBootCamp._instance == null)
            {
                GameObject missionsGameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("MissionsControlBootCampPrefab", typeof(GameObject)));
                missionsGameObject.name = "MissionsControlBootCamp";
                MissionsControlBootCamp._instance = missionsGameObject.GetComponent<MissionsControlBootCamp>();
            }
            return MissionsControlBootCamp._instance;
        }
    }
    public MissionsControlBootCamp.Mission CurrentMission
    {
        get
        {
            return MissionsControlBootCamp.MissionList[_currentMissionIndex];
        }
    }
    /// <summary>
    /// The level is cached in _localLevel, with -1 meaning not read yet. It is one more than the
    /// saved completion count, and the returned value is capped at 10. For example, 3 saved
    /// completions give level 4, and 12 give 13, which is returned as 10.
    /// </summary>
    public int Level
    {
        get
        {
            if (_localLevel < 0)
            {
                _localLevel = PlayerPrefs.GetInt("MissionsCompletedBC", 0) + 1;
            }
            return Mathf.Min(_localLevel, 10);
        }
    }
    /// <summary>
    /// Counts the complete objectives and divides by a fixed 3, matching the three objectives each
    /// listed mission has. For example, 2 complete objectives give 0.667. At level 10 or higher the
    /// result is always 1.
    /// </summary>
    public float CurrentLevelProgress
    {
        get
        {
            return (this.Level < 10) ? (CurrentMission.Objectives.Count((MissionsControlBootCamp.ObjectiveDefinition o) => o.IsComplete) / 3f) : 1f;
        }
    }
    public bool HasMissionRewardsToNotify
    {
        get
        {
            return this._rewardsPendingNotification.Count > 0;
        }
    }
    /// <summary>
    /// Queue.Dequeue throws when the queue is empty, so check HasMissionRewardsToNotify before
    /// reading this property. Each read removes the entry it returns.
    /// </summary>
    public List<MissionsControlBootCamp.MissionReward> MissionRewardToNotify
    {
        get
        {
            return this._rewardsPendingNotification.Dequeue();
        }
    }
    /// <summary>
    /// Each read removes the oldest objective snapshot, and the read throws if none is queued.
    /// Snapshots are added at game start and after each mission completion.
    /// </summary>
    public MissionsControlBootCamp.ObjectiveDefinition[] ObjectivesToNotify
    {
        get
        {
            return this._objectivesToNotify.Dequeue();
        }
    }
    /// <summary>
    /// Builds new ObjectiveDefinition copies that include the current Progress. Later DoProgress
    /// calls change only the shared live objects, so a queued snapshot keeps the values it had when
    /// it was taken.
    /// </summary>
    private void EnqueueCurrentObjectives()
    {
        MissionsControlBootCamp.ObjectiveDefinition[] objectivesNow = new MissionsControlBootCamp.ObjectiveDefinition[this.CurrentMission.Objectives.Length];
        for (int i = 0; i < this.CurrentMission.Objectives.Length; i++)
        {
            objectivesNow[i] = new MissionsControlBootCamp.ObjectiveDefinition(CurrentMission.Objectives[i].ObjectiveType, CurrentMission.Objectives[i].Requirement, CurrentMission.Objectives[i].LimitationType, CurrentMission.Objectives[i].Modifier);
            objectivesNow[i].Progress = CurrentMission.Objectives[i].Progress;
        }
        this._objectivesToNotify.Enqueue(objectivesNow);
    }
    /// <summary>
    /// Restores the saved mission index, which defaults to 0. An index at or past the end of
    /// MissionList falls back to the first mission. Saved progress is then loaded into that
    /// mission's shared objectives.
    /// </summary>
    public void Awake()
    {
        _currentMissionIndex = PlayerPrefs.GetInt("CurrentMissionIndexBC");
        if (_currentMissionIndex >= MissionList.Length)
        {
            _currentMissionIndex = 0;
        }
        CurrentMission.LoadProgress();
    }
    /// <summary>
    /// Returns at once when the singleton was never created through Instance. Progress is saved
    /// when the app pauses but not when it resumes.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        if (MissionsControlBootCamp._instance == null)
        {
            return;
        }
        if (pause)
        {
            this.CurrentMission.SaveProgress();
        }
    }
    public void OnApplicationQuit()
    {
        if (MissionsControlBootCamp._instance == null)
        {
            return;
        }
        this.CurrentMission.SaveProgress();
    }
    /// <summary>
    /// Activates the child object named "Notification" and asks MissionsControl.Instance to save
    /// its progress. The content of the notification argument is not read here.
    /// </summary>
    public void DoNotification(MissionsControlBootCamp.Notification notification)
    {
        base.transform.FindChild("Notification").gameObject.SetActive(true);
        MissionsControl.Instance.SaveProgress();
    }
    /// <summary>
    /// Every limited objective that is not yet complete starts each game from zero, while completed
    /// ones keep their progress. Both notification queues are then emptied, and a snapshot of the
    /// mission as it stands at game start becomes the first queued entry.
    /// </summary>
    public void OnGameStarted()
    {
        this.CurrentMission.ResetIncompleteProgress(MissionsControlBootCamp.LimitationType.SingleMatch);
        this.CurrentMission.ResetIncompleteProgress(MissionsControlBootCamp.LimitationType.SingleWave);
        this.CurrentMission.ResetIncompleteProgress(MissionsControlBootCamp.LimitationType.WithoutDying);
        this._rewardsPendingNotification.Clear();
        this._objectivesToNotify.Clear();
        this.EnqueueCurrentObjectives();
    }
    public void OnGameEnded()
    {
    }
    /// <summary>
    /// Only SingleWave objectives restart on each wave; SingleMatch and WithoutDying progress
    /// carries across waves.
    /// </summary>
    public void OnWaveStarted(int waveNumber)
    {
        this.CurrentMission.ResetIncompleteProgress(MissionsControlBootCamp.LimitationType.SingleWave);
    }
    /// <summary>
    /// Counts one Wave, with the equipped level as modifier, so a Wave objective with a modifier
    /// counts only waves played on that level.
    /// </summary>
    public void OnWaveEnded(int waveNumber)
    {
        this.CurrentMission.DoProgress(MissionsControlBootCamp.ObjectiveType.Wave, 1, StoreInfo.Get().equippedLevel);
        // Every powerup used less than 8 seconds before the wave ended earns one
        // PowerupFinishWave. For example, a powerup last used at Time.time 100 counts for a wave
        // ending at 105, but not for one ending at 110.
        using (Dictionary<string, float>.Enumerator enumerator = this._lastTimePowerupsUsed.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                KeyValuePair<string, float> lastTimeUsed = enumerator.Current;
                if (Time.time - lastTimeUsed.Value < 8f)
                {
                    this.CurrentMission.DoProgress(MissionsControlBootCamp.ObjectiveType.PowerupFinishWave, 1, lastTimeUsed.Key);
                }
            }
        }
    }
    public void OnEnemyHit(EnemyBase enemy, string limbName)
    {
        string originalPrefabName = enemy.OriginalPrefabName;
        this.CurrentMission.DoProgress(MissionsControlBootCamp.ObjectiveType.EnemyHit, 1, originalPrefabName);
        // Every hit counts as EnemyHit. The pattern is not anchored, so any limb name containing
        // "_head" followed by two digits, such as "enemy_head01", also counts as a head hit. Both
        // counts use the enemy's prefab name as modifier.
        if (new Regex(".*?_head\\d\\d").Match(limbName).Success)
        {
            this.CurrentMission.DoProgress(MissionsControlBootCamp.ObjectiveType.EnemyHitHead, 1, originalPrefabName);
        }
    }
    public void OnEnemyDefeated(EnemyBase enemy)
    {
        string originalPrefabName = enemy.OriginalPrefabName;
        this.CurrentMission.DoProgress(MissionsControlBootCamp.ObjectiveType.EnemyKnockDown, 1, originalPrefabName);
    }
    /// <summary>
    /// The equipped cannon is the modifier, so the "MILITARY" score objective gains points only
    /// while that cannon is equipped. Objectives with no modifier count points from any cannon.
    /// </summary>
    public void OnScoringPoints(int points)
    {
        this.CurrentMission.DoProgress(MissionsControlBootCamp.ObjectiveType.Score, points, StoreInfo.Get().equippedCannon);
    }
    public void OnCoinsAcquired(int coins)
    {
        this.CurrentMission.DoProgress(MissionsControlBootCamp.ObjectiveType.Coins, coins, string.Empty);
    }
    public void OnCratePicked()
    {
        this.CurrentMission.DoProgress(MissionsControlBootCamp.ObjectiveType.Crate, 1, string.Empty);
    }
    public void OnPowerupPicked(string powerup)
    {
        this.CurrentMission.DoProgress(MissionsControlBootCamp.ObjectiveType.PowerupPick, 1, powerup);
    }
    /// <summary>
    /// Progress is applied before the timestamp is recorded. The dictionary keeps only the latest
    /// use time for each powerup name, which is what OnWaveEnded checks.
    /// </summary>
    public void OnPowerupUsed(string powerup)
    {
        this.CurrentMission.DoProgress(MissionsControlBootCamp.ObjectiveType.PowerupUse, 1, powerup);
        this._lastTimePowerupsUsed[powerup] = Time.time;
    }
    public void OnTankTriggerHit()
    {
        this.CurrentMission.DoProgress(MissionsControlBootCamp.ObjectiveType.TankTriggerHit, 1, string.Empty);
    }
    public void OnSharedHighscore()
    {
        this.CurrentMission.DoProgress(MissionsControlBootCamp.ObjectiveType.ShareHighscore, 1, string.Empty);
    }
    public void OnCannonFired()
    {
        this.CurrentMission.DoProgress(MissionsControlBootCamp.ObjectiveType.Shoot, 1, string.Empty);
    }
    /// <summary>
    /// Losing a life restarts every incomplete WithoutDying objective from zero and deletes its
    /// saved key.
    /// </summary>
    public void OnLostLife()
    {
        this.CurrentMission.ResetIncompleteProgress(MissionsControlBootCamp.LimitationType.WithoutDying);
    }
    public void OnPickedLifeFromCrate()
    {
        this.CurrentMission.DoProgress(MissionsControlBootCamp.ObjectiveType.GetLifeFromCrate, 1, string.Empty);
    }
    public void OnTentacleHit()
    {
        this.CurrentMission.DoProgress(MissionsControlBootCamp.ObjectiveType.TentacleHit, 1, string.Empty);
    }
    public void OnGeneralHit()
    {
        this.CurrentMission.DoProgress(MissionsControlBootCamp.ObjectiveType.GeneralHit, 1, string.Empty);
    }
    public void OnCompleteMatch()
    {
        this.CurrentMission.DoProgress(MissionsControlBootCamp.ObjectiveType.Match, 1, string.Empty);
    }
    /// <summary>
    /// Runs once for each objective, when it first reaches its requirement, whether through
    /// DoProgress or ForceCompletion. The mission completes only when every objective of the
    /// current mission is complete, so the last objective to finish is the one that triggers
    /// OnMissionCompleted.
    /// </summary>
    private void OnObjectiveCompleted(MissionsControlBootCamp.ObjectiveDefinition objective)
    {
        DoNotification(new MissionsControlBootCamp.Notification(Localization.Get("MISSIONS_OBJECTIVE_TITLE"), objective.DescriptiveString, MissionsControlBootCamp.IconType.ObjectiveComplete));
        if (CurrentMission.Objectives.All((MissionsControlBootCamp.ObjectiveDefinition missionObjective) => missionObjective.IsComplete))
        {
            OnMissionCompleted();
        }
    }
    /// <summary>
    /// The message is the localized "your reward" text plus a space, trimmed of trailing spaces and
    /// commas before display.
    /// </summary>
    private void OnMissionCompleted()
    {
        StringBuilder stringBuilder = new StringBuilder(Localization.Get("MISSIONS_REWARD_NOTIFIER_YOUR_REWARD"));
        stringBuilder.Append(" ");
        DoNotification(new MissionsControlBootCamp.Notification(
			Localization.Get("MISSIONS_MISSION_TITLE"), stringBuilder.ToString().Trim(new char[]
		{
			' ',
			','
		}), MissionsControlBootCamp.IconType.MissionComplete));
        // Zeroes the finished mission's shared objectives and deletes their saved keys, so the
        // next time the list wraps back to this mission it starts fresh.
        this.CurrentMission.ResetProgress();
        // The index advances with wraparound, so completing the tenth mission returns to the
        // first. The new index is persisted immediately.
        this._currentMissionIndex++;
        if (this._currentMissionIndex >= MissionsControlBootCamp.MissionList.Length)
        {
            this._currentMissionIndex = 0;
        }
        PlayerPrefs.SetInt("CurrentMissionIndexBC", this._currentMissionIndex);
        PlayerPrefs.SetInt("MissionsCompletedBC", PlayerPrefs.GetInt("MissionsCompletedBC", 0) + 1);
        // The check uses the count after the increment, so the total and "NeedShowNewLevel"
        // counters rise for completions 1 through 9 and stop from the tenth on. For example, 8
        // becomes 9 and counts, while 9 becomes 10 and does not.
        if (PlayerPrefs.GetInt("MissionsCompletedBC") < 10)
        {
            PlayerPrefs.SetInt("MissionsCompletedTotal", PlayerPrefs.GetInt("MissionsCompletedTotal", 0) + 1);
            PlayerPrefs.SetInt("NeedShowNewLevel", PlayerPrefs.GetInt("NeedShowNewLevel", 0) + 1);
        }
        // Clears the cached level so the next read of Level picks up the new completion count.
        this._localLevel = -1;
        // The new current mission is reset as well. PrefsKey values are not unique to one mission,
        // so leftover keys from another mission with the same type, modifier and limitation would
        // otherwise show up as progress.
        this.CurrentMission.ResetProgress();
        this.EnqueueCurrentObjectives();
    }
    /// <summary>
    /// Applies one reward to StoreInfo. Coins and ExtraLives add Quantity to their balances, and
    /// CannonUnlock acquires the cannon named by Modifier. RewardType.None matches no case and
    /// changes nothing.
    /// </summary>
    private void DoReward(MissionsControlBootCamp.MissionReward reward)
    {
        switch (reward.Type)
        {
            case MissionsControlBootCamp.MissionReward.RewardType.Coins:
                {
                    StoreInfo.Get().coinBalance += reward.Quantity;
                    break;
                }
            case MissionsControlBootCamp.MissionReward.RewardType.CannonUnlock:
                StoreInfo.Get().AcquireCannonItem(reward.Modifier);
                break;
            case MissionsControlBootCamp.MissionReward.RewardType.ExtraLives:
                {
                    StoreInfo.Get().extraLivesBalance += reward.Quantity;
                    break;
                }
        }
    }
    /// <summary>
    /// Member names are part of the save format and of the localization keys: PrefsKey embeds the
    /// name, and DescriptiveString builds "MISSIONS_DESCRIPTION_" plus the upper-cased name.
    /// Renaming a member therefore orphans saved progress and breaks text lookup.
    /// </summary>
    public enum ObjectiveType
    {
        Score,

        EnemyKnockDown,

        EnemyHit,

        EnemyHitHead,

        Coins,

        Crate,

        Wave,

        PowerupPick,

        PowerupUse,

        UnlockTheme,

        TankTriggerHit,

        ShareHighscore,

        DailyMission,

        Shoot,

        PowerupFinishWave,

        GetLifeFromCrate,

        TentacleHit,

        GeneralHit,

        Match
    }
    /// <summary>
    /// Sets when incomplete progress is thrown away. None is never reset by the handlers.
    /// SingleMatch resets at game start, SingleWave at game start and at each wave start, and
    /// WithoutDying at game start and on each lost life. The name also forms the localization key
    /// "MISSIONS_" plus the upper-cased name.
    /// </summary>
    public enum LimitationType
    {
        None,

        SingleMatch,

        SingleWave,

        WithoutDying
    }
    /// <summary>
    /// One goal: reach Requirement events of ObjectiveType, optionally filtered by Modifier, within
    /// the limits of LimitationType. The same class serves as a live objective in MissionList and
    /// as the detached snapshot that EnqueueCurrentObjectives queues.
    /// </summary>
    public class ObjectiveDefinition
    {
        public MissionsControlBootCamp.ObjectiveType ObjectiveType;

        public int Requirement;

        public MissionsControlBootCamp.LimitationType LimitationType;

        public string Modifier;

        /// <summary>
        /// Running count that DoProgress can push past Requirement. It is kept in PlayerPrefs under
        /// PrefsKey plus "BC".
        /// </summary>
        public int Progress;

        public ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType objectiveType, int requirement, MissionsControlBootCamp.LimitationType limitationType, string modifier)
        {
            this.ObjectiveType = objectiveType;
            this.Requirement = requirement;
            this.LimitationType = limitationType;
            this.Modifier = modifier;
            this.Progress = 0;
        }
        /// <summary>
        /// The shorter overloads default the limitation to None and the modifier to the empty
        /// string. An empty modifier matches events with any modifier.
        /// </summary>
        public ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType objectiveType, int requirement, MissionsControlBootCamp.LimitationType limitationType) : this(objectiveType, requirement, limitationType, string.Empty)
        {
        }
        public ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType objectiveType, int requirement, string modifier) : this(objectiveType, requirement, MissionsControlBootCamp.LimitationType.None, modifier)
        {
        }
        public ObjectiveDefinition(MissionsControlBootCamp.ObjectiveType objectiveType, int requirement) : this(objectiveType, requirement, MissionsControlBootCamp.LimitationType.None, string.Empty)
        {
        }
        /// <summary>
        /// Progress at or above Requirement counts as complete, so a Requirement of 0 or less is
        /// complete from the start.
        /// </summary>
        public bool IsComplete
        {
            get
            {
                return this.Progress >= this.Requirement;
            }
        }
        /// <summary>
        /// For example, PowerupUse with "CHICKEN" and no limitation gives
        /// "ProgressPowerupUseCHICKENNone". The key depends only on type, modifier and limitation,
        /// so the first and eighth missions' SingleMatch PowerupUse objectives share
        /// "ProgressPowerupUseSingleMatch".
        /// </summary>
        public string PrefsKey
        {
            get
            {
                return string.Concat(new object[]
				{
					"Progress",
					this.ObjectiveType,
					this.Modifier,
					this.LimitationType
				});
            }
        }
        /// <summary>
        /// Builds display text from the localized template for the objective type.
        /// </summary>
        public string DescriptiveString
        {
            get
            {
                string text = Localization.Get("MISSIONS_DESCRIPTION_" + this.ObjectiveType.ToString().ToUpper());
                // A template that expects a modifier falls back to the "_NOMODIFIER" variant of
                // the key when there is no modifier.
                if (text.Contains("{modifier}") && this.Modifier == string.Empty)
                {
                    text = Localization.Get("MISSIONS_DESCRIPTION_" + this.ObjectiveType.ToString().ToUpper() + "_NOMODIFIER");
                }
                // Converts the modifier to a localized item or enemy name according to the
                // objective type, for example "porcupine" with PowerupUse gives
                // "ITEM_NAME_POWERUP_PORCUPINE". Types not listed here insert the raw modifier.
                string modifierText = this.Modifier;
                if (modifierText != string.Empty)
                {
                    if (this.ObjectiveType == MissionsControlBootCamp.ObjectiveType.Score)
                    {
                        modifierText = Localization.Get("ITEM_NAME_CANNON_" + this.Modifier.ToUpper());
                    }
                    if (this.ObjectiveType == MissionsControlBootCamp.ObjectiveType.EnemyKnockDown || this.ObjectiveType == MissionsControlBootCamp.ObjectiveType.EnemyHit)
                    {
                        modifierText = Localization.Get(Modifier.ToUpper() + "_NAME");
                    }
                    if (this.ObjectiveType == MissionsControlBootCamp.ObjectiveType.Wave)
                    {
                        modifierText = Localization.Get("ITEM_NAME_LEVEL_" + this.Modifier.ToUpper());
                    }
                    if (this.ObjectiveType == MissionsControlBootCamp.ObjectiveType.PowerupPick || this.ObjectiveType == MissionsControlBootCamp.ObjectiveType.PowerupUse || this.ObjectiveType == MissionsControlBootCamp.ObjectiveType.PowerupFinishWave)
                    {
                        modifierText = Localization.Get("ITEM_NAME_POWERUP_" + this.Modifier.ToUpper());
                    }
                }
                text = text.Replace("{total}", this.Requirement.ToString(System.Globalization.CultureInfo.InvariantCulture));
                text = text.Replace("{modifier}", modifierText);
                // A limitation adds its localized name in parentheses with a leading space; None
                // adds nothing.
                text = text.Replace("{limitation}", (this.LimitationType != MissionsControlBootCamp.LimitationType.None) ? (" (" + Localization.Get("MISSIONS_" + this.LimitationType.ToString().ToUpper()) + ")") : string.Empty);
                // The remaining count is added only when the objective is incomplete and needs
                // more than one event. For example, 40 of 100 coins gives 60 with the plural text,
                // and 99 of 100 gives 1 with the singular text.
                if (!this.IsComplete && this.Requirement > 1)
                {
                    text = string.Concat(new string[]
					{
						text,
						" ",
						Localization.Get("MISSIONS_LEFT_" + ((this.Requirement - this.Progress <= 1) ? "SINGULAR" : "PLURAL")).Replace("{left}", (this.Requirement - this.Progress).ToString(System.Globalization.CultureInfo.InvariantCulture))
					});
                }
                return text;
            }
        }
        /// <summary>
        /// Fills Progress to Requirement and fires OnObjectiveCompleted. An objective that is
        /// already complete is left alone, so completion is never reported twice.
        /// </summary>
        public void ForceCompletion()
        {
            if (!this.IsComplete)
            {
                this.Progress = this.Requirement;
                MissionsControlBootCamp.Instance.OnObjectiveCompleted(this);
            }
        }
    }
    /// <summary>
    /// Wraps the objective array and reads and writes its objectives' PlayerPrefs keys. All methods
    /// act on the shared objects in place.
    /// </summary>
    public class Mission
    {
        public MissionsControlBootCamp.ObjectiveDefinition[] Objectives;

        public Mission(MissionsControlBootCamp.ObjectiveDefinition[] objectives)
        {
            this.Objectives = objectives;
        }
        /// <summary>
        /// Adds progress to every objective of this type whose modifier is empty or equal to the
        /// event's modifier, ignoring case. The event's modifier must not be null, because it is
        /// lower-cased.
        /// </summary>
        public void DoProgress(MissionsControlBootCamp.ObjectiveType objectiveType, int progress, string modifier = "")
        {
            MissionsControlBootCamp.ObjectiveDefinition[] objectives = this.Objectives;
            for (int i = 0; i < objectives.Length; i++)
            {
                MissionsControlBootCamp.ObjectiveDefinition objectiveDefinition = objectives[i];
                if (objectiveDefinition.ObjectiveType == objectiveType && (objectiveDefinition.Modifier == string.Empty || objectiveDefinition.Modifier.ToLowerInvariant() == modifier.ToLowerInvariant()))
                {
                    // Completion is reported only when an objective moves from incomplete to
                    // complete. For example, a 500-point Score objective at 480 gaining 50 reaches
                    // 530 and fires, and later gains do not fire again.
                    bool isComplete = objectiveDefinition.IsComplete;
                    objectiveDefinition.Progress += progress;
                    if (!isComplete && objectiveDefinition.IsComplete)
                    {
                        MissionsControlBootCamp.Instance.OnObjectiveCompleted(objectiveDefinition);
                    }
                }
            }
        }
        /// <summary>
        /// Zeroes every objective and deletes its saved key. Once all levels are unlocked, an
        /// UnlockTheme objective is permanently turned into a 10000-point Score objective for the
        /// rest of the session.
        /// </summary>
        public void ResetProgress()
        {
            MissionsControlBootCamp.ObjectiveDefinition[] objectives = this.Objectives;
            for (int i = 0; i < objectives.Length; i++)
            {
                MissionsControlBootCamp.ObjectiveDefinition objectiveDefinition = objectives[i];
                objectiveDefinition.Progress = 0;
                PlayerPrefs.DeleteKey(objectiveDefinition.PrefsKey + "BC");
                if (objectiveDefinition.ObjectiveType == MissionsControlBootCamp.ObjectiveType.UnlockTheme && StoreInfo.Get().AllLevelsUnlocked())
                {
                    objectiveDefinition.ObjectiveType = MissionsControlBootCamp.ObjectiveType.Score;
                    objectiveDefinition.Requirement = 10000;
                }
            }
        }
        /// <summary>
        /// Only incomplete objectives of the given type are zeroed and have their keys deleted, so
        /// completed ones keep their state.
        /// </summary>
        public void ResetIncompleteProgress(MissionsControlBootCamp.ObjectiveType objectiveType)
        {
            using (IEnumerator<MissionsControlBootCamp.ObjectiveDefinition> enumerator = (from objective in this.Objectives
                                                                                          where objective.ObjectiveType == objectiveType && !objective.IsComplete
                                                                                          select objective).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    MissionsControlBootCamp.ObjectiveDefinition current = enumerator.Current;
                    current.Progress = 0;
                    PlayerPrefs.DeleteKey(current.PrefsKey + "BC");
                }
            }
        }
        /// <summary>
        /// Called by the game, wave and life handlers to enforce limits. Incomplete objectives with
        /// this limitation return to zero and lose their saved key at once, instead of at the next
        /// save.
        /// </summary>
        public void ResetIncompleteProgress(MissionsControlBootCamp.LimitationType limitationType)
        {
            using (IEnumerator<MissionsControlBootCamp.ObjectiveDefinition> enumerator = (from objective in this.Objectives
                                                                                          where objective.LimitationType == limitationType && !objective.IsComplete
                                                                                          select objective).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    MissionsControlBootCamp.ObjectiveDefinition current = enumerator.Current;
                    current.Progress = 0;
                    PlayerPrefs.DeleteKey(current.PrefsKey + "BC");
                }
            }
        }
        /// <summary>
        /// Missing keys load as 0. This applies the same UnlockTheme-to-Score conversion as
        /// ResetProgress, so a loaded mission matches a freshly reset one.
        /// </summary>
        public void LoadProgress()
        {
            MissionsControlBootCamp.ObjectiveDefinition[] objectives = this.Objectives;
            for (int i = 0; i < objectives.Length; i++)
            {
                MissionsControlBootCamp.ObjectiveDefinition objectiveDefinition = objectives[i];
                objectiveDefinition.Progress = PlayerPrefs.GetInt(objectiveDefinition.PrefsKey + "BC", 0);
                if (objectiveDefinition.ObjectiveType == MissionsControlBootCamp.ObjectiveType.UnlockTheme && StoreInfo.Get().AllLevelsUnlocked())
                {
                    objectiveDefinition.ObjectiveType = MissionsControlBootCamp.ObjectiveType.Score;
                    objectiveDefinition.Requirement = 10000;
                }
            }
        }
        /// <summary>
        /// Writes each objective's Progress under its PrefsKey plus "BC", the same key LoadProgress
        /// reads.
        /// </summary>
        public void SaveProgress()
        {
            MissionsControlBootCamp.ObjectiveDefinition[] objectives = this.Objectives;
            for (int i = 0; i < objectives.Length; i++)
            {
                MissionsControlBootCamp.ObjectiveDefinition objectiveDefinition = objectives[i];
                PlayerPrefs.SetInt(objectiveDefinition.PrefsKey + "BC", objectiveDefinition.Progress);
            }
        }
    }
    /// <summary>
    /// Selects whether a notification reports a single objective or a whole mission.
    /// </summary>
    public enum IconType
    {
        ObjectiveComplete,

        MissionComplete
    }
    /// <summary>
    /// A reward of a given type and amount. Modifier names the cannon for CannonUnlock.
    /// </summary>
    public class MissionReward
    {
        public MissionsControlBootCamp.MissionReward.RewardType Type;

        public int Quantity;

        public string Modifier;

        public int Level;

        public MissionReward(MissionsControlBootCamp.MissionReward.RewardType type, int quantity, string modifier)
        {
            this.Type = type;
            this.Quantity = quantity;
            this.Modifier = modifier;
        }
        public MissionReward(MissionsControlBootCamp.MissionReward.RewardType type, int quantityOrAlternativeCoins) : this(type, quantityOrAlternativeCoins, string.Empty)
        {
        }
        /// <summary>
        /// The argument order differs from the main constructor: alternativeCoins is stored as
        /// Quantity.
        /// </summary>
        public MissionReward(MissionsControlBootCamp.MissionReward.RewardType type, string modifier, int alternativeCoins) : this(type, alternativeCoins, modifier)
        {
        }
        public enum RewardType
        {
            Coins,

            CannonUnlock,

            ExtraLives,

            None
        }
    }
    public const int MaxLevel = 20;

    public GameObject FanfarePrefab;

    public AudioClip ObjectiveCompletedSound;

    public AudioClip MissionCompletedSound;

    /// <summary>
    /// -1 means Level must be read from PlayerPrefs again on the next access.
    /// </summary>
    private int _localLevel = -1;

    /// <summary>
    /// Maps a powerup name to the Time.time of its most recent use, which OnWaveEnded compares
    /// against its 8-second window.
    /// </summary>
    private readonly Dictionary<string, float> _lastTimePowerupsUsed = new Dictionary<string, float>();

    /// <summary>
    /// Set only by the Instance getter. The pause and quit handlers skip saving while it is null.
    /// </summary>
    private static MissionsControlBootCamp _instance;

    private Vector3 _hiddenPosition;

    private Vector3 _shownPosition;

    /// <summary>
    /// Position in MissionList, persisted under "CurrentMissionIndexBC" and changed only by Awake
    /// and OnMissionCompleted.
    /// </summary>
    private int _currentMissionIndex;

    private readonly Queue<List<MissionsControlBootCamp.MissionReward>> _rewardsPendingNotification = new Queue<List<MissionsControlBootCamp.MissionReward>>();

    /// <summary>
    /// Snapshot arrays of the current objectives, in the order they were taken. OnGameStarted
    /// clears this queue, and ObjectivesToNotify drains it.
    /// </summary>
    private readonly Queue<MissionsControlBootCamp.ObjectiveDefinition[]> _objectivesToNotify = new Queue<MissionsControlBootCamp.ObjectiveDefinition[]>();

    private GameObject _fanfareLeft;

    private GameObject _fanfareRight;

    private MissionsControlBootCamp.Notification _currentNotification;

    private MissionsControlBootCamp.NotificationStatus _currentNotificationStatus;

    private float _currentNotificationStatusTime;

    public class Notification
    {
        public readonly string Title;
        public readonly string Message;
        public readonly MissionsControlBootCamp.IconType IconType;

        public readonly string Modifier;

        /// <summary>
        /// This overload leaves Modifier null.
        /// </summary>
        public Notification(string title, string message, MissionsControlBootCamp.IconType iconType)
        {
            this.Title = title;
            this.Message = message;
            this.IconType = iconType;
        }
        public Notification(string title, string message, MissionsControlBootCamp.IconType iconType, string modifier)
        {
            this.Title = title;
            this.Message = message;
            this.IconType = iconType;
            this.Modifier = modifier;
        }
    }

    public enum NotificationStatus
    {
        Uninitialized,

        MovingUp,

        Waiting,

        MovingDown
    }
}
