/*
 * Wanders a NavMeshAgent between randomly picked waypoints. Start picks the first target, and
 * Update picks another once within one unit of the destination. Update also stops or resumes the
 * agent and the isMoving animation when a target vanishes or appears.
 */
using UnityEngine;

public class SpiderAI : MonoBehaviour {
	[SerializeField] private GameObject[] waypoints;

	private NavMeshAgent navMeshAgent;
	private Animator animator;

	private bool noTarget;
	/// <summary>
	/// Starts true so the first Update with a target resumes the agent.
	/// </summary>
	private bool isStoped = true;

	// Use this for initialization
	void Start () {
		navMeshAgent = GetComponent<NavMeshAgent> ();
		animator = GetComponent<Animator> ();
		FindNextWaypoint ();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Skipped when there is no target, so an empty waypoint list never reaches the indexing
		// below.
		if (!noTarget && Vector3.Distance (transform.position, navMeshAgent.destination) < 1) {
			FindNextWaypoint();
		}
		
		if (noTarget && !isStoped) {
			navMeshAgent.Stop ();
			animator.SetBool("isMoving", false);
			isStoped = true;
		} else 
		if (!noTarget && isStoped) {
			navMeshAgent.Resume ();
			animator.SetBool("isMoving", true);
			isStoped = false;
		}
		// Rotation is forced back to 90° about X every frame.
		transform.rotation = Quaternion.Euler (90, 0, 0);
	}
	
	private void FindNextWaypoint() {
		if (waypoints.Length == 0) {
			noTarget = true;
			return;
		}
		
		noTarget = false;
		
		int nextWaypoint = Random.Range (0, waypoints.Length);
		navMeshAgent.destination = waypoints [nextWaypoint].transform.position;
	}
	public void stopAnimal(){
		navMeshAgent.Stop ();
		animator.SetBool("isMoving", false);
	}
}
