using UnityEngine;

public class CrawGuyMovement : MonoBehaviour {
	
	private NavMeshAgent nav;
	
	public Transform[] destinations;
	private int nextPos = 1;
	
	// Use this for initialization
	void Start () {
		// Start already sends the agent to destination 0, so nextPos begins at 1 and wraps to 0
		// after the last entry (at once with a single destination).
		nav = GetComponent<NavMeshAgent>();
		nav.SetDestination(destinations[0].position);
	}	
	
	// Update is called once per frame
	void Update () {
		// Unlike the path movers, this one clears kinematic itself every frame.
		if (GetComponent<Rigidbody>().isKinematic) {
			GetComponent<Rigidbody>().isKinematic = false;
		}
		
		// While a path is pending its remaining distance is not yet known.
		if(!nav.pathPending && nav.remainingDistance < 1f){
			nav.SetDestination(destinations[nextPos % destinations.Length].position);
			nextPos++;
			
			if(nextPos > destinations.Length-1){
				nextPos = 0; 
			}
		}
	}
}
