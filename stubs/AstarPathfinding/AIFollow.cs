// Stand-in for AIFollow, the sample walker script of the A* Pathfinding Project 2.x, as this game
// changed it: it walks its transform over the ground along the path its Seeker found, or straight at
// a point the game steers it to each frame (MoveTowards), turning to face where it goes; at a path's end
// it calls the game's own step (reachedEndOfPath).
using UnityEngine;

// the walker asks for its paths through a Seeker on the same object
[RequireComponent(typeof(Seeker))]
public class AIFollow : MonoBehaviour
{
	public float speed = 100f;                   // units a second
	public float rotationSpeed = 8f;             // share of the turn done a second
	public float pickNextWaypointDistance = 5f;  // how near a waypoint counts as passed

	// The game's own step at the end of a path its Seeker found (its copy of the sample called into the dog there):
	// handed in by the program that runs the game
	public static System.Action<Transform> reachedEndOfPath;

	Vector3[] points;
	int next;
	bool stopped;

	// A path from the Seeker: walk it on from its start (the point the walker was asked from), as the sample goes on from the segment it stands on.
	public void PathComplete(Vector3[] path)
	{
		points = path;
		next = 1;
		stopped = false;
	}

	// Drops the path being walked.
	public void ClearPoints()
	{
		points = null;
	}

	// Holds the walker where it is (true) or lets it go on (false).
	public void MoveStop(bool stop)
	{
		stopped = stop;
	}

	// One frame's step straight at target, in place of any path.
	public void MoveTowards(Vector3 target)
	{
		points = null;
		stopped = false;
		Step(target);
	}

	void Update()
	{
		if (stopped || points == null) {
			return;
		}
		while (next < points.Length && Flat(points[next] - transform.position).magnitude
			<= (next == points.Length - 1 ? 0.01f : pickNextWaypointDistance)) {
			next++;
		}
		if (next >= points.Length) {
			points = null;
			if (reachedEndOfPath != null) {
				reachedEndOfPath(transform);
			}
			return;
		}
		Step(points[next]);
	}

	void Step(Vector3 target)
	{
		Vector3 dir = Flat(target - transform.position);
		float dist = dir.magnitude;
		if (dist < 0.001f) {
			return;
		}
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), rotationSpeed * Time.deltaTime);
		transform.position += dir * Mathf.Min(1f, speed * Time.deltaTime / dist);
	}

	static Vector3 Flat(Vector3 v)
	{
		v.y = 0f;
		return v;
	}
}
