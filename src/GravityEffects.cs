using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class GravityEffects : MonoBehaviour
{
	private readonly IList<GameObject> _gameObjects = new List<GameObject>();
	
	public GravityCenter[] gravityCenters;

	void Start()
	{
	}

	// could make this more performant by using a kdTree or something
	// for finding what is close
	void FixedUpdate()
	{
		// Iterates a copy because dead entries are removed from _gameObjects during the loop.
		var objs = new List<GameObject>(_gameObjects);
		foreach(var center in gravityCenters)
		{
			// Inactive centres (hidden via SetActive(false)) exert no force.
			if ( !center.gameObject.activeSelf)
			    continue;

			foreach(var o in objs)
			{
				// Null case: a gravity box had to be removed
				// inActiveiHierarchy : PIXIE!
				if (o == null || !o.activeInHierarchy)
				{
					// Destroyed or deactivated objects are dropped for good; reactivating one
					// needs another AddObject.
					_gameObjects.Remove(o);
					continue;
				}

				center.ActOnObject(o);
			}
		}
	}

	public void AddObject(GameObject o)
	{
		_gameObjects.Add(o);
	}
}
