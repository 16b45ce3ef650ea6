using UnityEngine;

/// <summary>
/// Puts Water back at a fixed local position about once per second.
/// </summary>
public class WaveEmitter : MonoBehaviour {
	public Transform Water;
	private float time = 0;
	
	void Update () {
			
		//Intervalo de tempo
		time += Time.deltaTime;
		if(time > 1)
		{
			Water.localPosition = new Vector3(0.063f, -0.76f, -1.48f);
			
			//muda valor do tempo
			time = 0;
		}
	}
}
