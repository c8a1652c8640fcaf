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
		int count = root.childCount;
		if (count == 0)
		{
			return;
		}
		int start = Nearest(root, startPosition);
		int end = Nearest(root, endPosition);
		float[] cost = new float[count];
		int[] from = new int[count];
		bool[] closed = new bool[count];
		for (int i = 0; i < count; i++)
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
				if (cost[n] + Vector3.Distance(root.GetChild(n).position, root.GetChild(end).position) < cost[current] + Vector3.Distance(root.GetChild(current).position, root.GetChild(end).position))
				{
					current = n;
				}
			}
			if (current == end)
			{
				for (int n = end; n != -1; n = from[n])
				{
					Path.Insert(0, root.GetChild(n).position);
				}
				Path.Add(endPosition);
				return;
			}
			open.Remove(current);
			closed[current] = true;
			for (int n = 0; n < count; n++)
			{
				if (closed[n] || Physics.Linecast(root.GetChild(current).position, root.GetChild(n).position))
				{
					continue;
				}
				float g = cost[current] + Vector3.Distance(root.GetChild(current).position, root.GetChild(n).position);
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

	private int Nearest(Transform root, Vector3 position)
	{
		int nearest = 0;
		for (int i = 1; i < root.childCount; i++)
		{
			if (Vector3.Distance(root.GetChild(i).position, position) < Vector3.Distance(root.GetChild(nearest).position, position))
			{
				nearest = i;
			}
		}
		return nearest;
	}
}
