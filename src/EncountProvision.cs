/*
 * Collects, for one encounter id, the master encounter details paired with their enemy records.
 * Init must run first to fill m_sources, ordered by encount_detail_id. SetInstanceData_MaxNum or
 * SetInstanceData_UseRatio then rebuilds m_modelDatas, which the counting, lookup and delete
 * methods read. PlaceModels hands the whole object to the loaded pattern data. Entries are grouped
 * by a key built from the enemy's size and place names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/*
 * 出現位置関係のデータの管理。
 */
[Serializable]
public class EncountProvision
{
	//プロビジョン配置を取得するための奴。
	private CT_BattleEnemyPatterns m_patterns;

	//リソースから読み取ったデータ。
	public List<Data> m_sources;

	//配置されるインスタンスについて。
	public List<ModelData> m_modelDatas;


	/*
	 * 今は外部からencount_idを与えてもらうようにしています。
	 *　引数を使用しないバージョンを
	 *　使うときは、m_encount_detail_listを自分でみてどのidを使うか見極めて、それを取得するようにしてください。
	 */
	public EncountProvision(){}	
	public EncountProvision( string encount_id )
	{
		//マスターデータをいじくる助っ人
		Init( encount_id );
	}


	/// <summary>
	/// Replaces m_sources on each call; the parameterless constructor leaves it null until Init
	/// runs.
	/// </summary>
	public void Init( string encount_id )
	{
		m_sources = new List<Data>();

		List<NR_parts_mst_encount_detail> encount_detaiils = Get_encount_detail_list( encount_id );

		//敵IDに対応したmstをリストに
		foreach( var i in encount_detaiils ) 
		{
			Data dt = new Data();
			dt.encount_detail = i;
			dt.enemy = GetEnemy(i.enemy_id);
			m_sources.Add(dt);
		}
	}

	/// <summary>
	/// Scans every entry in the master encounter-detail dictionary, keeps those whose encount_id
	/// matches, and sorts them ascending by encount_detail_id. An id with no details gives an empty
	/// list.
	/// </summary>
	private List<NR_parts_mst_encount_detail> Get_encount_detail_list( string encount_id )
	{
		List<NR_parts_mst_encount_detail> results = new List<NR_parts_mst_encount_detail>();
		
		//一致したエンカウントIDの物をリストに。
		foreach( var i in m_encount_detail_list.Keys )
		{
			NR_parts_mst_encount_detail e_detail = m_encount_detail_list[i];
			if( e_detail.encount_id == encount_id ) 
			{
				results.Add(e_detail);
			}
		}
		//エンカウント詳細IDの昇順に並び替え
		results.Sort((a,b) => a.encount_detail_id.CompareTo(b.encount_detail_id) );

		return results;
	}

	//マスターデータ参照用便利関数
	private Dictionary<string, NR_parts_mst_encount_detail> m_encount_detail_list
	{
		get { return Global.param.master.mst_encount_detail_list; }
	}
	private Dictionary<string, NR_parts_mst_enemy> m_enemy_list
	{
		get{ return Global.param.master.mst_enemy_list; }
	}
	private NR_parts_mst_enemy GetEnemy( string id )
	{
		return Global.param.master.GetMstEnemyData(id, true);
	}
	
	/* =========================================
	 * Data関係
	 */

	public List<string> GetPositionPattern()
	{
		// Adds one key per enemy at its maximum count, so a detail with range "1-3" adds its key
		// three times.
		List<string> results = new List<string>();

		foreach( var src in m_sources )
		{
			int m = src.GetMax();
			for( int i=0; i<m; i++ ){
				results.Add( src.GetSizePosition() );
			}
		}

		return results;
	}

	public Dictionary<string,int> GetInstancedModelDataCount()
	{
		Dictionary<string,int> results = new Dictionary<string,int>();

		// Counts entries per size-and-place key; three entries sharing a key give that key the
		// value 3.
		foreach( ModelData d in m_modelDatas )
		{
			string p = d.GetSizePosition();
			if( results.ContainsKey( p ) ) 
			{
				results[p] ++ ;
			}else{
				results[p] = 1 ;
			}
		}
		return results;
	}


	/// <summary>
	/// index is zero-based among the entries with that key, in list order; returns null when there
	/// are fewer matches.
	/// </summary>
	public ModelData FindInModelDatas( string sizePos, int index )
	{
		int i = 0;
		foreach( ModelData d in m_modelDatas ) 
		{
			if( d.GetSizePosition() == sizePos )
			{
				if( i == index ) return d;
				i++;
			}
		}
		return null;
	}

	public void SetInstanceData_MaxNum()
	{
		m_modelDatas = new List<ModelData>();

		foreach( Data src in m_sources ) 
		{
			int num = src.GetMax( );
			if( num > 0 ) for( int i=0; i<num; i++ )
			{
				// index is the entry's list position at creation; DeleteModelData does not
				// renumber the remaining entries.
				ModelData md = new ModelData( m_modelDatas.Count , src );
				m_modelDatas.Add( md );
			}
		}
	}
	public void SetInstanceData_UseRatio()
	{
		m_modelDatas = new List<ModelData>();
		
		foreach( Data src in m_sources ) 
		{	
			// Rolls once per detail, so each detail yields either zero entries or a random count
			// within its range.
			int num = src.CalcInstanceNumber_useRatio();
			if( num > 0 ) for( int i=0; i<num; i++ )
			{
				ModelData md = new ModelData( m_modelDatas.Count , src );
				m_modelDatas.Add( md );
			}
		}
	}
	public void DeleteModelData( ModelData d )
	{
		if( m_modelDatas.Contains(d) )
		{
			m_modelDatas.Remove(d);
		}
	}

	public void PlaceModels()
	{
		if( m_patterns == null )
		{
			// Loads the pattern resource only once and keeps its data for later calls.
			GameObject patternObj = UnityEngine.Resources.Load( "CTD_ENEMYPOSITIONS" ) as GameObject;
			m_patterns = patternObj.GetComponent<CT_BattleEnemyPositions>().data;
		}
		
		//配置の実行。
		m_patterns.Place( this );
	}

	//ソースデータとマスターのエネミーのデータ
	[Serializable]
	public class Data
	{
		public NR_parts_mst_encount_detail encount_detail;
		public NR_parts_mst_enemy enemy;
		public void GetMinMax( out int min, out int max )
		{
			min = 0;
			max = 0;

			// Parses "min-max" or a single number: "2-4" gives 2 and 4, and "3" gives 3 and 3.
			string enemy_num = encount_detail.enemy_num_range;
			if( enemy_num.Contains("-") ) 
			{
				string[] sp = enemy_num.Split('-');
				min = int.Parse(sp[0]);
				max = int.Parse(sp[1]);
			}else{
				min = max = int.Parse( enemy_num );
			}
		}
		
		public int GetMax(){
			int min=0, max=0;
			GetMinMax( out min, out max );
			return max;
		}

		public int CalcInstanceNumber_useRatio()
		{
			int results =0;
			// Random.Range(0,100) returns 0 to 99, so with rate 30 the rolls 0 to 30 pass, 31 of
			// the 100 values.
			if( UnityEngine.Random.Range(0,100) <= encount_detail.rate )
			{
				int min=0, max=0;
				GetMinMax( out min, out max );

				// The integer upper bound is exclusive, hence max+1: "2-4" yields 2, 3 or 4.
				results = UnityEngine.Random.Range( min, max+1);
			}else{
				results = 0;
			}
			return results;
		}

		public string GetSizePosition()
		{
			// The key is the size enum name followed by the place enum name, both cast from the
			// enemy's numeric fields.
			return ((SysDef.MonsterSize)enemy.size ).ToString() + ((SysDef.MonsterPlace)enemy.place ).ToString();
		}
	}

	[Serializable]
	public class ModelData : Data
	{		
		public int index;		//inspector用
		public GameObject go;	//インスタンスして
		public bool selected;	//inspector用

		/// <summary>
		/// Copies the detail and enemy references from the source; go stays null until a model is
		/// instantiated for it.
		/// </summary>
		public ModelData(int i, Data d)
		{
			index = i;
			go = null;
			encount_detail = d.encount_detail;
			enemy = d.enemy;
		}
	}
}
