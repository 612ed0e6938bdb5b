/*
 * Opens the dungeon level-select modal. A coroutine fetches the player's dungeon details from the
 * server while input is blocked, stops on a response error, and alerts and calls back with null
 * when no detail comes back; otherwise it opens DungeonLevelList. If the master data has a detail
 * row for the dungeon, the list opens only after a symbol texture, chosen by IconName from the
 * dungeon type, has loaded through an AssetBundleUITexture on this object; if not, the list opens
 * with the texture hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class MapModalManager : CommonModalManager {
	public DungeonLevelList dungeonLevelList;

	private class IconParam
	{
		public string type;
		public string strTextureName;

		public IconParam(string _type,string _strTextureName)
		{
			type = _type;
			strTextureName = _strTextureName;
		}
	}

	private IconParam[] ICON_PARAM_TABLE = {
		new IconParam(	"RM_Gra", "dungeon03")			//2章 廃都　2番Set目
		, new IconParam("RM_Grd", "dungeon03")			//2章 廃都　2番Set目
		, new IconParam("RM_Dst", "dungeon02") 			//8章 荒野　8番Set目
		, new IconParam("RM_Jgl", "dungeon04") 			//9章 密林　9番Set目
		, new IconParam("RM_Wld", "dungeon01") 			//1章 平原　1番Set目
		, new IconParam("RM_Mtn", "dungeon01") 			//3章 山岳　3番Set目
		, new IconParam("RM_Jnk", "dungeon05")			//5章 水没都市　5番Set目
		, new IconParam("RM_Bld", "dungeon06")			//6章 城壁　6番Set目
		, new IconParam("RM_Ftr", "dungeon07")			//7章 居住区　7番Set目
		, new IconParam("RM_Cav", "dungeon08")			//10章 洞窟　10番Set目
		, new IconParam("RM_Fut", string.Empty)
		, new IconParam("RM_Wsf", string.Empty)
		, new IconParam("RM_Bgb", string.Empty)      	//裂け目　BG分
	};

	public AssetBundleUITexture m_abTexture { get; private set; }

    public void OpenLevelSelectModal(NR_parts_mst_dungeon dungeon, Action<NR_parts_user_dungeon_detail> callback) {
        StartCoroutine(OpenLevelSelectModalCoroutine(dungeon, callback));
    }

    private IEnumerator OpenLevelSelectModalCoroutine(NR_parts_mst_dungeon dungeon, Action<NR_parts_user_dungeon_detail> callback) {
        var req = new NReq_dungeon_get_dungeon();
		req.start(dungeon.map_id, dungeon.dungeon_id, null);
		InteractionBlocker.Start();
		MLLoading.Show(false);
		while (!req.isDone()) yield return null;
		InteractionBlocker.End();
		MLLoading.Hide(false);

		var res = req.getResponseData();
		// On an error response the coroutine ends without calling the callback.
		if(ErrorCheck.ResponceErrorCheck(res.header)) {
			yield break;
		}

		if(res.user_dungeon_detail == null || !res.user_dungeon_detail.Any()) {
			// The callback runs with null once the alert starts closing, so callers must accept
			// null.
			general.Alert("このダンジョンには現在侵入できません。").onCloseStarted.AddOnce(() => callback(null));
			yield break;
		}

		// The loader component is created once and reused on later opens; Clear runs on every
		// open.
		m_abTexture = GetComponent<AssetBundleUITexture>();
        if (m_abTexture == null)
        {
            m_abTexture = gameObject.AddComponent<AssetBundleUITexture>();
            m_abTexture.m_Path = "Data/NGUI/resouse/dungeonSymbol";
            m_abTexture.m_AutoSet = true;
        }
        m_abTexture.Clear();

        NR_parts_mst_dungeon_detail[] masterDungeons = Global.param.master.mst_dungeon_detail_list.Values.Where(e => e.dungeon_id == dungeon.dungeon_id).ToArray();
        if (masterDungeons.Length > 0) {
            // Only the first matching master row decides the dungeon type.
            NR_parts_mst_dungeon_detail mst_dungeon_detail = masterDungeons.FirstOrDefault();
			SysDef.DungeonType type = DungeonDB.Get_DungeonType(mst_dungeon_detail.dungeon_detail_id);
            StartCoroutine(SetTexure(type, res.user_dungeon_detail, dungeon, callback));
        } else {
            manager.Open<DungeonLevelList>(dungeonLevelList).Args(res.user_dungeon_detail, dungeon).Callback(callback);
            dungeonLevelList.texture.gameObject.SetActive(false);
        }
    }

    private IEnumerator SetTexure(SysDef.DungeonType type, IEnumerable<NR_parts_user_dungeon_detail> userDungeons, NR_parts_mst_dungeon mstDungeon, Action<NR_parts_user_dungeon_detail> callback) {
        if(m_abTexture == null) {
        	yield break;
        }

        m_abTexture.m_UITexture = dungeonLevelList.texture;
        m_abTexture.m_FileName = IconName(type);
        m_abTexture.m_SettingOnStart = true;
        m_abTexture.LoadAssetBundle(m_abTexture.m_Path, m_abTexture.m_FileName);
        // The list opens only after the loader reports m_IsSet, which is checked once per frame.
        while (!m_abTexture.m_IsSet) {
            yield return null;
        }
        dungeonLevelList.texture.gameObject.SetActive(true);
        manager.Open<DungeonLevelList>(dungeonLevelList).Args(userDungeons, mstDungeon).Callback(callback);
        yield break;
	}

	// ダンジョンのタイプよりアイコンファイル名を返す
	private string IconName(SysDef.DungeonType type) {
		string strIconName = string.Empty;	// アイコンファイル名
		string strTypeString = type.ToString();
		foreach(IconParam s_ip in ICON_PARAM_TABLE) {
			// Matches on a substring of the enum name in table order, so the first entry whose
			// code appears in the name wins; a type whose name contains RM_Cav gives dungeon08.
			if(strTypeString.Contains(s_ip.type)) {
				strIconName = s_ip.strTextureName;
				break;
			}
		}
		// Both a type with no match and a match on an entry with an empty texture name, such as
		// RM_Fut, fall back to dungeon01.
		if(strIconName == string.Empty) {
			// シェネンゴン等、特殊ダンジョン
			strIconName = "dungeon01";
		}
		return strIconName;
	}
}
