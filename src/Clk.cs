using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Coroutine waits on game time that stops while the game is paused; pausing does not touch
/// timeScale, so these count PauseControl's UnpausedTime instead of Time.time.
/// </summary>
public static class Clk {

	public static IEnumerator WaitSeconds(float seconds) {
		float end = PauseControl.instance.UnpausedTime + seconds;
		while (PauseControl.instance.UnpausedTime < end) {
			yield return null;
		}
	}

	public static IEnumerator WaitFrame() {
		yield return null;
	}

	public static IEnumerator WaitFixedFrame() {
		yield return new WaitForFixedUpdate();
	}

	// Calls action on behaviour after delay seconds of unpaused time.
	public static void Invoke(MonoBehaviour behaviour, Action action, float delay) {
		behaviour.StartCoroutine(invokeAfter(behaviour, action, delay));
	}

	static IEnumerator invokeAfter(MonoBehaviour behaviour, Action action, float delay) {
		yield return behaviour.StartCoroutine(WaitSeconds(delay));
		action();
	}
}
