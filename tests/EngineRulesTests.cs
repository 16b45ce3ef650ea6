using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in's player loop as the game's scripts rely on it, and Clk's pause-aware waits.
public class EngineRulesTests
{
	class Probe : MonoBehaviour
	{
		public List<string> log = new List<string>();
		public Probe other;
		void Awake() { log.Add("Awake"); }
		void OnEnable() { log.Add("OnEnable"); }
		void Start() { log.Add("Start"); }
		void Update() { if (!log.Contains("Update")) log.Add("Update"); }
		void OnDisable() { log.Add("OnDisable"); }
		public IEnumerator Waits(float seconds) { yield return new WaitForSeconds(seconds); log.Add("waited"); }
		public IEnumerator Outer() { yield return StartCoroutine(Waits(0.5f)); log.Add("outer"); }
		public IEnumerator PauseAware(float seconds) { yield return StartCoroutine(Clk.WaitSeconds(seconds)); log.Add("clk"); }
	}

	static void Run(float seconds) { for (int i = 0; i < Mathf.RoundToInt(seconds * 60); i++) Engine.Frame(); }

	[Fact]
	public void MessagesComeInUnitysOrderAndCoroutinesNest()
	{
		Probe p = null;
		Engine.Build(() => { p = new GameObject("probe").AddComponent<Probe>(); Assert.Empty(p.log); });
		Assert.Equal(new[] { "Awake", "OnEnable" }, p.log);
		Engine.Frame();
		Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Update" }, p.log);
		p.StartCoroutine(p.Outer());
		Run(0.4f);
		Assert.DoesNotContain("waited", p.log);
		Run(0.2f);
		Assert.Contains("outer", p.log);
		p.gameObject.SetActive(false);
		Assert.Equal("OnDisable", p.log[p.log.Count - 1]);
		Object.Destroy(p.gameObject);
		Engine.Frame();
		Assert.True(p == null);
	}

	[Fact]
	public void InstantiateClonesTheTreeAndRepointsInnerReferences()
	{
		GameObject prefab = null;
		Engine.Build(() =>
		{
			prefab = new GameObject("enemy");
			GameObject head = new GameObject("head");
			head.transform.parent = prefab.transform;
			head.transform.localPosition = new Vector3(0, 2, 0);
			Probe body = prefab.AddComponent<Probe>();
			body.other = head.AddComponent<Probe>();
			Engine.RegisterPrefab("enemy", prefab);
		});
		Assert.Empty(prefab.GetComponent<Probe>().log);
		GameObject copy = (GameObject)Object.Instantiate(Resources.Load("enemy"), new Vector3(5, 0, 0), Quaternion.identity);
		Probe copied = copy.GetComponent<Probe>();
		Assert.Same(copy.transform.FindChild("head").GetComponent<Probe>(), copied.other);
		Assert.Equal(new Vector3(5, 2, 0), copied.other.transform.position);
		Assert.Equal(new[] { "Awake", "OnEnable" }, copied.log);
		Assert.NotSame(prefab.GetComponent<Probe>().log, copied.log);
		Object.Destroy(copy);
		Engine.Frame();
	}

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
		Object.Destroy(pause.gameObject);
		Object.Destroy(p.gameObject);
		Engine.Frame();
	}
}
