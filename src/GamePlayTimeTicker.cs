using UnityEngine;

/// <summary>
/// Saves play time every three seconds, stored total plus seconds since this ticker woke.
/// </summary>
public class GamePlayTimeTicker : MonoBehaviour {
	private float _initialTime = 0.0f;
	private float _lastCheckTime = 0.0f;
	public static int CachedTime {
		get {
			return PlayerPrefs.GetInt("GamePlayTime", 0);
		}
		private set {
			PlayerPrefs.SetInt("GamePlayTime", value);
		}
	}
	
	void Awake () {
		_lastCheckTime = Time.time;
		this._initialTime = PlayerPrefs.GetInt("GamePlayTime") - Time.realtimeSinceStartup;
	}
	void Update () {
		if (Time.time - _lastCheckTime > 3.0f) {
			// Example: 500 stored at Awake and 62.4 seconds since then gives 562.
			CachedTime = Mathf.RoundToInt(_initialTime + Time.realtimeSinceStartup);	
			_lastCheckTime = Time.time;
		}
	}
}
