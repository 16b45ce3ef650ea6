// Stand-in for the NGUI UI plug-in: UIPlaySound, plays its clip on demand (Play).
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;

	public void Play()
	{
		if (audioClip != null) AudioSource.PlayClipAtPoint(audioClip, transform.position);
	}
}
