using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A* search over the waypoints, the children of the object named "WaypointPathfinder"; two
/// waypoints are linked when nothing lies on the line between them.
/// </summary>
public class Pathfinding : MonoBehaviour
{
	public List<Vector3> Path = new List<Vector3>();

	/// <summary>
	/// Fills Path with the waypoints from the one nearest startPosition to the one nearest
	/// endPosition, then endPosition itself. With no route, Path stays empty.
	/// </summary>
	public void FindPath(Vector3 startPosition, Vector3 endPosition)
	{
		Path.Clear();
		Transform root = GameObject.Find("WaypointPathfinder").transform;
		List<Vector3> nodes = new List<Vector3>();
		for (int i = 0; i < root.childCount; i++)
		{
			nodes.Add(root.GetChild(i).position);
		}
		if (nodes.Count == 0)
		{
			return;
		}
		int start = Nearest(nodes, startPosition);
		int end = Nearest(nodes, endPosition);
		float[] cost = new float[nodes.Count];
		int[] from = new int[nodes.Count];
		bool[] closed = new bool[nodes.Count];
		for (int i = 0; i < nodes.Count; i++)
		{
			cost[i] = float.MaxValue;
			from[i] = -1;
		}
		cost[start] = 0f;
		List<int> open = new List<int> { start };
		while (open.Count > 0)
		{
			// Expands the open waypoint with the lowest cost so far plus straight distance to the end.
			int current = open[0];
			foreach (int n in open)
			{
				if (cost[n] + Vector3.Distance(nodes[n], nodes[end]) < cost[current] + Vector3.Distance(nodes[current], nodes[end]))
				{
					current = n;
				}
			}
			if (current == end)
			{
				for (int n = end; n != -1; n = from[n])
				{
					Path.Insert(0, nodes[n]);
				}
				Path.Add(endPosition);
				return;
			}
			open.Remove(current);
			closed[current] = true;
			for (int n = 0; n < nodes.Count; n++)
			{
				if (closed[n] || Physics.Linecast(nodes[current], nodes[n]))
				{
					continue;
				}
				float g = cost[current] + Vector3.Distance(nodes[current], nodes[n]);
				if (g < cost[n])
				{
					cost[n] = g;
					from[n] = current;
					if (!open.Contains(n))
					{
						open.Add(n);
					}
				}
			}
		}
	}

	private int Nearest(List<Vector3> nodes, Vector3 position)
	{
		int nearest = 0;
		for (int i = 1; i < nodes.Count; i++)
		{
			if (Vector3.Distance(nodes[i], position) < Vector3.Distance(nodes[nearest], position))
			{
				nearest = i;
			}
		}
		return nearest;
	}
}
