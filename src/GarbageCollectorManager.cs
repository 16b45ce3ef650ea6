/*
 * Forces a full garbage collection once every frameUpdate frames, e.g. on frames 30, 60 and 90 at
 * the default.
 */
using UnityEngine;

public class GarbageCollectorManager : MonoBehaviour {

	public int frameUpdate = 30;
	void Update () {

		if(Time.frameCount%frameUpdate == 0) System.GC.Collect();

	}
}
