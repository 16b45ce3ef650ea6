using UnityEngine;

/// <summary>
/// Sums and weighted random index picks.
/// </summary>
public static class RandFuncs {

	public static float Sum(float[] values) {
		float sum = 0;
		foreach (float v in values) {
			sum += v;
		}
		return sum;
	}

	public static int Sum(int[] values) {
		int sum = 0;
		foreach (int v in values) {
			sum += v;
		}
		return sum;
	}

	public static int Sample(float[] weights) {
		return Sample(weights, Sum(weights));
	}

	/// <summary>
	/// Picks index i with probability weights[i] / total; total must be the sum of weights.
	/// </summary>
	public static int Sample(float[] weights, float total) {
		float r = Random.Range(0, total);
		// Zero weights are never picked; r == total (Range's max is inclusive) gives the last one
		// with a weight.
		int last = 0;
		for (int i = 0; i < weights.Length; i++) {
			if (weights[i] <= 0) {
				continue;
			}
			if (r < weights[i]) {
				return i;
			}
			r -= weights[i];
			last = i;
		}
		return last;
	}

	// Upper bound exclusive.
	public static int RndRange(int min, int max) {
		return Random.Range(min, max);
	}
}
