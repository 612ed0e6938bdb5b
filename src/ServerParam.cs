using System;
using System.Collections.Generic;
using System.Linq;
using UniLinq;

using UnityEngine;

/// <summary>
/// Server param.
/// </summary>
public class ServerParam
{
	public static string APP_PARAMFILE {
		get{ return "APP_PARAM";}
	}
	public static string APP_PARAMFOLDER{
		get{ return "METAL_SYSTEM";}
	}
	[Serializable]
	public class AppParam
	{
		public string m_DevicedId = string.Empty;
		public long m_PlayerId = -1;
	}
	
	private bool m_bInitialzeBoot
	{
		get;set;
	}

	/// <summary>
	/// 各データ.
	/// </summary>
	public MLMasterData master;
	public MLUserData user;
	/// <summary>
	/// 各データ
	/// </summary>
	public Torridex.MetalSaga.Crc.MLCRCManager crc;

	/// <summary>
	/// User ID.
	/// </summary>
	public long user_id { get; private set; }
	public string device_token;

	/// <summary>
	/// 各フィールド.
	/// </summary>
	public MetalTeamParam main_team { get; private set; }

	/// <summary>
	/// Initializes the boot dummy.
	/// </summary>
	/// <param name="mono">Mono.</param>
	/// <param name="i_end_func">I end func.</param>
	[System.Obsolete("仮コードです。ダミーイニシャライズを入れています")]
	public void InitializeBootDummy(MonoBehaviour mono,System.Action i_end_func)
	{
		// In a debug build pointed at a host that matches neither pattern, boot is marked done and
		// the callback runs at once, with no dummy component added and main_team left unset.
		if(Global.isMetalDebug == true && 
		   MLDebugHost.APP_HOST.Contains(".torridex.jp") == false &&
		   MLDebugHost.APP_HOST.Contains(":50080/") == false)
		{
			this.m_bInitialzeBoot = true;
			if(i_end_func != null)
			{
				i_end_func();
			}
			return;
		}
		this.main_team = new MetalTeamParam();

		//ダミー初期化処理
		ServerParam_DummyInitialize dummyInitialze = mono.gameObject.AddComponent<ServerParam_DummyInitialize>();
		// m_bInitialzeBoot only turns true inside this callback, so boot counts as initialised
		// only after the dummy component reports completion, not when this method returns.
		dummyInitialze.Init(() => {
			this.m_bInitialzeBoot = true;
			if(i_end_func != null)
			{
				i_end_func();
			}
		});
	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init()
	{
		this.master = new MLMasterData();
		this.user = new MLUserData();
		this.crc = Global.staticObject.gameObject.AddComponent<Torridex.MetalSaga.Crc.MLCRCManager>();
	}

	/// <summary>
	/// Gets the helper character identifier.
	/// </summary>
	/// <returns>The helper character identifier.</returns>
	public long GetHelperCharacterId()
	{
		// Returns the key of the first character with a nonzero helper_user_id, in the
		// dictionary's enumeration order; 0 means no helper was found.
		foreach (KeyValuePair<long,NR_parts_user_character> data in Global.param.user.user_character_list) {
			if (data.Value.helper_user_id != 0) {
				return data.Key;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Gets the player identifier.
	/// </summary>
	/// <returns>The player identifier.</returns>
	public long GetPlayerId()
	{
		// -1 is the "no player" value; it is returned both when the file cannot be loaded and when
		// the stored id was cleared.
		AppParam app_param = LocalFileManager.LoadBF<AppParam>(APP_PARAMFOLDER, APP_PARAMFILE);
		long res = -1;
		if(app_param != null)
		{
			res = app_param.m_PlayerId;
		}
		return res;
	}

	/// <summary>
	/// Saves the player identifier.
	/// </summary>
	/// <param name="i_PlayerId">I player identifier.</param>
	public void SavePlayerId(long i_PlayerId)
	{
		// Loads the existing record first so that m_DevicedId is kept when only the player id
		// changes.
		AppParam app_param = LocalFileManager.LoadBF<AppParam>(APP_PARAMFOLDER, APP_PARAMFILE);
		if(app_param == null)
		{
			app_param = new AppParam();
		}
		app_param.m_PlayerId = i_PlayerId;
		// The save result is not acted on; a failed save leaves no sign to the caller.
		if(LocalFileManager.SaveBF<AppParam>(APP_PARAMFOLDER, APP_PARAMFILE, app_param) != false)
		{
			
		}
	}

	/// <summary>
	/// Clears the player identifier.
	/// </summary>
	public void ClearPlayerId()
	{
		// Clearing writes -1 rather than deleting the file, so the device id stays stored.
		this.SavePlayerId( -1 );
	}

	/// <summary>
	/// Gets the device identifier.
	/// </summary>
	/// <returns>The device identifier.</returns>
	public string GetDeviceId()
	{
		AppParam app_param = LocalFileManager.LoadBF<AppParam>(APP_PARAMFOLDER, APP_PARAMFILE);
		string res = string.Empty;
		if(app_param != null)
		{
			res = app_param.m_DevicedId;
		}
		return res;
	}
	/// <summary>
	/// Creates the device identifier.
	/// </summary>
	/// <returns>The device identifier.</returns>
	public string CreateDeviceId()
	{
		string res = this.GetDeviceId();
		// Reuses any stored id, so a device keeps one GUID across launches. A new id is generated
		// only when none is stored.
		if(string.IsNullOrEmpty(res)==true)
		{
			// A fresh AppParam is saved here, so the stored player id becomes -1 whenever a new
			// device id is made.
			AppParam app_param = new AppParam();
			res = Guid.NewGuid().ToString();
			app_param.m_DevicedId = res;
			if(LocalFileManager.SaveBF<AppParam>(APP_PARAMFOLDER, APP_PARAMFILE,app_param) !=false)
			{

			}
		}
		return res;
	}
	public void DeleteDevideId()
	{
		// Deletes the whole param file, so the stored player id is lost along with the device id.
		LocalFileManager.Delete(APP_PARAMFOLDER,APP_PARAMFILE);
	}
	public void SaveDeviceId(string i_res)
	{
		// Writes to PlayerPrefs, not to the APP_PARAM file, so GetDeviceId never reads this value.
		PlayerPrefs.SetString("device_id",i_res);
	}

	/// <summary>
	/// Creates the device token.
	/// </summary>
	public void CreateDeviceToken()
	{
		this.device_token = NotificationManager.GetDeviceToken();
	}

	/// <summary>
	/// 初期化時のログイン
	/// </summary>
	/// <param name="i_bCreateUser">I b create user.</param>
	/// <param name="isDoneCallback">Is done callback.</param>
	public void RequestLogin(int i_bCreateUser,NReq_base_login.callbackIsDone isDoneCallback)
	{
		NReq_base_login req = new NReq_base_login();

		// The device id comes from local storage, so CreateDeviceId must run first; otherwise an
		// empty string is sent.
		req.start(this.GetDeviceId(), 
		          i_bCreateUser,
		          this.device_token,
		          (NReq_base_login.ResponseData res) =>
		{
			//データのセット処理
			
			Global.param.user.SetUser(res.user);
			Global.param.user.SetUserDetail(res.user_detail);
			Global.param.user.SetUserParam(res.user_param);
			// Every list is loaded with true except the tank list below, which passes false; keep
			// that flag as it is when reordering.
			Global.param.user.SetUserTeamList(res.user_team,true);
			Global.param.user.SetUserCharacterList(res.user_character,true);
			Global.param.user.SetUserCharacterParamList(res.user_character_param,true);
			Global.param.user.SetUserCharacterWeaponList(res.user_character_weapon,true);
			Global.param.user.SetUserCharacterArmorList(res.user_character_armor,true);
			Global.param.user.SetUserCharacterSkillList(res.user_character_skill,true);
			Global.param.user.SetUserTankList(res.user_tank,false);
			Global.param.user.SetUserTankBaseList(res.user_tank_base,true);
			Global.param.user.SetUserTankPartsList(res.user_tank_parts,true);
			Global.param.user.SetUserTankShellList(res.user_tank_shell,true);
			Global.param.user.SetUserTankOtherList(res.user_tank_other,true);
			Global.param.user.SetUserTankDecalList(res.user_tank_decal,true);
			Global.param.user.SetUserToolList(res.user_tool,true);
			Global.param.user.SetUserDoping(res.user_doping);
			Global.param.user.SetUserVoicePackList(res.user_voice_pack);
			Global.param.user.SetUserGetItemList(res.user_get_item);
			
			// The session token is set only after all user data is stored, and before the caller's
			// callback runs, so the callback can issue authorised requests.
			NRequestBase.SetToken(res.token);
			
			if(isDoneCallback != null)
			{
				isDoneCallback(res);
			}
		});
	}
}

/// <summary>
/// Holds one character's and one tank's server records and derives battle status from them. Call
/// Initialize before reading AvatarAI or TankAI; until then both are null.
/// </summary>
public class SummaryStatusParam
{
	private NR_parts_user_summary m_UserSummary;
	private NR_parts_user_character	m_UserCharacter;
	private NR_parts_user_character_param m_UserParam;
	private NR_parts_user_character_skill[] m_UserCaracterSkill;
	private	NR_parts_user_character_weapon[] m_UserCaracterWeapon;
	private	NR_parts_user_character_armor[] m_UserCaracterArmor;
	private	NR_parts_user_tank m_UserTank;
	private	NR_parts_user_tank_base[] m_UserTankBase;
	private	NR_parts_user_tank_parts[] m_UserTankParts;
	private	NR_parts_user_tank_other[] m_UserTankOther;
	private	NR_parts_user_tank_shell[] m_UserTankShell;
	
	// 一時作業用ステータス(いずれ廃止)
	private AvatarDataUtil m_AvaterDataUtil;
	private TankDataUtil m_TankDataUtil;
	private Battle2AI.AIFightEngine.CHARADATA_AI m_CharacterAI;
	private Battle2AI.AIFightEngine.CHARADATA_AI m_TankAI;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="SummaryStatusParam"/> class.
	/// </summary>
	/// <param name="i_UserSummary">I user summary.</param>
	/// <param name="i_UserCharacter">I user character.</param>
	/// <param name="i_UserParam">I user parameter.</param>
	/// <param name="i_UserCaracterSkill">I user caracter skill.</param>
	/// <param name="i_UserCaracterArmor">I user caracter armor.</param>
	/// <param name="i_UserCaracterWeapon">I user caracter weapon.</param>
	/// <param name="i_UserTank">I user tank.</param>
	/// <param name="i_UserTankBase">I user tank base.</param>
	/// <param name="i_UserTankParts">I user tank parts.</param>
	/// <param name="i_UserTankOther">I user tank other.</param>
	/// <param name="i_UserTankShell">I user tank shell.</param>
	public SummaryStatusParam(
		NR_parts_user_summary i_UserSummary,
		NR_parts_user_character	i_UserCharacter,
		NR_parts_user_character_param i_UserParam,
		NR_parts_user_character_skill[] i_UserCaracterSkill,
		NR_parts_user_character_armor[] i_UserCaracterArmor,
		NR_parts_user_character_weapon[] i_UserCaracterWeapon,
		NR_parts_user_tank	i_UserTank,
		NR_parts_user_tank_base[] i_UserTankBase,
		NR_parts_user_tank_parts[] i_UserTankParts,
		NR_parts_user_tank_other[] i_UserTankOther,
		NR_parts_user_tank_shell[] i_UserTankShell)
	{
		m_UserSummary = i_UserSummary;
		m_UserCharacter	= i_UserCharacter;
		m_UserParam = i_UserParam;
		m_UserCaracterSkill = i_UserCaracterSkill;
		m_UserCaracterArmor = i_UserCaracterArmor;
		m_UserCaracterWeapon = i_UserCaracterWeapon;
		m_UserTank = i_UserTank;
		m_UserTankBase = i_UserTankBase;
		m_UserTankParts = i_UserTankParts;
		m_UserTankOther = i_UserTankOther;
		m_UserTankShell = i_UserTankShell;
	}

	public NR_parts_user_summary UserSummary {
		get {
			return m_UserSummary;
		}
	}

	public NR_parts_user_character UserCharacter {
		get {
			return m_UserCharacter;
		}
	}

	public NR_parts_user_character_param UserParam {
		get {
			return this.m_UserParam;
		}
	}

	public NR_parts_user_character_skill[] UserCaracterSkill {
		get {
			return this.m_UserCaracterSkill;
		}
	}

	public NR_parts_user_character_weapon[] UserCaracterWeapon {
		get {
			return this.m_UserCaracterWeapon;
		}
	}

	public NR_parts_user_character_armor[] UserCaracterArmor {
		get {
			return this.m_UserCaracterArmor;
		}
	}

	public NR_parts_user_tank UserTank {
		get {
			return m_UserTank;
		}
	}

	public NR_parts_user_tank_base[] UserTankBase {
		get {
			return this.m_UserTankBase;
		}
	}

	public NR_parts_user_tank_parts[] UserTankParts {
		get {
			return this.m_UserTankParts;
		}
	}

	public NR_parts_user_tank_other[] UserTankOther {
		get {
			return this.m_UserTankOther;
		}
	}

	public NR_parts_user_tank_shell[] UserTankShell {
		get {
			return this.m_UserTankShell;
		}
	}

	/// <summary>
	/// Gets the avater.
	/// </summary>
	/// <value>The avater.</value>
	public Battle2AI.AIFightEngine.CHARADATA_AI AvatarAI
	{
		get
		{
			return this.m_CharacterAI;
		}
	}
	
	/// <summary>
	/// Gets the tank.
	/// </summary>
	/// <value>The tank.</value>
	public Battle2AI.AIFightEngine.CHARADATA_AI TankAI
	{
		get
		{
			return this.m_TankAI;
		}
	}
	
	public void Initialize()
	{
		m_CharacterAI = AvatarDataUtil.Instance.GetWorkStatus(this.m_UserCharacter,this.m_UserParam,this.m_UserCaracterSkill,this.m_UserCaracterArmor,this.m_UserCaracterWeapon);
		
		// A summary may have no tank; in that case TankAI stays null. The tank shell list is not
		// passed to the tank status.
		if(this.UserTank != null)
		{
			m_TankAI = TankDataUtil.Instance.GetWorkStatus(this.m_UserTank,this.m_UserTankBase,this.m_UserTankParts,this.m_UserTankOther);
		}
	}
	
	/// <summary>
	/// Gets the equip weapon.
	/// </summary>
	/// <returns>The equip weapon.</returns>
	/// <param name="i_UserCharacterWeaponId">I user character weapon identifier.</param>
	public NR_parts_user_character_weapon GetEquipWeapon(
		long i_UserCharacterWeaponId)
	{
		NR_parts_user_character_weapon ret = null;
		
		// Scans the whole array with no early exit, so if several entries share the id the last
		// match wins; returns null when none match. A null array is not guarded here.
		this.m_UserCaracterWeapon.Do(w =>
		                        {
			if(w.user_character_weapon_id == i_UserCharacterWeaponId)
			{
				ret = w;
			}
		});
		
		return ret;
	}
	
	/// <summary>
	/// Gets the equip tank parts.
	/// </summary>
	/// <returns>The equip tank parts.</returns>
	/// <param name="i_userTankPartsId">I user tank parts identifier.</param>
	public NR_parts_user_tank_parts GetEquipTankParts(long i_userTankPartsId)
	{
		NR_parts_user_tank_parts ret = null;
		
		// Same scan as GetTankParts: last match wins, null when absent.
		this.m_UserTankParts.Do( w =>{
			if(w.user_tank_parts_id == i_userTankPartsId )
			{
				ret = w;
			}
		});
		
		return ret;
	}
	
	/// <summary>
	/// Gets the equip tank base.
	/// </summary>
	/// <returns>The equip tank base.</returns>
	/// <param name="i_TankBaseId">I tank base identifier.</param>
	public NR_parts_user_tank_base GetEquipTankBase(long i_TankBaseId)
	{
		NR_parts_user_tank_base ret = null;
		
		this.m_UserTankBase.Do( w =>{
			if(w.user_tank_base_id == i_TankBaseId )
			{
				ret = w;
			}
		});
		
		return ret;
	}
	
	/// <summary>
	/// Gets the tank parts.
	/// </summary>
	/// <returns>The tank parts.</returns>
	/// <param name="i_User_Tank_Parts_Id">I user tank parts identifier.</param>
	public NR_parts_user_tank_parts GetTankParts(long i_User_Tank_Parts_Id)
	{
		NR_parts_user_tank_parts ret = null;
		
		this.m_UserTankParts.Do( w =>{
			if(w.user_tank_parts_id == i_User_Tank_Parts_Id )
			{
				ret = w;
			}
		});
		
		return ret;
	}
	
	/// <summary>
	/// Gets the name of the skill.
	/// </summary>
	/// <returns>The skill name.</returns>
	/// <param name="i_Skill">I skill.</param>
	public string GetSkillName(Battle2AI.AIFightEngine.SKILL i_Skill)
	{
		return Global.param.master.GetMstSkillDetailData( i_Skill.sid, true ).name;
	}

	/// <summary>
	/// スキルアイコンの取得
	/// </summary>
	public string GetSkillIcon(Battle2AI.AIFightEngine.SKILL i_Skill)
	{
		// Two master lookups, skill detail then skill by its skill_id, to get the type that picks
		// the icon.
		return MLIcon.GetSkillIcon(Global.param.master.GetMstSkillData(Global.param.master.GetMstSkillDetailData(i_Skill.sid, true).skill_id, true).type);
	}
	
	/// <summary>
	/// Gets the chara hp.
	/// </summary>
	/// <returns>The chara hp.</returns>
	public int GetCharaHp()
	{
		// Uses CURRENT mode; the result depends on equipped weapons, armour and skills as well as
		// base params.
		return MLMaxHpSp.GetMaxHp(
			MLMaxHpSp.MODE.CURRENT,
			m_UserCharacter,
			m_UserParam,
			m_UserCaracterWeapon,
			m_UserCaracterArmor,
			m_UserCaracterSkill);
	}

	/// <summary>
	/// Gets the tank sp.
	/// </summary>
	/// <returns>The tank sp.</returns>
	public int GetTankSp()
	{
		// Tank SP is computed from the tank, its base and its parts; other and shell lists do not
		// affect it.
		return MLMaxHpSp.GetMaxSp(
			MLMaxHpSp.MODE.CURRENT,
			m_UserTank,
			m_UserTankBase,
			m_UserTankParts);
	}
}
