/*
 * Places markers on a dungeon map. LoadDungeon creates a land-ship or dungeon effect object for
 * each map entry and has CreateMarker configure its CtrlDungeonIcon. It then parents, positions
 * and names the object and stores it back on the entry. Point entries are handled by
 * CreateMarkerPoint, which picks a white or black icon from the user's map flags. Unique points
 * get an icon type chosen from the dungeon's room id or camp id. A static guid list filled in
 * Start, together with TQ_MainControl's tutorial state, limits which dungeons appear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// クエスト、目玉、TBNの座標マーカー
public class MapLocateMarker : MonoBehaviour {
	public Texture2D m_pointBmp;
	public Texture2D m_uniqueBmp;
	public Texture2D m_unknownBmp;
	
	public Color m_blockedPointColor;

	public Shader m_shader;
	public Shader m_pointShader;
	
	Material m_pointWhite;
	Material m_pointBlack;
	
	/// <summary>
	/// Static, so every instance shares it. Start clears and refills it only in TGS mode, and
	/// LoadDungeon filters against it.
	/// </summary>
	static List<string> m_TGS_guid_list = new List<string>();
	public static List<string> TGS_guid_list { get { return m_TGS_guid_list; } }
	
	// Use this for initialization
	void Start()
	{
		m_pointWhite = new Material(m_pointShader);
		m_pointWhite.color = Color.white;
		m_pointWhite.mainTexture = m_pointBmp;
		
		m_pointBlack = new Material(m_pointShader);
		m_pointBlack.color = Color.white;
		m_pointBlack.mainTexture = m_pointBmp;
		// Uses the same texture as the white material, drawn at half alpha through the shader's
		// _Alpha property.
		m_pointBlack.SetFloat("_Alpha", 0.5f);
		
		if (TGSManager.IsTGS()) {
			m_TGS_guid_list.Clear();
			
			m_TGS_guid_list.Add("109c54");
			m_TGS_guid_list.Add("b77301");
			
			m_TGS_guid_list.Add("f70a7b");
			m_TGS_guid_list.Add("ddeae6");
			
			m_TGS_guid_list.Add("6a1131");
			m_TGS_guid_list.Add("bcd177");
			
			m_TGS_guid_list.Add("f16804");
			m_TGS_guid_list.Add("e1ecd3");
		}
		
		
	}
	
	/// ダンジョン読み込み
	public void LoadDungeon(List<MapDataManager.MapData> list, GameObject maproot, Vector3 offset, Camera cam)
	{
        foreach (MapDataManager.MapData d in list) {
            GameObject go = null;

            // Land-ship entries bypass the tutorial and TGS filters below and also record their
            // map id in DungeonInfo.
            if (d.ContainsInProperty("LANDSHIP")) {    // 登録地
                var eff = Map2.EffectMapLandShip.Create();
                go = eff.m_gobj;
                DungeonInfo.m_map_db_id = d.map_id;
            }
            else {
                // With encounters disabled, only tutorial-quest guids are shown. Otherwise, in TGS
                // mode, only guids in the static list are shown.
                if (TQ_MainControl.Map_DisableEncount && !TQ_MainControl.tutorial_quest_guid_list.Contains(d.guid))
                    continue;       // 非表示用ダンジョン
				if (!TQ_MainControl.Map_DisableEncount && TGSManager.IsTGS() && !TGS_guid_list.Contains(d.guid))
					continue;
				
	            var eff = Map2.EffectMapDungeon.Create();
	            go = eff.m_gobj;
	        }

            if (go == null)
                continue;

            CtrlDungeonIcon p = go.GetComponent<CtrlDungeonIcon>();
	
            CreateMarker(
				ref go,
                ref p,
                d,
                cam);
            go.transform.parent = maproot.transform;
            // Entry coordinates are offset by the caller's vector; the object is named by its guid
            // and stored on the entry.
            go.transform.position = new Vector3(d.posX, d.posY, d.posZ) + offset;
            go.name = d.guid.ToString();
            d.go = go;
        }
    }
	
	/// マーカー生成
	void CreateMarker(
		ref GameObject go,
		ref CtrlDungeonIcon p,
		MapDataManager.MapData d,
        Camera cam)
	{
		// CreatePointMarker
		// 何もクリアしていないポイントマーカー
		if (d.type == MapMarkerType.POINT ||
			d.type == MapMarkerType.POINT_ALT) {
			// The lock value on the icon sets the tap area. Unlocked markers get a 32x32 collider;
			// locked ones get a 100x100 collider centred one unit lower. With encounters disabled,
			// only the one guid tested here gets a collider.
			CreateMarkerPoint(ref go, ref p, d);

			if (TQ_MainControl.Map_DisableEncount && d.guid!="afe584"){
			}
			else if (p.is_lock == 0) {
				BoxCollider bc = go.AddComponent<BoxCollider>();
				bc.size = new Vector3(32.0f, 0.0f, 32.0f);
			}
			else if (p.is_lock == 1) {
				BoxCollider bc = go.AddComponent<BoxCollider>();
				bc.center = new Vector3(0, -1, 0);
				bc.size = new Vector3(100.0f, 0.0f, 100.0f);
			}
			// Point markers keep their collider but have their renderer turned off.
			if (go.renderer != null) {
				go.renderer.enabled = false;
			}
			
		} // CreateUniqueMarker
		// 何かクリアしているポイントマーカー
		else if (d.type == MapMarkerType.UNIQUEPOINT) {
			// ダンジョン用フラグデータがない場合は何も表示しない
			if (String.IsNullOrEmpty(d.nextIds)) {
				// Entries without nextIds are left as they are: no Init call and no collider.
				return;
			}

			string name = DungeonDB.Get_uniquePointName(d.guid);
			if (d.ContainsInProperty("LANDSHIP")) {
				p.Init(true,
	                d.guid, d.hasBlockSign, name,
						E_ICON_TYPE.LANDSHIP,
	                0, 0, null, null, null, null);
				p.AnimationStart();
			}
			else {
				string room_id = string.Empty;
				string camp_id = string.Empty;
				E_ICON_TYPE iconType = E_ICON_TYPE.ROOM_BLD;

				// インターバル対策として存在チェックしておく
				var din = DungeonDB.Get_dungeon_data(d.guid);
				if (din != null) {
					string dungeon_id = din.dungeon_id;
					room_id = DungeonDB.Get_room_id(dungeon_id);
				} else {
					camp_id = DungeonDB.Get_camp_id(DungeonDB.Get_map_id(), d.guid);
					if (!String.IsNullOrEmpty(camp_id)) {
						iconType = E_ICON_TYPE.CAMP;
					} else {
						return;
					}
				}
				
				// Only the first matching room tag counts, and RM_Jgl shares the forest icon. A
				// camp entry has an empty room id, so it fails every test and keeps CAMP because
				// its camp id is set. A room id with no known tag returns with nothing
				// initialised.
				if (room_id.Contains("RM_Gra")) {
					iconType = E_ICON_TYPE.ROOM_GRA;
				}
				else if (room_id.Contains("RM_Grd")) {
					iconType = E_ICON_TYPE.ROOM_GRD;
				}
				else if (room_id.Contains("RM_Dst")) {
					iconType = E_ICON_TYPE.ROOM_DST;
				}
				else if (room_id.Contains("RM_Frs")) {
					iconType = E_ICON_TYPE.ROOM_FRS;
				}
				else if (room_id.Contains("RM_Jgl")) {
					iconType = E_ICON_TYPE.ROOM_FRS;
				}
				else if (room_id.Contains("RM_Wld")) {
					iconType = E_ICON_TYPE.ROOM_WLD;
				}
				else if (room_id.Contains("RM_Mtn")) {
					iconType = E_ICON_TYPE.ROOM_MTN;
				}
				else if (room_id.Contains("RM_Jnk")) {
					iconType = E_ICON_TYPE.ROOM_JNK;
				}
				else if (room_id.Contains("RM_Bld")) {
					iconType = E_ICON_TYPE.ROOM_BLD;
				}
				else if (room_id.Contains("RM_Ftr")) {
					iconType = E_ICON_TYPE.ROOM_FTR;
				}
				else if (room_id.Contains("RM_Cav")) {
					iconType = E_ICON_TYPE.ROOM_CAV;
				}
				else if (String.IsNullOrEmpty(camp_id)) {
					return;	// インターバルごとrooidでここに入る
				}
				
				p.Init(
					true,
	                d.guid, d.hasBlockSign, name,
					iconType,
	                0, 0, null, null, null, null);
			}

			// ロック中ならタップできない
			if (TQ_MainControl.Map_DisableEncount && d.guid!="afe584"){
			}else{
				// The collider is added when encounters are enabled, or for the single exempt
				// guid.
				p.SetBoxCollider();
			}

			// With encounters disabled the quest mark is always shown; otherwise only when
			// isExistsOrderQuest finds a match.
			if (!TQ_MainControl.Map_DisableEncount) {
				bool isQuest = isExistsOrderQuest(d);
				if (isQuest) {
					p.DispQuestMark(true);
				}
			} else {
				p.DispQuestMark(true);
			}
		}
		else {
			return;
		}
	}

	/// <summary>
	/// Returns true when append_id equals the dungeon_id of any entry in the user's
	/// dungeon_quest_mark. An empty append_id or a null collection gives false.
	/// </summary>
	private bool isExistsOrderQuest(MapDataManager.MapData _md) {
		if (string.IsNullOrEmpty(_md.append_id))
			return false;
			
		if (Global.param.user.dungeon_quest_mark == null)
			return false;
		
		var col = Global.param.user.dungeon_quest_mark.Values;
		foreach(var tmpData in col) {
			if(_md.append_id == tmpData.dungeon_id)
				return true;
		}
		return false;
	}
	void CreateMarkerPoint(
		ref GameObject go,
		ref CtrlDungeonIcon p,
		MapDataManager.MapData d)
	{
		NR_parts_mst_map_flag data = DungeonDB.Get_map_flag_data(DungeonDB.Get_map_id(), d.guid);
        
		// マップフラグの情報がない場合は何も表示しない
		if (data == null) {
			// Without flag data the icon is still initialised, white and with zero lock values,
			// but it gets no flag id.
			p.Init(false,
				d.guid, d.hasBlockSign,
				null,
				E_ICON_TYPE.POINT_WHITE,
				0, 0, null, null, null,
				null);
		}
		else {
			// ポイントマーカーのクリア状態チェック
			int is_lock = 1;

            // A user flag matching both map id and flag id means the point is cleared. It becomes
            // a white icon with lock 0 and the method returns early.
            var cols = Global.param.user.user_map_flag_list.Values;
            if (cols != null) {
                foreach (var d2 in cols) {
                    if (d2.map_id == data.map_id && d2.map_flag_id == data.map_flag_id) {
                        is_lock = 0;
	                
	                    p.Init(
							false,
	                        d.guid, d.hasBlockSign,
							null,
	                        E_ICON_TYPE.POINT_WHITE,
	                        0, 0, null, null, null,
	                        null);
	                    
						p.SetMapFlagId(data.map_flag_id);
	
						return;
                    }
                }
            }
	
			// ポイントマーカー生成
			p.Init(false,
				d.guid, d.hasBlockSign,
				null,
				E_ICON_TYPE.POINT_BLACK,
				is_lock, data.unlock_hr,
				data.unlock_quest_id,
				data.unlock_wanted_id,
				data.unlock_talk_id,
				null);

			p.SetMapFlagId(data.map_flag_id);
		}
	}
}
