/*
 * Lazily created singleton whose properties read and write PlayerPrefs on every access, so it
 * holds no state itself; music and sound effects default to on and the control method to GYROSCOPE
 * when nothing is stored.
 */
using System;
using UnityEngine;

public class GameOptions {
	private static GameOptions instance = null;

	public bool MusicEnabled {
		get { return PlayerPrefs.GetInt ("enableMusic", 1) > 0; }
		set { PlayerPrefs.SetInt ("enableMusic", value ? 1 : 0); }
	}

	public bool SoundfxEnabled {
		get { return PlayerPrefs.GetInt ("enableSfx", 1) > 0; }
		set { PlayerPrefs.SetInt ("enableSfx", value ? 1 : 0); }
	}

	public ControlMethod ControlMethod {
		get { return (ControlMethod) Enum.Parse (typeof (ControlMethod), PlayerPrefs.GetString ("controlMethod", ControlMethod.GYROSCOPE.ToString ())); }
		set { PlayerPrefs.SetString ("controlMethod", value.ToString ()); }
	}

	public static GameOptions Get () {
		if (instance == null) {
			instance = new GameOptions ();
		}
		return instance;
	}
}
