/*
 * Shared helpers for the party and equipment screens. It lazily creates or finds scene objects
 * (bundle loader, modal managers, SSController camera object) and caches prefabs loaded from
 * Resources. It also detects changed data by comparing MessagePack bytes, converts colors and
 * textures to and from strings, applies percentage stat boosts from skills, and orders dictionary
 * values by a natural sort of their keys. Each getter fills its cache on first access and returns
 * the cached value afterwards. TempData must run before CheckData is given non-null input, because
 * the comparison reads the saved snapshot.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Battle2AI;
using MsgPack;
using MLSort;
public class AssembleyUtil{

	//リソースのロード先指定
	public string LOAD_BUNDLE_PATH_DATA			= "Data/";
	public string TYPE_MODEL					= "Model/";
	public string TYPE_MATERIAL					= "Material/";
	public string LOAD_EDITAR_FILE_TYPE			= ".unity3d";
	public string RESOCES_DATA_PATH				= "Prefabs/9200_Make/";
	public string ITEM_RESOCES_DATA_PATH		= "Prefabs/0300_Party/";

	public string NONE_MODEL					= string.Empty;

	/// <summary>
	/// Never assigned here, so it stays 0; Chack_up_offense_unequip likewise treats 0 as an empty
	/// weapon slot.
	/// </summary>
	public long NONE_EQUIP;

	public string UNLIT_SHADER_NAME				= "Mobile/Unlit (Supports Lightmap)";
	public string CATUOT_SHADER_NAME			= "Unlit/Transparent Cutout";
	public string COLOR_SHADER_NAME				= "Custom/MLUnlitSetColor";
	public string TEXTURE_SHADER_NAME				= "Custom/MLUnlitSetTexture";

	public string BUTTON_SPRITE					= "spr_normal";
	
	public Color32 BASE_COLOR					= new Color32(255,255,255,50);
	public Color32 GRAY_COLOR					= new Color32(128,128,128,255);
	public Vector3 BASE_SIZE					= new Vector3(1.0f,1.0f,1.0f);
	public Vector3 POINT_ZEOR					= Vector3.zero;
	public Quaternion ROTATE_IDENTITY			= Quaternion.identity;

	public Vector3 ST_OBJ_OPNT					= new Vector3(-500000, -500000, -500000);

	public float ROTATE_SPEED = -2;


	protected MakesBundleLoader loadr;
	/// <summary>
	/// The loader is instantiated from its prefab only on first access and parented under
	/// Global.staticObject; later calls return the cached component.
	/// </summary>
	public MakesBundleLoader LoderInstance {
		get{
			if(null == loadr)
			{
				GameObject loadrPrefab = Resources.Load<GameObject>("Prefabs/0300_Party/MakesBundleLoader");
				GameObject loadrObj = (GameObject)UnityEngine.Object.Instantiate(loadrPrefab, POINT_ZEOR, ROTATE_IDENTITY);
				loadrObj.transform.parent = Global.staticObject.transform;
				loadr = loadrObj.GetComponent<MakesBundleLoader>();
			}

			return loadr;
		}
	}

	protected GameObject modalObj;
	protected UIModalManager modal;
	/// <summary>
	/// The object is looked up by hierarchy path only once. modalObj is shared with
	/// GetGeneralModalInstance, so whichever getter runs first fills it. The setter replaces only
	/// the cached component, not modalObj.
	/// </summary>
	public UIModalManager ModalInstance {
		get{
			if(null == modal)
			{
				if(null == modalObj){ modalObj = GameObject.Find("UI Root/Modal Manager");}
				modal = modalObj.GetComponent<UIModalManager>();
			}

			return modal;
		}
		set{
			modal = value;
		}
	}

	protected GameObject detailModalObj;
	protected UIModalItemDetailPack detailModal;
	/// <summary>
	/// Works like ModalInstance but keeps its own looked-up object, found under the ItemDetailPack
	/// path.
	/// </summary>
	public UIModalItemDetailPack DetailModalInstance {
		get{
			if(null == detailModal)
			{
				if(null == detailModalObj){ detailModalObj = GameObject.Find("UI Root/ItemDetailPack");}
				detailModal = detailModalObj.GetComponent<UIModalItemDetailPack>();
			}
			
			return detailModal;
		}
		set{
			detailModal = value;
		}
	}

	protected UIModalGeneralPurpose generalModal;
	public UIModalGeneralPurpose GetGeneralModalInstance {
		get{
			if(null == generalModal)
			{
				if(null == modalObj){ modalObj = GameObject.Find("UI Root/Modal Manager");}
				generalModal = modalObj.GetComponent<UIModalGeneralPurpose>();
			}
			
			return generalModal;
		}
	}

	/// <summary>
	/// These prefab caches are static, so every instance shares them and each prefab is loaded at
	/// most once.
	/// </summary>
	private static GameObject equipItemResource;
	public GameObject GetEquipItemResource {
		get{
			if(null == equipItemResource){
				equipItemResource = Resources.Load<GameObject>("Data/NGUI/Prefabs/03_formation/LO-03-equipChangeList");
			}
			
			return equipItemResource;
		}
	}

	private static GameObject decalItemResource;
	public GameObject GetDecalItemResource {
		get{
			if(null == decalItemResource){
				decalItemResource = Resources.Load<GameObject>("Prefabs/0300_Party/DecalItemBase");
			}
			
			return decalItemResource;
		}
	}

	private static GameObject makeItemResource;
	public GameObject GetMakeItemResource {
		get{
			if(null == makeItemResource){
				makeItemResource = Resources.Load<GameObject>("Prefabs/0300_Party/MakeItemBase");
			}
			
			return makeItemResource;
		}
	}

	private static GameObject skillItemResource;
	public GameObject GetSkillItemResource {
		get{
			if(null == skillItemResource){
				skillItemResource = Resources.Load<GameObject>("Data/NGUI/Prefabs/03_formation/LO-03-skillList");
			}
			
			return skillItemResource;
		}
	}


	
	
	protected GameObject SSControllerObject;
	protected SSController ssController;
	/// <summary>
	/// Instantiates the camera controller prefab once at the origin; unlike the loader, it is not
	/// parented under Global.staticObject.
	/// </summary>
	public SSController GetSSController {
		get{
			if(null == ssController)
			{
				if(null == SSControllerObject)
				{
					GameObject SSControllerPrefab = Resources.Load<GameObject>("Prefabs/0300_Party/SSCameraController");
					SSControllerObject = (GameObject)UnityEngine.Object.Instantiate(SSControllerPrefab, POINT_ZEOR, ROTATE_IDENTITY);
				}
				ssController = SSControllerObject.GetComponent<SSController>();
			}
			
			return ssController;
		}
	}

	/// <summary>
	/// Before updates only the first view and After only the second; any other type sends the same
	/// list to both. After and NotSpecified need at least two views to be passed.
	/// </summary>
	public void EquipParamViewUpdate(List<int> statusLust,ParamViewType type, params EquipParamView[] viewOvj)
	{
		switch (type) {
		case ParamViewType.Before:
					viewOvj[0].View(statusLust);
				break;
		case ParamViewType.After:
			viewOvj[1].View(statusLust);
				break;
		default:
			viewOvj[0].View(statusLust);
			viewOvj[1].View(statusLust);
				break;
		}
	}


	/// <summary>
	/// Snapshot of the packed bytes taken by TempData, which CheckData compares against later.
	/// </summary>
	private byte[] saveCheckUserData;
	public void TempData(object inData){
		saveCheckUserData = DataToBinary(inData);
	}

	/// <summary>
	/// Null input counts as unchanged and returns true without reading the snapshot. Otherwise the
	/// result is true only when the packed bytes equal the snapshot.
	/// </summary>
	public bool CheckData(object inData)
	{
		if (null == inData) {
			return true;
		}

		return CheckEaualsData(inData,saveCheckUserData);
	}

	/// <summary>
	/// A length mismatch returns false at once; otherwise the first differing byte returns false.
	/// Packing the same unchanged object twice gives identical bytes, so the result is true.
	/// </summary>
	public bool CheckEaualsData(object inData,byte[] checkData)
	{
		byte[] srcData = DataToBinary(inData);
		int scrLeg = srcData.Length;
		int chkLeg = checkData.Length;
		if (scrLeg.Equals (chkLeg)) {
			for(int i = 0;i < scrLeg;++i)
			{
				if(srcData[i].Equals(checkData[i])){continue;}

				return false;
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// Created on first use and reused for every later DataToBinary call.
	/// </summary>
	private MsgPack.ObjectPacker packer;
	public byte[] DataToBinary(object inData)
	{
		if (null == packer) {
			packer = new MsgPack.ObjectPacker();
		}

		return packer.Pack(inData);
	}


	/// <summary>
	/// Returns a one-element list. Each argument is written, in order, into the matching parameter
	/// slot of the delegate, so the target method must expose at least as many parameters as args.
	/// </summary>
	public List<NGUIEventDelegate> GetManuItemEvent(MonoBehaviour target, string methodName, params UnityEngine.Object[] args)
	{
		List<NGUIEventDelegate> activeModechangeList = new List<NGUIEventDelegate>();
		NGUIEventDelegate del = new NGUIEventDelegate(target, methodName);
		activeModechangeList.Add(del);
		if (args != null && 0 < args.Length) {
			for (int i = 0, imax = args.Length; i < imax; ++i)
			{
				NGUIEventDelegate.Parameter p =  del.parameters[i];
				p.obj = args[i];
			}
		}
		
		return activeModechangeList;
	}

	/// <summary>
	/// Color32.ToString gives "RGBA(255, 255, 255, 50)"; removing the prefix and spaces gives
	/// "255,255,255,50)", and dropping the last character leaves "255,255,255,50".
	/// </summary>
	public string ColorConvarter(Color32 color)
	{
		string st_color = color.ToString();
		string st_change_col = st_color.Replace ("RGBA(", string.Empty);
		string st_space_col = st_change_col.Replace (" ", string.Empty);
		string st_color_format = st_space_col.Remove (st_space_col.Length - 1);
		return st_color_format;
	}

	/// <summary>
	/// Only the first three fields are read, so any alpha in the string is ignored and the result
	/// is always opaque. An empty string, fewer than three fields, or a field outside 0–255 gives
	/// opaque black. For example, "255,0,0,50" becomes (255,0,0,255).
	/// </summary>
	public Color32 ColorConvarter(string st_color)
	{
		if (!string.IsNullOrEmpty(st_color)) {
			string[] c_num = st_color.Split(new char[]{','});
			byte r;
			byte g;
			byte b;
			if(null != c_num && 3 <= c_num.Length
			   && byte.TryParse(c_num[0],out r) && byte.TryParse(c_num[1],out g) && byte.TryParse(c_num[2],out b)) 
			{
				return new Color32(r, g, b, 255);
			}
		}
		
		return new Color32(0, 0, 0, 255);
	}

	/// <summary>
	/// Encodes the texture as PNG bytes and then as Base64; StringToTexture reverses this.
	/// </summary>
	public string TextureToString(Texture2D tex)
	{
		byte[] st_blob;
		st_blob = tex.EncodeToPNG();
		return System.Convert.ToBase64String(st_blob);
	}

	public Texture2D StringToTexture(string st_byte)
	{
		byte[] bytes = System.Convert.FromBase64String(st_byte);

		// The 64x64 size is only initial, because LoadImage resizes the texture to the decoded
		// image.
		Texture2D tex = new Texture2D(64, 64);
		tex.LoadImage(bytes);

		return tex;
	}

	protected AIFightEngine.SKILL GetSkill(string skillId, int lv)
	{
		AIFightEngine.SKILL skill = AIFightEngine.PlayerSkillSet(skillId, lv, 0);
		return skill;
	}
	public enum BAD_STATUS_ICON
	{
		iBadState01 = 1,
		iBadState02 = 2,
		iBadState03 = 3,
		iBadState04 = 4,
		iBadState05 = 5,
		iBadState06 = 6,
		iBadState07 = 7,
		/// <summary>
		/// The values skip 8, so from here on the number in each name no longer matches its value.
		/// </summary>
		iBadState08 = 9,
		iBadState09 = 10,
		iBadState10 = 11,
		iBadState11 = 12,
		iBadState12 = 13,
		
	}

	// <summary> キャラ、EFF等が表裏反転するかどうか  </summary>
	public enum LP_MARK
	{
		LP00 = 0,
		LP01 = 1
	}
	
	public enum ParamViewType {
		Before,
		After,
		NotSpecified,
	}

	public enum ViewType {
		Avatar,
		Tank,
		NONE,
	}

	/// <summary>
	/// AddSkillParam and SkillEffApply match skill.effect_id strings against these names. Values
	/// below 100 are the ones AddSkillParam applies.
	/// </summary>
	protected enum skill_eff
	{
		up_hp                               =  0,
		up_offense							=  1,
		up_defense							=  2,
		up_hit								=  3,
		up_avoidance						=  4,
		up_speed							=  5,
		up_critical							=  6,
		up_regist_abnormal					=  7,
		up_avoid							=  8, 
		up_offense_equip_weapon_combat		=  100,
		up_offense_equip_weapon_shoot		=  101,
		up_defense_equip_armor				=  102,
		up_offense_equip_weapon_sub_all		=  103,
		up_offense_equip_weapon_main_all	=  104,
		up_offense_equip_weapon_se_all		=  105,
		up_weapon_all						=  106,
		up_offense_weapon_all				=  107,
		up_offense_unequip					= 200,
	}


	/// <summary>
	/// Returns true only when every id is 0, including when no ids are passed at all.
	/// </summary>
	public bool Chack_up_offense_unequip(params long[] weapons){
		foreach (long wepon in weapons) {
			if(!wepon.Equals(0L))
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// An effect_id must match a skill_eff name exactly; other ids keep 9999 and are skipped. Only
	/// values below 100 are applied, so up_offense_unequip (200) is never applied through this
	/// path. The parsed value is passed on so SkillEffApply does not parse it again.
	/// </summary>
	public void AddSkillParam(AIFightEngine.CHARADATA_AI ai) {
		List<AIFightEngine.SKILL> skillEntry = ai.skillEntry;//skillList
		foreach(AIFightEngine.SKILL skill in skillEntry) {
			int local_eff = 9999;
			if (Enum.IsDefined(typeof(skill_eff),skill.effect_id))
				local_eff = (int)Enum.Parse(typeof (skill_eff), skill.effect_id);
			if (100 > local_eff) {
				SkillEffApply(ai.cparam, skill,local_eff);
			} 
		}
	}
	
	/// <summary>
	/// The default of -1 makes this method parse effect_id itself and return unchanged for an
	/// unknown name. Each boost adds val percent of the current value, rounded, so boosts compound.
	/// For example, offense 250 with two val-10 skills goes to 275, then 302.5, which
	/// Mathf.RoundToInt rounds to 302.
	/// </summary>
	protected void SkillEffApply(AIFightEngine.PARAM_AI param, AIFightEngine.SKILL skill, int eff = -1) {
		if (eff < 0) {
			if (Enum.IsDefined(typeof(skill_eff),skill.effect_id)) {
				eff = (int)Enum.Parse(typeof (skill_eff), skill.effect_id);
			} else {
				return;
			}
		}
		switch(eff) {
			case (int)skill_eff.up_hp:
				param.e_hp += Mathf.RoundToInt((float)param.e_hp * skill.val * 0.01f);
				break;
			case (int)skill_eff.up_offense:
				param.offense += Mathf.RoundToInt(param.offense * skill.val * 0.01f);
				break;
			case (int)skill_eff.up_defense:
				param.defense += Mathf.RoundToInt(param.defense * skill.val * 0.01f);
				break;
			case (int)skill_eff.up_hit:
				param.hit += Mathf.RoundToInt(param.hit * skill.val * 0.01f);
				break;
			case (int)skill_eff.up_avoidance:
				param.avoidance += Mathf.RoundToInt(param.avoidance * skill.val * 0.01f);
				break;
			case (int)skill_eff.up_speed:
				param.speed += Mathf.RoundToInt(param.speed * skill.val * 0.01f);
				break;
			case (int)skill_eff.up_critical:
				param.critical += Mathf.RoundToInt(param.critical * skill.val * 0.01f);
				break;
			// up_avoid raises avoidance in the same way as up_avoidance.
			case (int)skill_eff.up_avoid:
				param.avoidance += Mathf.RoundToInt(param.avoidance * skill.val * 0.01f);
				break;
			case (int)skill_eff.up_offense_unequip:
				param.offense += Mathf.RoundToInt(param.offense * skill.val * 0.01f);
				break;
			// Apply_up_regist_abnormal has an empty body, so this effect leaves param unchanged.
			case (int)skill_eff.up_regist_abnormal:
				Apply_up_regist_abnormal(param, skill);
				break;
			default:
				break;
		}
	}
	
	private void Apply_up_regist_abnormal(AIFightEngine.PARAM_AI param, AIFightEngine.SKILL skill) {
	}

	private MLSort.NaturalComparer _sort;
	/// <summary>
	/// Built once with the JpRomanNumber option and reused by every NaturalSort call.
	/// </summary>
	private MLSort.NaturalComparer m_sort{
		get{
			if (null == this._sort) {
				this._sort = new MLSort.NaturalComparer();
				this._sort.Options = MLSort.NaturalComparerOptions.JpRomanNumber;

			}
			return this._sort;
		}
	}

	private class NaturalSortData {
		private long id;
		private string name = string.Empty;
	}

	/// <summary>
	/// Sorts the keys with the natural comparer and returns the values in that key order. Keys are
	/// unique, but equal values appear once per key.
	/// </summary>
	public List<long> NaturalSort(Dictionary<string, long> list)
	{
		NaturalComparer n_sort = this.m_sort;
		List<long> s_list = new List<long>();
		List<string> keys_list = new List<string>(list.Keys);
		string[] keys = keys_list.ToArray();
		Array.Sort(keys,n_sort);
		
		foreach(string name in keys){
			s_list.Add(list[name]);
		}

		return s_list;
	}

	public void DestoryUtile()
	{
	}
}
