/*
 * Finds a route between two map points. The valid map data is built once into a graph of
 * RouteFinder nodes, which is passed to RouteFinder.FindRoot, and the returned nodes are turned
 * back into map data.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapPathFinder : MonoBehaviour {
	MapDataManager m_dataman;

	List<RouteFinder.Node> m_nodes;

	// Use this for initialization
	void Start ()
	{
		m_dataman = GetComponent<MapDataManager>();
	}

	public List<MapDataManager.MapData> CreatePath(string start , string goal)
	{
		initPath();
		RouteFinder.Node startNode = FindNode(start);
		RouteFinder.Node goalNode = FindNode(goal);
		if(goalNode == null)
		{
			// A missing goal gives null, while a missing start is still passed to FindRoot as
			// null.
			return null;
		}
		List<RouteFinder.Node> list = RouteFinder.FindRoot(m_nodes,startNode,goalNode);

		if(list == null) return null;
		
		List<MapDataManager.MapData> retVal = new List<MapDataManager.MapData>();

		foreach(var iter in list)
		{
			retVal.Add((MapDataManager.MapData)iter.obj);
		}

		return retVal;
	}

	void initPath()
	{
		// The graph is built once and reused. It is rebuilt only while empty, so later changes to
		// the map data list are not seen.
		if(m_nodes != null && m_nodes.Count > 0 ) return;

		m_nodes = COLLECTNODES(m_dataman.GetValidMapDataList());
	}

    RouteFinder.Node FindNode(string guid)
	{
		MapDataManager.MapData data = m_dataman.Find(guid);
		if(data != null)
		{
			return m_nodes.Find((n)=>{
				return n.obj == data;
			});
		}

        return null;
    }

	public static List<RouteFinder.Node> COLLECTNODES(List<MapDataManager.MapData> list)
	{
		List<RouteFinder.Node> retVal = new List<RouteFinder.Node>();
		
		foreach(MapDataManager.MapData data in list)
		{
			if(!data.IsValidPathId())
			{
				continue;
			}
			
			RouteFinder.Node n = new RouteFinder.Node();
			n.name = data.guid;
			n.obj= data;
			retVal.Add(n);
		}

		foreach(var iter in retVal)
		{
			_setupBranchNodes(iter,retVal);
		}

		return retVal;
	}
	
	/// <summary>
	/// Links the target to every other node whose data reports IsNext toward the target's data.
	/// With n nodes this compares about n times n pairs.
	/// </summary>
	static void _setupBranchNodes(RouteFinder.Node target,List<RouteFinder.Node> list)
	{
		List<RouteFinder.Node> connect = new List<RouteFinder.Node>();

		foreach(var iter in list)
		{
			if(iter == target) continue;

			if( __isNext(iter , target))
			{
				connect.Add(iter);
			}
		}
		target.connect = connect;

	}

	static bool __isNext(RouteFinder.Node n1 , RouteFinder.Node n2)
	{
		MapDataManager.MapData d1 = (MapDataManager.MapData)n1.obj;
		MapDataManager.MapData d2 = (MapDataManager.MapData)n2.obj;

		return d1.IsNext(d2);
	}
}
