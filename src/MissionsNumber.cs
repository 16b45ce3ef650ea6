/*
 * MonoBehaviour whose Start and refreshValues methods both have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionsNumber : MonoBehaviour
{

	void Start ()
	{
	}
	
	public void refreshValues()
	{
		
	}
}
