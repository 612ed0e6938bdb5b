/*
 * Holds client state that is shared between screens: shortcut targets, tutorial and start-screen
 * flags, photo-save data, selected map and quest-mark parts, and the server config table.
 * Global.Initialize creates one instance as Global.commParam. The config table is read through two
 * lookups. Both return false when the table is null, when a given author differs from the author
 * in Global.dc, or when the key is absent.
 */
using System;
using System.Collections;

public class CommParam
{
    public ShotCutKind	m_ShotCutOrder;
    public string 		m_ShotCutGachaId = string.Empty;
	public bool 	m_TutorialSkipDisp = true;
	private bool 	m_bStartPush;

	public bool 		m_justAfterStartUp = true;
	public bool 		m_bForceChangeTitle;
	private bool m_bInfoPanelOpen;



	public ShotCutKind ShotCutOrder {
		get { return m_ShotCutOrder; }
		set { m_ShotCutOrder = value; }
	}
	public string ShotCutGachaId {
		get { return m_ShotCutGachaId; }
		set { m_ShotCutGachaId = value; }
	}
	public bool bStartPush {
		get { return m_bStartPush; }
		set { m_bStartPush = value; }
	}
	public bool TutorialSkipDisp {
		get { return m_TutorialSkipDisp; }
		set { m_TutorialSkipDisp = value; }
	}

	public bool bInfoPanelOpen {
		get { return m_bInfoPanelOpen; }
		set { m_bInfoPanelOpen = value; }
	}
	public string 				PhotoSaveId { get; set; }
	public UnityEngine.Texture2D	PhotoSaveTexture { get; set; }
	public object	activeBackBtnExData { get; set; }
	public int odaijin { get; set; }
	public bool is_agree_modal { get; set; }
	public bool bForceStartPush { get; set; }
	
	// 設備画面へ飛ぶか.
	public bool	bGoFacilities { get; set; }
	public bool	bGoMyPageUseComrade { get; set; }

	public NR_parts_user_map		m_SelectedUserMap { get; set; }

	// サーバコンフィグデータ
	public System.Collections.Hashtable		metal_config_data;
	public bool		bConfigUpdate;
	public bool IsExistConfig(string  i_key, string check_author=null){
		if(metal_config_data == null){
			return false;
		}
		if(check_author != null && Global.dc.GetValue_AUTHOR() != check_author){
			return false;
		}
		if(!metal_config_data.ContainsKey(i_key)){
			return false;
		}
		// Convert.ToString turns a null value into an empty string, so a null entry counts as
		// missing. A value of 0 becomes "0" and counts as present.
		if(string.IsNullOrEmpty(Convert.ToString(metal_config_data[i_key])))
		{
			return false;
		}
		return true;
	}
	public bool CheckConfigOn(string i_key, string check_author=null){
		if(metal_config_data == null){
			return false;
		}
		if(check_author != null && Global.dc.GetValue_AUTHOR() != check_author){
			return false;
		}
		if(!metal_config_data.ContainsKey(i_key)){
			return false;
		}

		// Only the string "1" turns a key on. A boxed integer 1 fails the string cast; the
		// InvalidCastException is caught and false is returned.
		try {
			if((string)metal_config_data[i_key] != "1"){
				return false;
			}

		} catch (Exception) {
			return false;
		}

		return true;
	}

	// モンスターモデル関連
	public Hashtable monster_model_data;
	public Hashtable monster_motion_data;

	// クエストメインのお知らせマーク.
	public	NR_parts_quest_mark		m_QuestMark { get; set; }

	//メンテナンス情報
	public NR_parts_sys_information[] systemInformations { get; set; }
}
