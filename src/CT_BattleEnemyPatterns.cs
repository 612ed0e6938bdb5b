/*
 * Stores named enemy placement patterns, each a list of named nodes with positions, and places
 * spawned enemy models on the nodes of a matching pattern. Place counts the provision's ids and
 * finds the pattern whose name encodes the same counts. It then moves each model to a randomly
 * chosen node named after its id. The copy constructors deep-copy patterns and nodes but keep
 * their guids.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CT_BattleEnemyPatterns
{
	[System.Serializable]
	public class Node
	{
		public string name;
		public string guid;

		public Vector3 pos;

		public Node()
		{
			guid = System.Guid.NewGuid().ToString();
		}

		public Node(Node n)
		{
			name = n.name;
			guid = n.guid;

			pos = n.pos;
		}
	}

	[System.Serializable]
	public class Pattern
	{
		public string name;
		public string guid;

		public List<Node> nodes;

		public Pattern()
		{
			guid = System.Guid.NewGuid ().ToString ();
			nodes = new List<Node>();
		}

		public Pattern(Pattern p)
		{
			name = p.name;
			guid = p.guid;
			nodes = new List<Node>();
			if (p.nodes != null)
			{
				foreach (Node n in p.nodes)
				{
					nodes.Add(new Node(n));
				}
			}
		}

		/// <summary>
		/// A pattern name encodes counts as underscore-separated parts, each one digit followed by
		/// an id, so "2A_1B" means two of A and one of B. It matches {A:2, B:1} only when both
		/// sides have the same keys with the same counts. A part whose first character isn't a
		/// digit fails the match.
		/// </summary>
		public bool IsEqual( Dictionary<string,int> ids )
		{
			Dictionary<string,int> p_dic = new Dictionary<string,int>();
			var sary = name.Split('_');
			foreach( var p_id in sary ){
				var id	= p_id.Substring(0,1);
				var guid= p_id.Substring(1);
				int num;
				if( int.TryParse( id, out num ) == false ) return false;
				p_dic.Add( guid, num );
			}
			if(ids.Keys.Count != p_dic.Keys.Count ) return false;
			
			foreach( var key in p_dic.Keys ){
				if( ids.ContainsKey(key) && ids[key] == p_dic[key] ) continue;
				return false;
			}

			return true;
		}

	}

	public List<Pattern> patterns;

	public CT_BattleEnemyPatterns()
	{
		patterns = new List<Pattern> ();
	}

	public CT_BattleEnemyPatterns( CT_BattleEnemyPatterns bp )
	{
		patterns = new List<Pattern> ();

		foreach( Pattern p in bp.patterns ){
			patterns.Add( new Pattern(p) );
		}
	}

	public Pattern FindPattern( List<string> sizeScaleIds, out Dictionary<string,int> dic )
	{
		// Counts repeated ids, so ["A","A","B"] gives {A:2, B:1}. dic is filled even when no
		// pattern matches, and the first matching pattern wins.
		dic = new Dictionary<string,int>();
		foreach (var id in sizeScaleIds) {
			if( dic.ContainsKey(id) ){
				var cnt = dic[id];
				dic[id] = cnt+1; 
			}
			else{
				dic.Add(id,1);
			}
		}

		foreach (Pattern pat in patterns) {
			if( pat.IsEqual( dic ) ){
				return pat;
			}
		}
		return null;
	}

	public void Place( EncountProvision prov )
	{
		var list = prov.GetPositionPattern ();
		Dictionary<string,int> dic;
		var pat = FindPattern (list, out dic);
		if (pat == null) {
			// Builds the name in the same count-then-id form IsEqual parses, such as "2A_1B", then
			// returns without placing anything.
			string s = null;
			foreach( var c in dic.Keys ){
				if(s != null ) s += "_";
				s += dic[c].ToString() + c;
			}
			return;
		}

		//モデル設置
		var model_dic = prov.GetInstancedModelDataCount ();
		foreach (var key in model_dic.Keys) {
			// Every model id must be among the counted ids, otherwise a plain Exception is thrown.
			if( !dic.ContainsKey(key) ) throw new System.Exception();
			var cnt = dic[key];
			var modelnum = model_dic[key];
			var names = new List<string>();
			// Candidate node names are the id plus a two-digit index, so a count of 3 for id "A"
			// gives "A_01", "A_02" and "A_03".
			for( int i=0;i<cnt;i++){
				names.Add( key.ToString() + "_" + (i+1).ToString("00") );
			}
			for (int i=0; i<modelnum; i++){
				// Each pick removes its name from the candidates, so no two models of one id get
				// the same node.
				int r = Random.Range(0, names.Count );
				var nodename = names[r];
				names.RemoveAt(r);

				// Node names are compared after trimming; a model whose node isn't found stays
				// where it is.
				var n = pat.nodes.Find( (x)=>{ return (x.name.Trim()==nodename); } );

				if (n == null)
				{
					continue;
				}

				var m = prov.FindInModelDatas(key,i);
				m.go.transform.position = n.pos;
			}
		}
	}

	public Pattern FindPatternByName(string i_name){
		// Only the pattern name is lower-cased here, so i_name must already be lower case to
		// match.
		return patterns.Find ((o) => {
			return (o.name.ToLower() == i_name);
		});
	}

}
