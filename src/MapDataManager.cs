/*
 * Loads map markers from comma-separated text into MapData records and works out which ones can be
 * reached. Setup parses every non-empty line, then floods outward through the marker graph built
 * by MapPathFinder. The flood starts from the record whose property holds LANDSHIP, or from the
 * first record. Records reached form the valid list; the rest are marked bBlocked and listed as
 * blocked. Query methods search the full parsed list by guid, property or distance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// マップ上に配置されたオブジェクトの
// 情報をcsvで管理するクラス
public class MapDataManager : MonoBehaviour
{

	// クラス内ローカル用のクラスです
	[System.Serializable]
	public class MapData
	{
		public int index;
		public MapMarkerType type;
		public string guid;
		
		public float posX;
		public float posY;
		public float posZ;

		public string name;
		public string nextIds;
		public string property;
		public string comment;
		public string append_id;
		public int area_id;
		public string dungeon_detail_id;		// 紐付け先となるダンジョンのID
		
		public GameObject go;

		public bool bBlocked;	// 通行できないパス
		public bool hasBlockSign;	// 通行止めの看板を持っているか
		
		public

		string map_id
		{
			get {
				return "MP_0000";
			}
		}
		
		// 自分の次の地点か否かを返す
		public bool IsNext(MapData d)
		{
			// The split of nextIds is cached on first use and is not refreshed if nextIds changes
			// later.
			if(string.IsNullOrEmpty(nextIds)) return false;

			if(nextIdsList == null) {
				nextIdsList = nextIds.Split(';');
			}
				
			if(System.Array.Find(nextIdsList, i=>i==d.guid) == null) return false ;
			
			return true ;
		}
		public string[] nextIdsList ;
		
		
		// pathとして意味のあるdataであるか
		public bool IsValidPathId()
		{
			if(type == MapMarkerType.DRAFTPOINT) return false ;
			// Type 0 also covers records where parsing stopped before the type column was read.
			if(type == 0) return false ;
			
			if(string.IsNullOrEmpty(nextIds)) return false ;
			
			return true ;
		}
		
		public Vector3 GetPosition()
		{
			return new Vector3(posX, posY, posZ);
		}
		
		public bool ContainsInProperty(string p)
		{
			if(string.IsNullOrEmpty(property)) return false ;
			
			// A property matches either as a bare ';'-separated token equal to p, or as a token
			// that StringUtil.CheckPrefix matches against p followed by '='.
			string[] splits = property.Split(';');
			if(System.Array.Find(splits, i=>i==p) != null) return true ;
			if(null != System.Array.Find(splits, i=>StringUtil.CheckPrefix(i, p+"="))) return true ;
			
			return false ;
		}
		
		public string GetPropertyValue(string p)
		{	// 検索ずみならこんなことは起きない
			// property must not be null here, so callers check ContainsInProperty first.
			string[] splits = property.Split(';');
			string find = string.Empty;
			string value = null;
			find = System.Array.Find(splits, i=>StringUtil.CheckPrefix(i, p+"=")) ;
			if(string.IsNullOrEmpty(find)) return null ;
			
			// The value is everything after the first '=', so a token A=1=2 yields 1=2.
			int pos = find.IndexOf('=') ;
			value = find.Substring(pos + 1) ;
			
			return value ;
		}
		
		public SysDef.DungeonType GetDungeonType() {
			SysDef.DungeonType eRet = SysDef.DungeonType.NONE ;
			
			// append_idがあるなら取りに行く。
			if(!string.IsNullOrEmpty(append_id)) {
				if(StringUtil.CheckPrefix(append_id, "dg_")) {
					eRet = DungeonDB.Get_DungeonType(this.dungeon_detail_id);
					if(eRet != SysDef.DungeonType.NONE) return eRet ;
				}
			}
			
			string[] type_names = System.Enum.GetNames(typeof(SysDef.DungeonType));
			string[] splits = property.Split(';');
			
			foreach(string s in splits) {
				string str = s ;
				bool pred(string i) { return (i == str) ; }
				
				// A property token counts only if it equals a DungeonType name exactly and also
				// passes the RM_ prefix check; the first such token wins.
				if(System.Array.FindIndex(type_names, pred) >= 0) {
					if(StringUtil.CheckPrefix(s, "RM_")) return (SysDef.DungeonType)System.Enum.Parse(typeof(SysDef.DungeonType), s);
				}
			}
			return SysDef.DungeonType.NONE ;
		}
		
		public override string ToString()
		{
			return string.Format("guid<{0}> Name=\"{1}\" \nPROP={2}\nCMT={3}", guid, name, property, comment);
		}
	}

	// マップ情報のリスト。マップ外のコメントなどもある
	List<MapData> m_orgList;
	List<MapData> m_validList;
	List<MapData> m_blockedList;
	MapData m_landShipMapData;
	
	public void Setup(string csv)
	{
		m_rawCsv = csv;
		m_orgList = new List<MapData>();
		
		string[] splits = csv.Split('\n');
		foreach(string line in splits) {
			if(! string.IsNullOrEmpty(line)) ParseLine(line);
		}

		m_landShipMapData = m_orgList.Find(i=>i.ContainsInProperty("LANDSHIP"));

		// 侵入可能パスの算出は、飛空挺が設置されているところを起点に実行する
		string startPoint = m_landShipMapData != null ? m_landShipMapData.guid : m_orgList[0].guid ;
		CheckTraficAllowedPaths(startPoint, out m_validList, out m_blockedList);
	}
	
	public List<MapData> GetOrgMapDataList()
	{
		return m_orgList;  // 参照をそのまま返す
	}

	public List<MapData> GetValidMapDataList()
	{
		return m_validList;
	}

	public List<MapData> GetBlockedMapDataList()
	{
		return m_blockedList;
	}

	string m_rawCsv ;


	void ParseLine(string line)
	{
		string[] splits = line.Split(',');
		// Empty or unparsable int cells become int.MaxValue. Float cells become int.MaxValue when
		// empty and float.MaxValue when unparsable.
		System.Func<string,int> tryint = (s)=> {
			int i;
			return (!string.IsNullOrEmpty(s)) ? 
				(int.TryParse(s, out i)) ? i : int.MaxValue
					: int.MaxValue ;
		};
		System.Func<string,float> tryfloat = (s)=>{
			float d;
			return (!string.IsNullOrEmpty(s)) ?
				(float.TryParse(s, out d)) ? d : float.MaxValue
					: int.MaxValue ;
		};
		System.Func<string,string> trystring = (s)=>{
			return (!string.IsNullOrEmpty(s)) ? s : string.Empty ;
		};
		System.Func<string, MapMarkerType> trymarker = (s)=>{
			// Enum.Parse here ignores case and throws on an unknown marker name.
			return (MapMarkerType)System.Enum.Parse(typeof(MapMarkerType), s, true);
		};
		
		MapData data = new MapData();
		// A short line or a bad marker name throws a SystemException part-way through. The record
		// is still added, with the fields read so far and defaults for the rest, such as type 0
		// and null strings.
		try {
			data.index		= tryint(splits[0]);
			data.guid		= trystring(splits[1]);
			data.posX		= tryfloat(splits[2]);
			data.posY		= tryfloat(splits[3]);
			data.posZ		= tryfloat(splits[4]);
			data.type		= trymarker(splits[5]);
			data.name		= trystring(splits[6]);
			data.nextIds	= trystring(splits[7]); // ';'区切り
			data.property	= trystring(splits[8]); // ';'区切り
			data.comment	= trystring(splits[9]);
			data.append_id  = trystring(splits[10]);
			data.area_id    = tryint(splits[11]);

			// In TGS mode, two fixed markers are linked to each other in both directions by
			// appending to nextIds.
			if(TGSManager.IsTGS()) {
				if(data.guid == "f16804")
				{
					data.nextIds += ";e1ecd3";
				}
				
				if(data.guid == "e1ecd3"
				   )
				{
					data.nextIds += ";f16804";
				}
			}
			
			data.nextIdsList = null;  // 初回にキャッシュする
		}
		catch(System.SystemException)
		{
		}
		
		m_orgList.Add(data);
	}

	#region クエリ関数郡
	public Vector3 GetPos(string guid)
	{	// 最初のパスポインタを指定する
		// The guid must exist: otherwise Find returns null and the next line throws.
		MapData d = m_orgList.Find(i=>i.guid==guid);
		return new Vector3(d.posX, d.posY, d.posZ);
	}
	
	public MapData Find(string guid)
	{
		if(guid == null) return null ;
		
		return m_orgList.Find(i=>i.guid==guid);
	}
	
	public MapData FindFirstValid()
	{
		return m_orgList.Find(i=>i.IsValidPathId()) ;
	}
	
	public MapData FindLandship()
	{
		return m_orgList.Find(i=>i.ContainsInProperty("LANDSHIP")) ;
	}
	
	public MapData FindNearest(Vector3 pos, out float distance)
	{
		MapData ret = null;
		distance = float.MaxValue ;
		
		// This is a linear scan over every record, and ties keep the earlier record. On an empty
		// list it returns null and distance stays float.MaxValue.
		foreach(MapData d in m_orgList) {
			float dist = (d.GetPosition() - pos).magnitude ;
			
			if(dist < distance) {
				distance = dist ;
				ret = d ;
			}
		}
		
		return ret ;
	}
	#endregion クエリ関数郡




	
	public void CheckTraficAllowedPaths(string guid, out List<MapData> allowedList, out List<MapData> blockedList)
	{
		// 基本通行可として考えるが、通行不可マーカーが点灯してしまっていたら、そこまでは止まる。
		// なお、通行不可マーカーを点灯させるには、ステージクリアしか方法がないようにしておく。
		// ただし、条件付きでクリア可能なものは、通行可となっている箇所を考える。
		
		// 除去しておく。
		foreach(MapData d in m_orgList) { 
			// Flags from an earlier run are cleared first, so a repeat call with another start
			// guid starts clean.
			d.bBlocked = false ;
			d.hasBlockSign = false ;
		}
		
		List<RouteFinder.Node> lis = MapPathFinder.COLLECTNODES(m_orgList);
		
		Hashtable nodes = new Hashtable();
		
		foreach(RouteFinder.Node node in lis) {
			nodes[node.name] = node ;
		}
		
		
		// inner func
		System.Func<RouteFinder.Node,bool> isblocked = (i)=>{
			MapData dat = (MapData)i.obj ;
			if(TQ_MainControl.Map_DisableEncount && (!TQ_MainControl.tutorial_quest_guid_list.Contains(dat.guid))) {
				return true ;
			}
			if(!TQ_MainControl.Map_DisableEncount && TGSManager.IsTGS() && (!MapLocateMarker.TGS_guid_list.Contains(dat.guid))) {
				return true ;
			}
			return DungeonDB.Is_Blocked(dat);
		};


		// check holds guids still to visit, and nodes holds those not yet passed; each pass takes
		// one arbitrary key from check. A passable node leaves nodes and adds its neighbours to
		// check. A locked node stays in nodes and the flood does not continue through it, though
		// it may be re-tested later. The loop ends when check is empty or after 3001 passes.
		Hashtable check = new Hashtable();
		check[guid] = true;
		for(int i = 0 ; i <= 3000; i ++) {
			if(check.Keys.Count == 0) break ;
			
			string key = null;
			foreach(object o in check.Keys) {
				key = (string)o ;
				check.Remove(o);
				break;
			}
			if(nodes.ContainsKey(key)) {
				int ss = 0;
				
				RouteFinder.Node node = (RouteFinder.Node)nodes[key];
				MapData data = (MapData)node.obj ;
				
				if(isblocked(node)) {
					data.hasBlockSign = true ;
					
					// A 0 here means the block can be passed anyway, so the flood continues
					// through a node that still shows its block sign.
					ss = GetLockFlag(data.guid);
				}
				
				if(ss == 0)
				{
					foreach(RouteFinder.Node n in node.connect) {
						check[n.name] = true;
					}
					nodes.Remove(node.name);
				}
			}
		}
		
		blockedList = new List<MapData>();
		// Whatever remains in nodes, whether locked or never reached, is marked bBlocked; the rest
		// of the collected nodes form the allowed list.
		foreach(object o in nodes.Keys) {
			RouteFinder.Node n = (RouteFinder.Node)nodes[o];
			MapData d = (MapData)n.obj ;
			
			d.bBlocked = true ;
			
			blockedList.Add(d);
			lis.Remove(n);
		}
		
		allowedList = new List<MapData>();
		foreach(RouteFinder.Node n in lis) {
			allowedList.Add((MapData)n.obj);
		}
	}


	int GetLockFlag(string _position_id)
	{
		// Returns 0 when the current map has no flag entry for this position, or when the user's
		// flags hold an entry with the same map_id and map_flag_id. Otherwise it returns 1, and
		// the node counts as locked.
		int iRetFlag = 1;
		
		NR_parts_mst_map_flag _mst_map_flag = DungeonDB.Get_map_flag_data(DungeonDB.Get_map_id(), _position_id);
		
		if(_mst_map_flag == null)
			iRetFlag = 0;
		else
		{
		
			Dictionary<long, NR_parts_user_map_flag>.ValueCollection list = Global.param.user.user_map_flag_list.Values;
			
			if (list != null)
			{
				foreach (NR_parts_user_map_flag n in list)
				{
					if(n.map_id == _mst_map_flag.map_id && n.map_flag_id == _mst_map_flag.map_flag_id)
					{
						iRetFlag = 0;
						break;
					}
				}
			}
		}
		return iRetFlag ;
	}
}
