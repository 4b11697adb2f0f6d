// Stand-in for Seeker of the A* Pathfinding Project 2.x (pre-3.0 API): the component through which a
// walker asks the scene's AstarPath for a path. StartPath finds the path at once, smooths it as
// postProcessor says, hands it to the AIFollow on the same object and returns it.
using System.Collections.Generic;
using UnityEngine;

public class Seeker : MonoBehaviour
{
	public enum PostProcessor
	{
		None,    // the grid path as found
		Simple   // waypoints dropped wherever the walker can go straight past them
	}

	public PostProcessor postProcessor = PostProcessor.Simple;

	public AstarPath.Path StartPath(Vector3 start, Vector3 end)
	{
		AstarPath.Path p = AstarPath.active.FindPath(start, end);
		if (p.error) {
			return p;
		}
		if (postProcessor == PostProcessor.Simple) {
			p.vectorPath = Simplify(p.vectorPath);
		}
		AIFollow follow = GetComponent<AIFollow>();
		if (follow != null) {
			follow.PathComplete(p.vectorPath);
		}
		return p;
	}

	static Vector3[] Simplify(Vector3[] points)
	{
		List<Vector3> kept = new List<Vector3>();
		kept.Add(points[0]);
		for (int i = 0; i < points.Length - 1; ) {
			int j = points.Length - 1;
			while (j > i + 1 && !AstarPath.active.IsClear(points[i], points[j])) j--;
			kept.Add(points[j]);
			i = j;
		}
		return kept.ToArray();
	}
}
