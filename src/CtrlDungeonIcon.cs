/*
 * Holds the data of one map point icon and drives its visuals. Init stores ids, name, block sign,
 * lock state and unlock conditions; for dungeon points it also picks a texture from
 * ICON_PARAM_TABLE by icon type, builds a fresh material and sizes the name plate. The Disp
 * methods then show or hide the quest mark, the not-enter mark and the name plate, and the
 * name-plate toggle also starts or stops the animation on the icon object that Init stored.
 * ShowModal reports the lock reason through the modal manager of Map2D.instance.
 */
using UnityEngine;
using System;


// ダンジョンアイコン構造体
public class TIconParam
{
	// ダンジョンアイコンタイプ
	public E_ICON_TYPE eType = new E_ICON_TYPE();
	// 画像名
	public string strTextureName;

	public TIconParam() { }

	public TIconParam(E_ICON_TYPE _eType, string _strTextureName)
	{
		eType = _eType;
		strTextureName = _strTextureName;
	}
}

/// <summary>
/// Each m_ field below is written only through its Set method or Init, and read through a matching
/// read-only property.
/// </summary>
public class CtrlDungeonIcon : MonoBehaviour {

	private string m_position_id;
	private string m_name;
	private bool m_has_blockSign;
	/// <summary>
	/// Lock state as an int; Init treats only the value 1 as locked.
	/// </summary>
	private int m_is_lock;
	private int m_unlock_hunter_rank;
	private string m_unlock_quest_id;
	private string m_unlock_wanted_id;
	private string m_unlock_talk_id;
	private string m_room_id;
	private string m_map_flag_id;
	// ダンジョン情報テーブル(ダンジョンアイコンを切り替えるため)
	public static TIconParam[] ICON_PARAM_TABLE = {
		new TIconParam(E_ICON_TYPE.POINT_WHITE, "point_white")
		, new TIconParam(E_ICON_TYPE.POINT_BLACK, "point_white")
		, new TIconParam(E_ICON_TYPE.LANDSHIP, "landShipIcon00")
		, new TIconParam(E_ICON_TYPE.ROOM_GRA, "dungeon03")
		, new TIconParam(E_ICON_TYPE.ROOM_GRD, "dungeon03")
		, new TIconParam(E_ICON_TYPE.ROOM_DST, "dungeon02")
		, new TIconParam(E_ICON_TYPE.ROOM_FRS, "dungeon04")
		, new TIconParam(E_ICON_TYPE.ROOM_WLD, "dungeon01")
		, new TIconParam(E_ICON_TYPE.ROOM_MTN, "dungeon01")
		, new TIconParam(E_ICON_TYPE.ROOM_JNK, "dungeon05")
		, new TIconParam(E_ICON_TYPE.ROOM_BLD, "dungeon06")
		, new TIconParam(E_ICON_TYPE.ROOM_FTR, "dungeon07")
		, new TIconParam(E_ICON_TYPE.ROOM_CAV, "dungeon08")
		, new TIconParam(E_ICON_TYPE.CAMP, "camp00")
		, new TIconParam(E_ICON_TYPE.NOT_ENTER_MARK, "notEnterMark00")
	};

	// ●ダンジョンデータ●ダンジョンの登録
	//=======================

	// position_id.m_positionID.mst_dungeon_strategy_point.mst/?@←のやつ
	public string position_id { get { return m_position_id; } }

	public void SetPositionId(string _position_id)
	{
		m_position_id = _position_id;
	}

	//dungeon_name.mst_data_text_dungeons_сrpto.mst←のやつ
	public string name { get { return m_name; } }

	public void SetName(string _name)
	{
		m_name = _name;
	}

	/// <summary>
	/// Shows m_name in the text mesh and stretches the name plate backing to 25 units per
	/// character, so a 4-character name gives an X scale of 100 while Y and Z keep their values; it
	/// does nothing when the text mesh is missing or the name is null or empty.
	/// </summary>
	public void SetDungeonName()
	{
		if(m_csText == null)
		{
			return;
		}

		if(string.IsNullOrEmpty(m_name))
		{
			return;
		}

		m_csText.text = m_name;

		float fScaleX = 25.0f * m_name.Length;
		m_nameBackTransform.localScale = new Vector3(fScaleX, m_nameBackTransform.localScale.y, m_nameBackTransform.localScale.z);
	}

	// block_sign_flg.有効な場合n/少し○になる
	public bool hasBlockSign { get { return m_has_blockSign; } }

	public void SetBlockSign(bool _has_blockSign)
	{
		m_has_blockSign = _has_blockSign;
	}
	// unlock_flg.鍵（まだ入れないことがわかる）
	public int is_lock { get { return m_is_lock; } }

	public void SetUnLock(int _is_lock)
	{
		m_is_lock = _is_lock;
	}
	// unlock_hunter_rank.解錠ハンターレベル.0:解錠条件無し1以上:ハンターレベル
	public int unlock_hunter_rank { get { return m_unlock_hunter_rank; } }

	public void SetUnlockHunterRank(int _unlock_hunter_rank)
	{
		m_unlock_hunter_rank = _unlock_hunter_rank;
	}
	// unlock_quest_id.空:解錠条件無し、何かあれば:クエストをクリアしないと解錠できない
	public string unlock_quest_id { get { return m_unlock_quest_id; } }

	public void SetUnlockQuestId(string _unlock_quest_id)
	{
		m_unlock_quest_id = _unlock_quest_id;
	}
	// unlock_wanted_id.空:解錠条件無し、何かあれば:WANTEDをクリアしないと解錠できない
	public string unlock_wanted_id { get { return m_unlock_wanted_id; } }

	public void SetUnlockWantedId(string _unlock_wanted_id)
	{
		m_unlock_wanted_id = _unlock_wanted_id;
	}
	// unlock_talk_id.空:解錠条件無し、何かあれば:会話をクリアしないと解錠できない
	public string unlock_talk_id { get { return m_unlock_talk_id; } }

	public void SetUnlockTalkId(string _unlock_talk_id)
	{
		m_unlock_talk_id = _unlock_talk_id;
	}

	// ●部屋データ●部屋の登録
	//=======================

	// room_id.(優先してデフォルトを持つダンジョンID)
	public string room_id { get { return m_room_id; } }

	public void SetRoomId(string _room_id)
	{
		m_room_id = _room_id;
	}

	// map_flag_id.全アイコンのフラグ
	public string map_flag_id { get { return m_map_flag_id; } }

	public void SetMapFlagId(string _map_flag_id)
	{
		m_map_flag_id = _map_flag_id;
	}

	// アイコンタイプ
	[SerializeField]
	private E_ICON_TYPE m_eType = E_ICON_TYPE.POINT_WHITE;

	/// <summary>
	/// Changing the type after Init does not reload the texture, because only Init's dungeon branch
	/// turns m_eType into a material.
	/// </summary>
	public void SetType(E_ICON_TYPE _eType)
	{
		m_eType = _eType;
	}

	// アイコンタイプを返す
	public E_ICON_TYPE RoomType
	{
		get { return m_eType; }
	}

	// ダンジョンオブジェクト
	private GameObject m_goDungeon;

	public void SetDungeon(GameObject _goDungeon)
	{
		m_goDungeon = m_dungeonIcon.gameObject;
	}

	// ダンジョンオブジェクトかどうかのフラグ
	private bool m_is_dungeon = false;

	public bool is_dungeon { get { return m_is_dungeon; } }

	public void SetDungeonFlag(bool _is_dungeon)
	{
		m_is_dungeon = _is_dungeon;
	}

	// 表示中のクエストマーク
	[SerializeField]
	private GameObject m_goQuestMark = null;
	// 表示中のダンジョン名背景
	[SerializeField]
	private GameObject m_goNameBack = null;
	// 表示中のダンジョン名背景のtransform
	[SerializeField]
	private Transform m_nameBackTransform = null;
	// 表示中の進入不可マーク
	[SerializeField]
	private GameObject m_goNotEnterMark = null;
	// 表示中のダンジョン名
	[SerializeField]
	private TextMesh m_csText = null;
	// 表示中の広告板
	[SerializeField]
	private Renderer m_dungeonIcon = null;

	// ●破棄
	//=======================
	public void Dispose() {

	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// ダンジョンアイコンを初期化する
	public void Init(bool _is_dungeon, string _position_id, bool _has_blockSign = false, string _name = null, E_ICON_TYPE _eType = E_ICON_TYPE.POINT_WHITE, int _is_lock = 0, int _unlock_hunter_rank = 0, string _unlock_quest_id = null, string _unlock_wanted_id = null, string _unlock_talk_id = null, string _room_id = null)
	{
		// 初期化
		SetDungeonFlag(_is_dungeon);
		SetPositionId(_position_id);
		SetBlockSign(_has_blockSign);
		SetName(_name);
		// 鍵がかかっている時は、アイコンを進入不可にする
		if(_is_lock == 1)
		{
			// A lock value of exactly 1 overrides the requested type, so a locked dungeon loads
			// the not-enter texture from the table; any other value, such as 2 or -1, keeps
			// _eType.
			SetType(E_ICON_TYPE.NOT_ENTER_MARK);
			// Init only ever switches the mark on, so an icon initialized as locked keeps the mark
			// until DispNotEnterMark(false) is called.
			DispNotEnterMark(true);
		}
		else
		{
			SetType(_eType);
		}
		SetUnLock(_is_lock);
		SetUnlockHunterRank(_unlock_hunter_rank);
		SetUnlockQuestId(_unlock_quest_id);
		SetUnlockWantedId(_unlock_wanted_id);
		SetUnlockTalkId(_unlock_talk_id);
		SetRoomId(_room_id);

		// Non-dungeon points skip the texture, material and name work and leave m_goDungeon unset,
		// which AnimationStart, AnimationStop and SetBoxCollider read.
		if(_is_dungeon){	// ダンジョンの時はダンジョンアイコンを表示する
			// アイコン画像をロードして設定
			GameObject goObj = m_dungeonIcon.gameObject;
			SetDungeon(goObj);
			goObj.SetActive(true);
			// The table is indexed by the enum's numeric value, so position i must hold the entry
			// for icon type value i; a value past the last entry throws IndexOutOfRangeException.
			TIconParam csIconParam = ICON_PARAM_TABLE[(int)m_eType];
			// render材質を一度クリアすると、変更しておいた色設定が元に戻る模様
			m_dungeonIcon.material = null;
			// The new material uses the built-in UI/Default shader; its texture is null when
			// Resources has no image with the table's name.
			m_dungeonIcon.material = new Material(Shader.Find("UI/Default"));
			m_dungeonIcon.material.mainTexture = LoadTexture(csIconParam.strTextureName);
			SetDungeonName();
		}
	}

	// クエストマークの表示設定をする
	public void DispQuestMark(bool _bDisp)
	{
		if(m_goQuestMark == null)
		{
			return;
		}

		// The mark is shown or hidden before the Animation check, so a mark without a legacy
		// Animation component still toggles; with one, showing plays it and hiding stops it.
		m_goQuestMark.SetActive(_bDisp);

		if(m_goQuestMark.animation == null)
		{
			return;
		}

		if(_bDisp)
		{
			m_goQuestMark.animation.Play();
		}
		else
		{
			m_goQuestMark.animation.Stop();
		}
	}

	// 進入不可マークの表示設定をする
	public void DispNotEnterMark(bool _bDisp)
	{
		if(m_goNotEnterMark == null)
		{
			return;
		}

		m_goNotEnterMark.SetActive(_bDisp);
		// Places the mark 50 units along world up, converted into the parent's local axes, so the
		// offset points world-up whatever the parent's rotation.
		m_goNotEnterMark.transform.localPosition = m_goNotEnterMark.transform.parent.InverseTransformDirection(Vector3.up) * 50.0f;
	}

	// ダンジョン名の表示設定をする
	public void DispDungeonName(bool _bDisp)
	{
		if(m_goNameBack == null)
		{
			return;
		}

		if(m_csText.gameObject == null)
		{
			return;
		}

		m_goNameBack.SetActive(_bDisp);
		m_csText.gameObject.SetActive(_bDisp);

		if(_bDisp)
		{
			AnimationStart();
		}
		else
		{
			AnimationStop();
		}
	}

	// アニメを開始する
	public void AnimationStart()
	{
		// Needs m_goDungeon from a dungeon Init or SetDungeon; when there is no legacy Animation
		// component, playback is skipped.
		if(m_goDungeon.animation == null)
		{
			return;
		}

		m_goDungeon.animation.Play();
	}

	// アニメを終了する
	public void AnimationStop()
	{
		if(m_goDungeon.animation == null)
		{
			return;
		}

		m_goDungeon.animation.Stop();
	}

	// boxColliderを追加する
	public void SetBoxCollider()
	{
		BoxCollider hBoxCollider = gameObject.AddComponent<BoxCollider>();
		// The collider is flat, with height 0; its X and Z sizes come from the icon object's local
		// X and Y scale. Each call adds another BoxCollider.
		hBoxCollider.size = new Vector3(m_goDungeon.transform.localScale.x, 0.0f, m_goDungeon.transform.localScale.y);
	}

	// マテリアルをロードする
	public Material LoadMaterial(string _strMaterialName)
	{
		// Resources.Load returns null for a missing path, and the as-cast also gives null when the
		// asset is not a Material.
		Material hMaterial = Resources.Load("0510_MapEffect2D/Materials/" + _strMaterialName) as Material;
		return hMaterial;
	}

	// 画像をロードする
	public Texture LoadTexture(string _strTextureName)
	{
		Texture hTexture = Resources.Load("0510_MapEffect2D/Image/" + _strTextureName) as Texture;
		return hTexture;
	}

	// 鍵がかかっている理由のモーダルを表示する
	public void ShowModal()
	{
		// When no Map2D has run Awake, the method returns without showing anything.
		if(Map2D.instance == null)
		{
			return;
		}

		string strConditions = String.Empty;
		// Only the hunter-rank condition goes into the body, with the rank filled into the
		// localized template; with rank 0, the alert opens with just its header title.
		if(m_unlock_hunter_rank != 0)		// ハンターランクの条件あり
		{
			string strReason = string.Format(TextGet.GetText(StringTableKeys.KEY.select_dungeon_level_modal_lock_hunter_rank), m_unlock_hunter_rank);
			strConditions += strReason;
		}
		string strTitle = string.Format(TextGet.GetText(StringTableKeys.KEY.select_dungeon_level_modal_lock_header));
		// The close callback is empty, so nothing runs after the alert is dismissed.
		Map2D.instance.modalManager.general.Alert(strConditions, () => {}, UIModalCallbackTiming.Default, UIModalGeneralPurposeFlags.Big | UIModalGeneralPurposeFlags.Header, strTitle);
	}
}
