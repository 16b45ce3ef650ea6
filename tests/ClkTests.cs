/*
 * Builds a scene with a PauseControl and a probe, starts a one-second Clk wait inside a coroutine,
 * and expects it to stay pending through two paused seconds and to end within 1.1 unpaused ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Clk's waits, which the game's timers rest on, count only the time the game is not paused.
public class ClkTests
{
	class Probe : MonoBehaviour
	{
		public List<string> log = new List<string>();
		public IEnumerator PauseAware(float seconds) { yield return StartCoroutine(Clk.WaitSeconds(seconds)); log.Add("clk"); }
	}

	/// <summary>
	/// Counts 60 frames a second: 2 s is 120 frames, and 1.1 s rounds to 66.
	/// </summary>
	static void Run(float seconds) { for (int i = 0; i < Mathf.RoundToInt(seconds * 60); i++) Engine.Frame(); }

	[Fact]
	public void ClkWaitsCountOnlyUnpausedTime()
	{
		Probe p = null;
		PauseControl pause = null;
		Engine.Build(() =>
		{
			pause = new GameObject("pause").AddComponent<PauseControl>();
			p = new GameObject("probe").AddComponent<Probe>();
		});
		Engine.Frame();
		p.StartCoroutine(p.PauseAware(1f));
		pause.gamePaused = true;
		Run(2f);
		Assert.DoesNotContain("clk", p.log);
		pause.gamePaused = false;
		Run(1.1f);
		Assert.Contains("clk", p.log);
	}
}
