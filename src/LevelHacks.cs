/*
 * Exposes the most recently awakened instance and its anvil object reference statically.
 */
using UnityEngine;

public class LevelHacks : MonoBehaviour
{
	public static LevelHacks instance;

	public GameObject anvilObject;
	void Awake()
	{
		instance = this;
	}
}
