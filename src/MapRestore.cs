/*
 * Saves and restores the map position and encounter progress as one serialized FORMAT record named
 * MAPRESTORE, together with the local character data. Save copies fields from DungeonInfo into the
 * record and Load copies them back, so the two must stay in step. The delete and exists helpers
 * use the same name.
 */
using System;
using UnityEngine;

//--------------------------------------------
public class MapRestore : MonoBehaviour {

	[Serializable]
	public class FORMAT
	{
		//  ver2.2 追加
		public bool isTutorial;
		/// <summary>
		/// Local save time, packed with DateTime.ToBinary.
		/// </summary>
		public long date;
		//  ver2.1以下
		public bool encount_flag;//戦闘が起動したシーンがマップかダンジョンか覚えておく 戦闘に飛ぶときに旧戦闘かスタジアムかを判断するのに使用。
        public bool charaOrTank;//キャラ選択かタンク選択かでラグが異なる関係で強制戦闘につかう。
        public bool mapInside;

        public string map_id;           // 現在のエリアID
        public string saveMapPoint;     // 現在位置のマーキングID

		public float playerDirX;
		public float playerDirY;
		public float playerDirZ;
		public float mapDirX;
		public float mapDirY;
		public float mapDirZ;

		public int   m_duration_val;
		public float m_multi_encount_rate;
		public float encount_rate;
		public int   now_walk_num;     // 歩行歩数
		public int   encount_walk_num; // 遭遇歩数
		
		public FORMAT(){}

		public FORMAT(string _map_id,string _saveMapPoint)
		{
            map_id               = _map_id;
            saveMapPoint         = _saveMapPoint;
		}
	};

	//--------------------------------------------
	//
	static readonly string Name = "MAPRESTORE";

	public static bool Load()
	{
		// Character data is restored before the map record, even when the map record is missing.
		MLLocalCharaData.Restore();
		
		FORMAT f = LocalFileManager.LoadBF<FORMAT>(Name);
		if(f != null)
		{
			DungeonInfo.m_encount_flag  = f.encount_flag ;
            DungeonInfo.m_charaOrTank   = f.charaOrTank;
            DungeonInfo.m_bMapInside    = f.mapInside;
            DungeonInfo.m_mapId         = f.map_id ;    // エリアIDは変化していないんで、エンカウントがない時にリストア出来る。
            DungeonInfo.m_saveMapPoint  = f.saveMapPoint;
            DungeonInfo.m_mapDir        = new Vector3(f.mapDirX,f.mapDirY,f.mapDirZ);

			// Returns true only when a record was read, and the encounter counters then resume
			// where the last Save left them.
			DungeonInfo.SetDurationValue(f.m_duration_val);
			DungeonInfo.m_multi_encount_rate = f.m_multi_encount_rate;
			DungeonInfo.m_map_encount_rate   = f.encount_rate;
			DungeonInfo.m_now_walk_num       = f.now_walk_num;
			DungeonInfo.m_decide_encount_walk_num = f.encount_walk_num;

			return true;
		}
    	return false;
	}

	public static void Save()
	{
		MLLocalCharaData.Save();
		
		FORMAT f = new FORMAT();

		// This flag lets DeleteRestoreFile_ifTutorialOn remove a file saved during the tutorial.
		f.isTutorial    = MLTutorialManager.IsTutorial();
        f.date          = System.DateTime.Now.ToBinary();
		f.encount_flag  = DungeonInfo.m_encount_flag;
		f.charaOrTank   = DungeonInfo.m_charaOrTank;
		f.mapInside     = DungeonInfo.m_bMapInside;
		f.map_id        = DungeonInfo.m_mapId           ;
        f.saveMapPoint  = DungeonInfo.m_saveMapPoint    ;
		f.mapDirX       = DungeonInfo.m_mapDir.x;
		f.mapDirY       = DungeonInfo.m_mapDir.y;
		f.mapDirZ       = DungeonInfo.m_mapDir.z;

		f.m_duration_val=DungeonInfo.m_iDurationVal;
		f.m_multi_encount_rate = DungeonInfo.m_multi_encount_rate;
		f.encount_rate       = DungeonInfo.m_map_encount_rate  ;
		f.now_walk_num       = DungeonInfo.m_now_walk_num       ;
		f.encount_walk_num   = DungeonInfo.m_decide_encount_walk_num;

		if(!LocalFileManager.SaveBF(Name , f))
        {
            //失敗
        }
	}

    //--------------------------------------------
    // 消去
    public static void DeleteRestoreFile()
    {
        LocalFileManager.Delete( Name );
    }

    //チュートリアルが開始された時のマップリストアを消す
    public static void DeleteRestoreFile_ifTutorialOn()
    {
        // Deletes only when LoadBF returns a record with the tutorial flag set; when it returns
        // null nothing happens.
        FORMAT f = LocalFileManager.LoadBF<FORMAT>(Name);
        if ( f != null ){
            if ( f.isTutorial ){ // ver2.2 以下は isTutorial をもたない(エラー回避用でFlaseにする)
                LocalFileManager.Delete( Name );
            }
        }
    }

    public static bool ExistsFile()
    {
		// Reports true when LoadBF returns a record, so the whole file is read to answer.
		FORMAT f = LocalFileManager.LoadBF<FORMAT>(Name);
	    return f != null;
    }
}
