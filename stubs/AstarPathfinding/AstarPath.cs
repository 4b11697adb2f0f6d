// Stand-in for AstarPath of the A* Pathfinding Project 2.x (pre-3.0 API): the scene's path finder.
// Its graph is a flat grid of square nodes on the ground plane (x, z), every node walkable unless
// SetNodes has marked it otherwise. A path is the straight line when testStraightLine is set and the
// line crosses no blocked node, else the shortest way over the grid (A*, eight neighbours).
using System;
using System.Collections.Generic;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
	public class Path
	{
		public bool error;            // no way from the start to the end
		public Vector3[] vectorPath;  // the points to walk, from the start to the end
	}

	static AstarPath instance;

	// The scene's path finder; one is made on first use when the scene holds none.
	public static AstarPath active {
		get {
			if (instance == null) {
				instance = new GameObject("A*").AddComponent<AstarPath>();
			}
			return instance;
		}
	}

	public bool testStraightLine;
	public float nodeSize = 10f;
	public int searchMargin = 16;  // nodes searched beyond the box of start and end

	// How many SetNodes calls hold each blocked node unwalkable
	readonly Dictionary<long, int> blockers = new Dictionary<long, int>();

	void Awake()
	{
		instance = this;
	}

	// Marks the nodes the bounds cover (a zero size covers the node under its centre) walkable or not.
	// The stand-in has no colliders to test, so a physics check (the third argument) comes to the same.
	public void SetNodes(bool walkable, Bounds bounds, bool physicsCheck)
	{
		int x1 = Cell(bounds.max.x), z1 = Cell(bounds.max.z);
		for (int x = Cell(bounds.min.x); x <= x1; x++) {
			for (int z = Cell(bounds.min.z); z <= z1; z++) {
				long k = Key(x, z);
				int n;
				blockers.TryGetValue(k, out n);
				n += walkable ? -1 : 1;
				if (n > 0) blockers[k] = n;
				else blockers.Remove(k);
			}
		}
	}

	public Path FindPath(Vector3 start, Vector3 end)
	{
		Path p = new Path();
		if (testStraightLine && IsClear(start, end)) {
			p.vectorPath = new Vector3[] { start, end };
			return p;
		}
		int sx = Cell(start.x), sz = Cell(start.z), ex = Cell(end.x), ez = Cell(end.z);
		int minX = Math.Min(sx, ex) - searchMargin, maxX = Math.Max(sx, ex) + searchMargin;
		int minZ = Math.Min(sz, ez) - searchMargin, maxZ = Math.Max(sz, ez) + searchMargin;
		long s = Key(sx, sz), e = Key(ex, ez);
		Dictionary<long, float> cost = new Dictionary<long, float>();
		Dictionary<long, long> from = new Dictionary<long, long>();
		PriorityQueue<long, float> open = new PriorityQueue<long, float>();
		if (!Blocked(ex, ez)) {
			cost[s] = 0f;
			open.Enqueue(s, 0f);
		}
		long k;
		float ignored;
		while (open.TryDequeue(out k, out ignored) && k != e) {
			int x = (int)(k >> 32), z = (int)k;
			for (int dx = -1; dx <= 1; dx++) {
				for (int dz = -1; dz <= 1; dz++) {
					int nx = x + dx, nz = z + dz;
					bool diagonal = dx != 0 && dz != 0;
					if ((dx == 0 && dz == 0) || nx < minX || nx > maxX || nz < minZ || nz > maxZ || Blocked(nx, nz)
						|| (diagonal && (Blocked(nx, z) || Blocked(x, nz)))) {
						continue;
					}
					long n = Key(nx, nz);
					float c = cost[k] + (diagonal ? 1.41421f : 1f), old;
					if (cost.TryGetValue(n, out old) && old <= c) continue;
					cost[n] = c;
					from[n] = k;
					int hx = Math.Abs(nx - ex), hz = Math.Abs(nz - ez);
					open.Enqueue(n, c + Math.Max(hx, hz) + 0.41421f * Math.Min(hx, hz));
				}
			}
		}
		if (!cost.ContainsKey(e)) {
			p.error = true;
			return p;
		}
		List<Vector3> points = new List<Vector3>();
		points.Add(end);
		for (long n = e == s ? s : from[e]; n != s; n = from[n]) {
			points.Add(new Vector3(((int)(n >> 32) + 0.5f) * nodeSize, start.y, ((int)n + 0.5f) * nodeSize));
		}
		points.Add(start);
		points.Reverse();
		p.vectorPath = points.ToArray();
		return p;
	}

	// True when the line from a to b crosses no blocked node (the nodes are walked cell by cell).
	public bool IsClear(Vector3 a, Vector3 b)
	{
		float ax = a.x / nodeSize, az = a.z / nodeSize, dx = b.x / nodeSize - ax, dz = b.z / nodeSize - az;
		int x = Cell(a.x), z = Cell(a.z), stepX = Math.Sign(dx), stepZ = Math.Sign(dz);
		float nextX = stepX == 0 ? float.MaxValue : (stepX > 0 ? x + 1 - ax : ax - x) / Math.Abs(dx);
		float nextZ = stepZ == 0 ? float.MaxValue : (stepZ > 0 ? z + 1 - az : az - z) / Math.Abs(dz);
		for (int n = Math.Abs(Cell(b.x) - x) + Math.Abs(Cell(b.z) - z); ; n--) {
			if (Blocked(x, z)) return false;
			if (n <= 0) return true;
			if (nextX < nextZ) {
				x += stepX;
				nextX += 1f / Math.Abs(dx);
			} else {
				z += stepZ;
				nextZ += 1f / Math.Abs(dz);
			}
		}
	}

	int Cell(float v)
	{
		return (int)Math.Floor(v / nodeSize);
	}

	static long Key(int x, int z)
	{
		return ((long)x << 32) | (uint)z;
	}

	bool Blocked(int x, int z)
	{
		return blockers.ContainsKey(Key(x, z));
	}
}
