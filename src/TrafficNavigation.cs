using System.Collections.Generic;
using UnityEngine;
using FluffyUnderware.Curvy;

public enum NavigationOption
{
	Map,
}

/// <summary>
/// Routes along the road splines (every CurvySpline in the scene). A route runs from the control
/// point nearest its start to the one nearest its end by the shortest way over the roads: along
/// each spline from control point to control point, and across to another spline where control
/// points of both lie within joinDistance (a junction). With NavigationOption.Map it is drawn on
/// mapNavigationPathConfigure.map as a straight piece per leg and a dot per corner.
/// </summary>
public class TrafficNavigation : wSingleton<TrafficNavigation>
{
	[System.Serializable]
	public class MapNavigation
	{
		public List<Transform> straightItems = new List<Transform>();
		public List<Transform> dotItems = new List<Transform>();
	}

	/// <summary>
	/// The map drawn on and the pieces' templates: a straight piece is one map unit long along x
	/// and is stretched to its leg.
	/// </summary>
	[System.Serializable]
	public class MapNavigationPathConfigure
	{
		public MiniMap map;
		public GameObject straightItem;
		public GameObject dotItem;
	}

	[System.Serializable]
	public class TargetNavigation
	{
		public Transform to;
		public List<Vector3> path = new List<Vector3>();
		public MapNavigation mapNavigation = new MapNavigation();
	}

	public List<TargetNavigation> targetNavigationList = new List<TargetNavigation>();
	public MapNavigationPathConfigure mapNavigationPathConfigure = new MapNavigationPathConfigure();
	public float joinDistance = 1f;

	/// <summary>
	/// The scene's navigation, configured beside the map it draws on.
	/// </summary>
	public static TrafficNavigation GetInstance() { return Instance; }

	public TargetNavigation AddNavigation(Transform from, Transform to, NavigationOption option)
	{
		TargetNavigation navigation = new TargetNavigation();
		navigation.to = to;
		navigation.path = FindPath(from.position, to.position);
		DrawOnMap(navigation, mapNavigationPathConfigure.map);
		targetNavigationList.Add(navigation);
		return navigation;
	}

	void DrawOnMap(TargetNavigation navigation, MiniMap map)
	{
		List<Vector3> path = navigation.path;
		for (int i = 0; i < path.Count; i++)
		{
			navigation.mapNavigation.dotItems.Add(map.AddMarker(mapNavigationPathConfigure.dotItem, path[i], "NavigationDot" + i).transform);
			if (i == 0)
			{
				continue;
			}
			Vector3 d = map.WorldToMap(path[i]) - map.WorldToMap(path[i - 1]);
			Transform straight = map.AddMarker(mapNavigationPathConfigure.straightItem, (path[i] + path[i - 1]) / 2, "NavigationStraight" + i).transform;
			straight.localRotation = map.flat ? Quaternion.Euler(0, -Mathf.Atan2(d.z, d.x) * Mathf.Rad2Deg, 0) : Quaternion.Euler(0, 0, Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg);
			straight.localScale = new Vector3(d.magnitude, 1, 1);
			navigation.mapNavigation.straightItems.Add(straight);
		}
	}

	/// <summary>
	/// from, the road's control points of the shortest way (Dijkstra over the road graph), then to.
	/// When no road joins the two nearest control points, the way goes straight to the last one.
	/// </summary>
	List<Vector3> FindPath(Vector3 from, Vector3 to)
	{
		List<Vector3> nodes = new List<Vector3>();
		List<CurvySpline> owners = new List<CurvySpline>();
		List<List<int>> links = new List<List<int>>();
		foreach (CurvySpline spline in FindObjectsOfType<CurvySpline>())
		{
			List<CurvySplineSegment> points = spline.ControlPoints;
			for (int i = 0; i < points.Count; i++)
			{
				nodes.Add(points[i].transform.position);
				owners.Add(spline);
				links.Add(new List<int>());
				if (i > 0)
				{
					Link(links, nodes.Count - 2, nodes.Count - 1);
				}
			}
			if (spline.Closed && points.Count > 2)
			{
				Link(links, nodes.Count - points.Count, nodes.Count - 1);
			}
		}
		for (int a = 0; a < nodes.Count; a++)
		{
			for (int b = a + 1; b < nodes.Count; b++)
			{
				if (owners[a] != owners[b] && Vector3.Distance(nodes[a], nodes[b]) <= joinDistance)
				{
					Link(links, a, b);
				}
			}
		}

		List<Vector3> path = new List<Vector3>();
		path.Add(from);
		if (nodes.Count > 0)
		{
			int start = Nearest(nodes, from);
			int end = Nearest(nodes, to);
			float[] dist = new float[nodes.Count];
			int[] prev = new int[nodes.Count];
			bool[] done = new bool[nodes.Count];
			for (int i = 0; i < nodes.Count; i++)
			{
				dist[i] = float.MaxValue;
				prev[i] = -1;
			}
			dist[start] = 0;
			while (true)
			{
				int u = -1;
				for (int i = 0; i < nodes.Count; i++)
				{
					if (!done[i] && dist[i] < float.MaxValue && (u < 0 || dist[i] < dist[u]))
					{
						u = i;
					}
				}
				if (u < 0 || u == end)
				{
					break;
				}
				done[u] = true;
				foreach (int v in links[u])
				{
					float d = dist[u] + Vector3.Distance(nodes[u], nodes[v]);
					if (d < dist[v])
					{
						dist[v] = d;
						prev[v] = u;
					}
				}
			}
			List<int> way = new List<int>();
			for (int i = end; i >= 0; i = prev[i])
			{
				way.Insert(0, i);
			}
			foreach (int i in way)
			{
				AddPoint(path, nodes[i]);
			}
		}
		AddPoint(path, to);
		return path;
	}

	/// <summary>
	/// A point within joinDistance of the last one (a junction's second control point, a start or
	/// end on the road) takes its place instead of making a leg of its own.
	/// </summary>
	void AddPoint(List<Vector3> path, Vector3 point)
	{
		if (Vector3.Distance(path[path.Count - 1], point) <= joinDistance)
		{
			path[path.Count - 1] = point;
		}
		else
		{
			path.Add(point);
		}
	}

	static void Link(List<List<int>> links, int a, int b)
	{
		links[a].Add(b);
		links[b].Add(a);
	}

	static int Nearest(List<Vector3> nodes, Vector3 position)
	{
		int best = 0;
		for (int i = 1; i < nodes.Count; i++)
		{
			if ((nodes[i] - position).sqrMagnitude < (nodes[best] - position).sqrMagnitude)
			{
				best = i;
			}
		}
		return best;
	}

	/// <summary>
	/// The road segment nearest the position, with the nearest point on it and that point's
	/// parameter t (TF) along its spline; null when the scene has no road.
	/// </summary>
	public static CurvySplineSegment GetNearstPoint(Vector3 position, out Vector3 point, out float t)
	{
		CurvySplineSegment result = null;
		point = position;
		t = 0;
		float best = float.MaxValue;
		foreach (CurvySpline spline in FindObjectsOfType<CurvySpline>())
		{
			foreach (CurvySplineSegment segment in spline.Segments)
			{
				float f = segment.GetNearestPointF(position);
				Vector3 p = segment.Interpolate(f);
				float d = (p - position).sqrMagnitude;
				if (d < best)
				{
					best = d;
					result = segment;
					point = p;
					t = segment.LocalFToTF(f);
				}
			}
		}
		return result;
	}
}
