/*
 * Moves a model along a route of map points through a small state machine that Update ticks.
 * StartMove turns the route into segments with running distances. S_MOVE then advances a distance
 * each frame, places the model on a Catmull-Rom spline and checks for an encounter each time a new
 * segment is entered. At the end of the route the position is saved, and the code either opens the
 * land ship modal, fades into the shop scene, requests dungeon selection, or runs a final
 * encounter check. Area, facing and walk counts are shared through static DungeonInfo fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapModelMove : MonoBehaviour
{
	private SimpleStateMachineWaitCnt m_sm;
	private MapDataManager m_dataman;
	private GameObject m_obj;
	private string m_curPathId;
	/// <summary>
	/// There is one entry for each consecutive pair of points in the path. Each entry's distance
	/// and nextDistance are running totals, so the entries cover adjacent ranges along the whole
	/// route.
	/// </summary>
	[SerializeField] private List<PointInfo> m_piList;
	private float m_curDist;
	private bool m_bRun;
	private int m_save_area_id;
	private int m_iRandMax = 5;
	private int m_saveIndex = -1;

	[System.Serializable]
	public class PointInfo
	{
		public Vector3 pos;
		public Vector3 nextPos;
		public Vector3 rotate;
		public float len;
		public float distance; //pos からの距離
		public float nextDistance;
		public MapDataManager.MapData data;
		public MapDataManager.MapData nextData;
    };

	//--------------------------------------------
	// 遭遇率
	public static TEncountRateParam[] ENCOUNT_RATE_TABLE = new TEncountRateParam[]
	{
		new TEncountRateParam(E_ENCOUNT_RATE.NONE , 0, 0, 0),
		new TEncountRateParam(E_ENCOUNT_RATE.LOW , 15, 0, 25),//25
		new TEncountRateParam(E_ENCOUNT_RATE.LITTLE_LOW, 10, 26, 50),  //50
		new TEncountRateParam(E_ENCOUNT_RATE.LITTLE_HIGH, 8, 51, 75),  //75
		new TEncountRateParam(E_ENCOUNT_RATE.HIGH	, 4, 76, 100),
	}; 

	private float m_encount_rate{get{return DungeonInfo.m_cur_map_encout_rate;}}
	public Vector3 m_savePos { get; private set; }

	/// <summary>
	/// StartMove sets m_bRun when the whole route is at least m_runThresholdDistance long.
	/// </summary>
	float m_speed {get { return m_bRun ? m_speedRun : m_speedWalk;}}
	public float m_speedWalk{get;private set;}
	public float m_speedRun{get;private set;}
	public float m_runThresholdDistance = 100.0f;
	
	// Use this for initialization
	void Start ()
	{
		m_sm = new SimpleStateMachineWaitCnt();
		m_dataman = GetComponent<MapDataManager>();
		m_speedWalk = 100.0f;
		m_speedRun = 200.0f;

		m_sm.Goto(S_NONE);
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_sm.Update();
	}

	void ShowInfo(MapDataManager.MapData d)
	{
		MapDebugGUI.V.m_info = d.ToString();
	}

	public void SetPosition(GameObject obj ,string guid)
	{
		var data = m_dataman.Find(guid);
		if(data == null)	data = m_dataman.FindFirstValid();

		if(data != null)
		{
			obj.transform.position =  data.GetPosition();
			obj.transform.localEulerAngles = DungeonInfo.m_mapDir;

			GetComponent<MapModelAnime>().PlayWait();
		}
		m_curPathId = data.guid;

		if(m_sm != null)
		{
			if(m_sm.CheckState(S_NONE))
			{
				m_sm.Goto(S_IDLE);
			}
		}
	}
	
	public void StartMove(GameObject obj,List<MapDataManager.MapData> pathOrder)
	{
		Map2D.instance.mainUIMovieClip.SetDogSystemEnable(false);

		if(m_sm.CheckState(S_MOVE)) return;

		// A one-point path means the model is already at its goal, and it is placed there. For a
		// unique point the code opens the land ship modal, starts the shop fade-out, or stores the
		// dungeon selection and requests the dungeon select UI. No encounter check is made.
		if(pathOrder.Count == 1)
		{
			obj.transform.position = pathOrder[0].GetPosition();
			MapDataManager.MapData mddataa=null;
			mddataa = pathOrder[0];
			if(mddataa != null)
			{
				if(mddataa.type == MapMarkerType.UNIQUEPOINT)
				{
					if(mddataa.ContainsInProperty("LANDSHIP"))
					{
						//犬の反応速度を止める
						Main2DBase.baseInstance.baseModalManager.OpenDogSystemModal(false);
					}
					else
					{
						if(isShopPoint(mddataa.append_id))
						{
							ShopScene.Setting(mddataa.append_id);
							m_sm.Goto(S_FADEOUT);
							return;
						}
						DungeonInfo.m_saveMapPoint   = mddataa.guid;
						DungeonInfo.m_map_db_id      = mddataa.map_id;
						DungeonInfo.m_dungeon_id     = DungeonDB.Get_dungeon_id_by_position_id( mddataa.guid );
						DungeonInfo.m_areaId         = mddataa.area_id;
						SendMessage("SHOWREALSELECTDUNGEON");
					}
				}
			}
			m_sm.Goto(S_IDLE);
			return;
		}


		m_obj = obj;

		// Example: points A, B and C with AB = 60 and BC = 80 give two entries covering 0 to 60
		// and 60 to 140. The total of 140 reaches the default threshold of 100, so the model runs
		// at 200 instead of walking at 100.
		m_piList = new List<PointInfo>();

		float dist = 0;
		for(int i=0;i<pathOrder.Count-1;i++)
		{
			MapDataManager.MapData data1 = pathOrder[i];
			MapDataManager.MapData data2 = pathOrder[i+1];

			PointInfo info = new PointInfo();
			info.pos = data1.GetPosition();
			info.nextPos = data2.GetPosition();
			info.len = (info.pos - info.nextPos).magnitude;
			info.distance = dist;
			info.nextDistance = dist + info.len;

			info.data = data1;
			info.nextData = data2;

			dist = info.nextDistance;

			m_piList.Add(info);
		}

		m_bRun = dist >= m_runThresholdDistance;
		m_sm.Goto(S_MOVE);
	}

	public void StopMove(GameObject obj)
	{
		Map2D.instance.mainUIMovieClip.SetDogSystemEnable(true);

		GetComponent<MapModelAnime>().PlayWait();
		GetComponent<MapCameraFocus>().StopFollow();
		m_sm.Goto(S_IDLE);
	}

	public string GetCurPathId()
	{
		return m_curPathId;
	}

	public void LookAt(Vector3 pos)
	{
		if(!m_sm.CheckState(S_IDLE)) return;

		if(m_obj != null)
		{
			m_obj.transform.LookAt(pos);
		}
	}

	//--------------------------------------------
	// エンカウント率計算
	public void CalcEncountRate()
	{
		DungeonInfo.m_now_walk_num = 0;
		DungeonInfo.m_decide_encount_walk_num = 0;

		foreach( var iter in ENCOUNT_RATE_TABLE)
		{
			// A row matches when the rate lies within its inclusive bounds, and a later matching
			// row overwrites an earlier one. Random.Range(int,int) excludes its upper bound, so a
			// row walk count of 10 gives a target of 10 to 14.
			if(iter.iMin <= m_encount_rate && m_encount_rate <= iter.iMax)
			{
				DungeonInfo.m_decide_encount_walk_num = iter.iWalkNum + Random.Range(0,m_iRandMax);//（５）のランダム幅
			}
		}
	}

	//--------------------------------------------
	// ステートマシン
	void S_NONE(bool bFirst)
	{
		if(bFirst)
		{
		}
	}

	void S_IDLE(bool bFirst)
	{
		if(bFirst)
		{
			Map2D.instance.mainUIMovieClip.SetDogSystemEnable(true);
		}
	}

	void S_MOVE(bool bFirst)
	{
		if(bFirst)
		{
			// Entering a move clears the saved area and the last encounter index. Because of this,
			// the first CheckEncount call of the move only records its index.
			m_save_area_id = -1;
			m_saveIndex = -1;
			m_curDist = 0;
			GetComponent<MapModelAnime>().PlayMove(m_bRun);
			m_savePos = m_obj.transform.position;
			DungeonInfo.m_mapDir = m_obj.transform.localEulerAngles;

			GetComponent<MapCameraFocus>().StartFollow();
		}
		else
		{
			if(Map2D.instance.m_bStop) return;

			m_curDist += m_speed * Time.deltaTime;

			PointInfo pi = null;	// 現在進行中の線分
			int index = -1;
			// Picks the first segment whose end lies beyond the distance travelled; if none does,
			// the route is finished. Example: with ranges 0 to 60 and 60 to 140, a distance of 90
			// selects index 1.
			for(int i=0;i<m_piList.Count ;i++)
			{
				PointInfo p = m_piList[i];
				if(m_curDist < p.nextDistance)
				{
					pi  = p;
					index = i;
					break;
				}
			}

			// At the end the model snaps to the final point and saves its position through
			// _saveMapRestore. It then either handles a unique point or runs one last encounter
			// check with m_piList.Count as the index, which CheckEncount maps to the final point.
			if(pi == null)
			{
				// 行き止まりに着いた
				int n = m_piList.Count-1;
				if(n < 0) n = 0;
				m_obj.transform.position = m_piList[n].nextPos;
				DungeonInfo.m_mapDir = m_obj.transform.localEulerAngles;
				PointInfo end = m_piList[n];
				ShowInfo(end.nextData);
				m_curPathId = end.nextData.guid;
				GetComponent<MapModelAnime>().PlayWait();

				MapDataManager.MapData mddataa=null;
				mddataa = end.nextData;
				DungeonInfo.m_areaId = mddataa.area_id;
				_saveMapRestore(mddataa);

				if(end.nextData.type == MapMarkerType.UNIQUEPOINT)
				{
					if(end.nextData.ContainsInProperty("LANDSHIP"))
					{
						Main2DBase.baseInstance.baseModalManager.OpenDogSystemModal(false);
					}
					else
					{
						if(isShopPoint(end.nextData.append_id))
						{
							ShopScene.Setting(end.nextData.append_id);
							m_sm.Goto(S_FADEOUT);
							return;
						}
						DungeonInfo.m_saveMapPoint   = mddataa.guid;
						DungeonInfo.m_map_db_id      = mddataa.map_id;
						DungeonInfo.m_dungeon_id     = DungeonDB.Get_dungeon_id_by_position_id( mddataa.guid );
						DungeonInfo.m_areaId         = mddataa.area_id;
						SendMessage("SHOWREALSELECTDUNGEON");
					}
				}
				else if(end.nextData.type != MapMarkerType.UNIQUEPOINT)
				{
					if(CheckEncount(m_piList.Count))
					{
						_workForEncount(index);
						return;
					}
				}

				GetComponent<MapCameraFocus>().StopFollow();
				m_sm.Goto(S_IDLE);
			}
			else
			{
				// Control points are clamped at both ends. For inner indices getPos(i) equals the
				// previous segment's nextPos, so the four points are consecutive path points.
				System.Func<int, Vector3> getPos =(i)=>{
					if(i < 0) return m_piList[0].pos;
					if(i >= m_piList.Count) return m_piList[m_piList.Count-1].nextPos;
					return m_piList[i].pos;
				};
				Vector3 p1 = getPos(index-1);
				Vector3 p2 = getPos(index);
				Vector3 p3 = getPos(index+1);
				Vector3 p4 = getPos(index+2);

				// The spline parameter is the fraction of the current segment covered. For index 1
				// spanning 60 to 140, a distance of 90 gives (90 - 60) / 80 = 0.375.
				m_obj.transform.position = VectorUtil.CutmullRomSpline(p1,p2,p3,p4,(m_curDist-pi.distance)/pi.len);
				// Aiming at position*2 minus the previous position points the model one frame-step
				// further along its direction of travel.
				m_obj.transform.LookAt(m_obj.transform.position*2-m_savePos);

				m_curPathId = pi.data.guid;
				ShowInfo(pi.data);
				m_savePos = m_obj.transform.position;
				DungeonInfo.m_mapDir = m_obj.transform.localEulerAngles;

				DungeonInfo.m_areaId = pi.data.area_id;

				//エンカウント処理
				if(CheckEncount(index))
				{
					_workForEncount(index);
					return;

				}
			}
		}
	}

	/// <summary>
	/// Stores the facing, the point's guid and its map id in DungeonInfo and writes the restore
	/// file, so a reload resumes at this point.
	/// </summary>
	private void _saveMapRestore(MapDataManager.MapData md)
	{
		if(m_obj != null) DungeonInfo.m_mapDir = m_obj.transform.localEulerAngles;

		DungeonInfo.m_saveMapPoint       = md.guid;
        DungeonInfo.m_mapId              = md.map_id;
		MapRestore.Save();

		if(m_save_area_id != md.area_id)
		{
			//2Dマップのワープポイントはここを通らない
			m_save_area_id = md.area_id;
			DungeonInfo.m_areaId = m_save_area_id;
		}
	}

	private void _workForEncount(int index)
	{
		// An index of -1, or one equal to the list length, stands for the end of the route, so the
		// final point's data is used. Otherwise the model moves back to the start of the current
		// segment.
		MapDataManager.MapData md = (index != m_piList.Count && index != -1) ? m_piList[index].data : m_piList[m_piList.Count-1].nextData;
		m_curPathId = md.guid;
		m_obj.transform.position = md.GetPosition();
		GetComponent<MapCameraFocus>().StopFollow();
		_saveMapRestore(md);
		m_sm.Goto(S_IDLE);
	}

    /// <summary>
    /// A null or empty id is not a shop. An id containing dg_ is never a shop even when it also
    /// contains TC_, so TC_dg_1 is rejected.
    /// </summary>
    private bool isShopPoint( string _strAppendId )
    {
        if ( string.IsNullOrEmpty( _strAppendId ) ){
            return false;
        }

        if ( _strAppendId.Contains( "dg_" ) ){
            return false;
        }

        if ( _strAppendId.Contains( "TC_" ) ){
            return true;
        }

        return false;
    }

    //--------------------------------------------
    // エンカウント
    float m_cur_encount_rate{get{return DungeonInfo.m_cur_map_encout_rate;}}
	bool CheckEncount(int curIndex)
	{
		if (!MLDebugDungeon.Encount.m_use) return false;

        if ( TQ_MainControl.Map_DisableEncount ) {return false;}

		// Repeated calls for the same segment return at once. The first call after entering S_MOVE
		// only records the index and area, then returns false.
		if(m_saveIndex == curIndex) return false;

		bool bReStart = m_saveIndex == -1;
		m_saveIndex = curIndex;
		
		if(m_saveIndex < 0 || m_saveIndex > m_piList.Count)
		{
			return false;
		}

		MapDataManager.MapData mdmd = null;
		PointInfo pi = null;
		int area_id = -1;
		if(m_saveIndex == m_piList.Count)
		{
			pi = m_piList[m_saveIndex-1];
			mdmd = pi.nextData;
		}
		else
		{
			pi = m_piList[m_saveIndex];
			mdmd = pi.data;
		}
		area_id = mdmd.area_id;
		if(m_save_area_id != area_id)
		{
			//2Dマップのワープポイントはここを通らない
			m_save_area_id = area_id;
			DungeonInfo.m_areaId = m_save_area_id;
		}

		if(bReStart) return false;

		// With a zero rate the duration still counts down but walked steps do not, so no encounter
		// can build up.
		if ( m_encount_rate <= 0.0f ){
			DungeonInfo.AddDurationValue(-1);//２回移動で一歩
			return false ;
		}

		Debug.Log(DungeonInfo.m_multi_decide_encount_walk_num+"歩以上で敵と遭遇 現在のエンカウント率 : " +DungeonInfo.m_now_walk_num+"/"+DungeonInfo.m_multi_decide_encount_walk_num);
		if(Battle2PreLoad.IsValidEncount)
		{
			// An encounter fires once walked steps reach the multi target or the rate is 100 or
			// more. This holds only while Battle2PreLoad reports a valid encounter and the area
			// has an encounter list. Area 1 resets the preload but still returns false.
			if(DungeonInfo.m_now_walk_num >= DungeonInfo.m_multi_decide_encount_walk_num || m_encount_rate >= 100 )
			{
				//次回戦闘開始をリセットする
				Battle2PreLoad.Reset();
				string[] encount_id = DungeonDB.Get_map_encount_id_list(area_id);
				if(encount_id != null)
				{
					DungeonInfo.m_encount_id = null;
					DungeonInfo.m_areaId = area_id;
					if(DungeonInfo.m_areaId == 1) return false;
					DungeonInfo.AddDurationValue(-1);//２回移動で一歩
					SendMessage("SHOWREALENCOUNT");
					return true;
				}
			}
		}
		// Every check past the first one that does not end in an encounter counts one walk and one
		// duration decrement.
		DungeonInfo.AddDurationValue(-1);//２回移動で一歩
		DungeonInfo.m_now_walk_num ++;
		return false;
	}

	/// <summary>
	/// Stops the music, starts the fade and moves on at once. S_LEAVESCENE then waits each frame
	/// for the fade to end before it resets encounter counters, saves, returns models and switches
	/// to the shop scene.
	/// </summary>
	void S_FADEOUT(bool bFirst)
	{
		if(bFirst)
		{
			AudioManager.StopMusic(string.Empty);
			FadeObject.FadeOutStart();
			m_sm.Goto(S_LEAVESCENE);
		}
	}
	void S_LEAVESCENE(bool bFirst)
	{
		if(bFirst)
		{

		}
		else
		{
			if(FadeObject.IsFading()) return;
			DungeonInfo.m_decide_encount_walk_num = 0;
			DungeonInfo.m_now_walk_num = 0;
			CalcEncountRate();
			MapRestore.Save();
			if(MapModelManager.V != null)
				MapModelManager.V.ReturnModel();
            MLSceneManager.ChangeScene("ShopScene", "MapScene");
			m_sm.Goto(S_IDLE);
		}
	}


};
