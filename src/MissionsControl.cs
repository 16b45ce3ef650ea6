/*
 * Forwards gameplay events to one of three scene-specific mission controllers, chosen once in
 * Awake from the loaded scene's name. Other code reaches this object through the static Instance
 * and calls its On… methods, and each call is passed to that controller's own Instance. Event
 * methods that only one scene uses are ignored in the other scenes. Awake also adjusts the stored
 * powerup slot count. GetDescription, IsCompleted and SaveProgress read or save the selected
 * controller's current mission.
 */
using UnityEngine;

public class MissionsControl : MonoBehaviour {

	public static MissionsControl Instance;
	/// <summary>
	/// Read from PlayerPrefs on every access, so it tracks saves made elsewhere, and it is 0 when
	/// the key has never been written.
	/// </summary>
	public int Level{get{return PlayerPrefs.GetInt("MissionsCompletedTotal",0);}}
	/// <summary>
	/// Scene selector: 0 bootcamp, 1 medieval, 2 pirates. Only Awake writes it, and it only ever
	/// holds one of these three values.
	/// </summary>
	private int loadedLevel = 0;

	void Awake(){
		// Players with fewer than two completed missions are reset to 3 slots. The cap on the next
		// line runs after this, so with Level 5 and 7 stored slots the result is 5.
		if(Level<2) StoreInfo.Get().availablePowerupSlots = 3;
		if(StoreInfo.Get().availablePowerupSlots > 5) StoreInfo.Get().availablePowerupSlots = 5;
		// Instance is set here and again in OnEnable, and OnDestroy clears it, so callers only
		// find it while this object exists.
		Instance = this;
		// A scene name matching none of the three keeps the default 0, and all events then go to
		// the bootcamp controller.
		if(Application.loadedLevelName.Equals("bootcamp")) loadedLevel = 0;
		else if(Application.loadedLevelName.Equals("medieval")) loadedLevel = 1;
		else if(Application.loadedLevelName.Equals("pirates")) loadedLevel = 2;
	}

	void OnEnable () {
		Instance = this;
	}

	void OnDestroy(){
		Instance = null;
	}
	
	/// <summary>
	/// Every forwarding method uses the selected controller's static Instance, so that controller
	/// must already exist in the scene when the method is called.
	/// </summary>
	public void OnGameStarted(){
		if(loadedLevel == 0)
			MissionsControlBootCamp.Instance.OnGameStarted();
		else if(loadedLevel == 1)
			MissionsControlMedieval.Instance.OnGameStarted();
		else if(loadedLevel == 2)
			MissionsControlPirates.Instance.OnGameStarted();
	}

	public void OnCompleteMatch(){
		if(loadedLevel == 0)
			MissionsControlBootCamp.Instance.OnCompleteMatch();
		else if(loadedLevel == 1)
			MissionsControlMedieval.Instance.OnCompleteMatch();
		else if(loadedLevel == 2)
			MissionsControlPirates.Instance.OnCompleteMatch();
	}

	public void OnLostLife(){
		if(loadedLevel == 0)
			MissionsControlBootCamp.Instance.OnLostLife();
		else if(loadedLevel == 1)
			MissionsControlMedieval.Instance.OnLostLife();
		else if(loadedLevel == 2)
			MissionsControlPirates.Instance.OnLostLife();
	}

	public void OnPowerupUsed(string powerup){
		if(loadedLevel == 0)
			MissionsControlBootCamp.Instance.OnPowerupUsed(powerup);
		else if(loadedLevel == 1)
			MissionsControlMedieval.Instance.OnPowerupUsed(powerup);
		else if(loadedLevel == 2)
			MissionsControlPirates.Instance.OnPowerupUsed(powerup);
	}

	public void OnPowerupPicked(string powerup){
		if(loadedLevel == 0)
			MissionsControlBootCamp.Instance.OnPowerupPicked(powerup);
		else if(loadedLevel == 1)
			MissionsControlMedieval.Instance.OnPowerupPicked(powerup);
		else if(loadedLevel == 2)
			MissionsControlPirates.Instance.OnPowerupPicked(powerup);
	}

	public void OnWaveStarted(int waveNumber){
		if(loadedLevel == 0)
			MissionsControlBootCamp.Instance.OnWaveStarted(waveNumber);
		else if(loadedLevel == 1)
			MissionsControlMedieval.Instance.OnWaveStarted(waveNumber);
		else if(loadedLevel == 2)
			MissionsControlPirates.Instance.OnWaveStarted(waveNumber);
	}

	public void OnWaveEnded(int waveNumber){
		if(loadedLevel == 0)
			MissionsControlBootCamp.Instance.OnWaveEnded(waveNumber);
		else if(loadedLevel == 1)
			MissionsControlMedieval.Instance.OnWaveEnded(waveNumber);
		else if(loadedLevel == 2)
			MissionsControlPirates.Instance.OnWaveEnded(waveNumber);
	}

	public void OnScoringPoints(int points){
		if(loadedLevel == 0)
			MissionsControlBootCamp.Instance.OnScoringPoints(points);
		else if(loadedLevel == 1)
			MissionsControlMedieval.Instance.OnScoringPoints(points);
		else if(loadedLevel == 2)
			MissionsControlPirates.Instance.OnScoringPoints(points);
	}

	public void OnCoinsAcquired(int coins){
		if(loadedLevel == 0)
			MissionsControlBootCamp.Instance.OnCoinsAcquired(coins);
		else if(loadedLevel == 1)
			MissionsControlMedieval.Instance.OnCoinsAcquired(coins);
		else if(loadedLevel == 2)
			MissionsControlPirates.Instance.OnCoinsAcquired(coins);
	}

	public void OnCannonFired(){
		if(loadedLevel == 0)
			MissionsControlBootCamp.Instance.OnCannonFired();
		else if(loadedLevel == 1)
			MissionsControlMedieval.Instance.OnCannonFired();
		else if(loadedLevel == 2)
			MissionsControlPirates.Instance.OnCannonFired();
	}

	public void OnCratePicked(){
		if(loadedLevel == 0)
			MissionsControlBootCamp.Instance.OnCratePicked();
		else if(loadedLevel == 1)
			MissionsControlMedieval.Instance.OnCratePicked();
		else if(loadedLevel == 2)
			MissionsControlPirates.Instance.OnCratePicked();
	}

	public void OnPickedLifeFromCrate(){
		if(loadedLevel == 0)
			MissionsControlBootCamp.Instance.OnPickedLifeFromCrate();
		else if(loadedLevel == 1)
			MissionsControlMedieval.Instance.OnPickedLifeFromCrate();
		else if(loadedLevel == 2)
			MissionsControlPirates.Instance.OnPickedLifeFromCrate();
	}

	public void OnEnemyDefeated(EnemyBase enemy){
		if(loadedLevel == 0)
			MissionsControlBootCamp.Instance.OnEnemyDefeated(enemy);
		else if(loadedLevel == 1)
			MissionsControlMedieval.Instance.OnEnemyDefeated(enemy);
		else if(loadedLevel == 2)
			MissionsControlPirates.Instance.OnEnemyDefeated(enemy);
	}

	public void OnEnemyHit(EnemyBase enemy, string limbName){
		if(loadedLevel == 0)
			MissionsControlBootCamp.Instance.OnEnemyHit(enemy,limbName);
		else if(loadedLevel == 1)
			MissionsControlMedieval.Instance.OnEnemyHit(enemy,limbName);
		else if(loadedLevel == 2)
			MissionsControlPirates.Instance.OnEnemyHit(enemy,limbName);
	}

	public void OnTankTriggerHit(){
		if(loadedLevel == 0)
			MissionsControlBootCamp.Instance.OnTankTriggerHit();
		else if(loadedLevel == 1)
			MissionsControlMedieval.Instance.OnTankTriggerHit();
		else if(loadedLevel == 2)
			MissionsControlPirates.Instance.OnTankTriggerHit();
	}

	public void OnTentacleHit(){
		// Tentacle hits only count in the pirates scene. In the other scenes the call does
		// nothing, and the general, mage, dynamite, double-or-nothing and shark hit methods below
		// follow the same rule for their own scenes.
		if(loadedLevel == 2)
			MissionsControlPirates.Instance.OnTentacleHit();
	}

	public void OnGeneralHit(){
		if(loadedLevel == 0)
			MissionsControlBootCamp.Instance.OnGeneralHit();
	}

	public void OnMageHit(){
		if(loadedLevel == 1)
			MissionsControlMedieval.Instance.OnMageHit();
	}

	public void OnDinamineOrBombHit(){
		if(loadedLevel == 1)
			MissionsControlMedieval.Instance.OnDinamineOrBombHit();
	}

	public void OnDoubleOrNothingHit(){
		if(loadedLevel == 1)
			MissionsControlMedieval.Instance.OnDoubleOrNothingHit();
	}

	public void OnSharkHit(){
		if(loadedLevel == 2)
			MissionsControlPirates.Instance.OnSharkHit();
	}

	public string GetDescription(int mission){
		// Placeholder text that is returned unless one of the branches below overwrites it.
		// Because loadedLevel is always 0–2, a branch always runs.
		string desc = "Error 47";
		// mission is used directly as an index into the current mission's Objectives, so it must
		// be in range for that collection.
		if(loadedLevel == 0)
			desc = MissionsControlBootCamp.Instance.CurrentMission.Objectives[mission].DescriptiveString;
		else if(loadedLevel == 1)
			desc = MissionsControlMedieval.Instance.CurrentMission.Objectives[mission].DescriptiveString;
		else if(loadedLevel == 2)
			desc = MissionsControlPirates.Instance.CurrentMission.Objectives[mission].DescriptiveString;
		return desc;
	}

	public bool IsCompleted(int mission){
		if(loadedLevel == 0)
			return MissionsControlBootCamp.Instance.CurrentMission.Objectives[mission].IsComplete;
		else if(loadedLevel == 1)
			return MissionsControlMedieval.Instance.CurrentMission.Objectives[mission].IsComplete;
		else if(loadedLevel == 2)
			return MissionsControlPirates.Instance.CurrentMission.Objectives[mission].IsComplete;
		// Fallback for a selector outside 0–2, which Awake never produces.
		return false;
	}
	
	/// <summary>
	/// Asks the active scene's current mission to save its own progress. Nothing is stored in this
	/// class.
	/// </summary>
	public void SaveProgress(){
		if(loadedLevel == 0)
			MissionsControlBootCamp.Instance.CurrentMission.SaveProgress();
		else if(loadedLevel == 1)
			MissionsControlMedieval.Instance.CurrentMission.SaveProgress();
		else if(loadedLevel == 2)
			MissionsControlPirates.Instance.CurrentMission.SaveProgress();
	}
}
