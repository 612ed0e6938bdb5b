/*
 * Loads and shows a visitor's character model. VisitorClothesSetUp turns a SummaryStatusParam into
 * AvatarModelData with clothes and accessories, builds an avatar or an animal by character class,
 * steps the builder's loader enumerator from Update and, once the model is ready, shows it on
 * panel 0 and passes it to the caller. ViewFinish hides the panel and destroys the builder and
 * model. RenderPriority pairs a renderer object with a priority and recolours its materials:
 * SetColorCode finds material names for cloth and skin codes, and SetColor applies them.
 */
using System.Collections.Generic;
using LibUniSWF;
using LibUniSWF.Structure;
using UnityEngine;

[System.Serializable]
public class RenderPriority
{
	public GameObject renderObj;
	public int priority;
	private bool colorSetFlg;
	private string color = string.Empty;
	private string materialName = string.Empty;
	private string skin = string.Empty;
	private string skinMaterialName = string.Empty;
	
	public RenderPriority(GameObject inObj, int inPriority)
	{
		renderObj = inObj;
		priority = inPriority;
		colorSetFlg = false;
	}
	
	/// <summary>
	/// True after SetColor applies colours without a skin code, or with one when both expected
	/// material names are found; SetColorCode clears it.
	/// </summary>
	public bool isColorSeted
	{
		get {return colorSetFlg;}
	}
	
	/// <summary>
	/// Stores both codes, then scans the renderer's shared materials for the first whose name
	/// contains any CLOTH_COLOR_CODE name and the first containing any SKIN_COLOR_CODE name,
	/// resolving each to a material name for SetColor. An empty code counts as already found, so
	/// with no cloth code only skin is searched; the scan stops once both are found. Without a
	/// Renderer on renderObj itself only the codes are stored.
	/// </summary>
	public void SetColorCode(string clothColor, string skinColor)
	{
		colorSetFlg = false;
		bool clothEmpty = string.IsNullOrEmpty(clothColor);
		bool skinEmpty = string.IsNullOrEmpty(skinColor);
		color = clothColor;
		skin = skinColor;
		Renderer ren = renderObj.GetComponent<Renderer>();
		if(null == ren)
		{
			return;
		}
		Material[] mates = ren.sharedMaterials;
		int clothColorCodeCount = System.Enum.GetNames(typeof(AvatarDataUtil.CLOTH_COLOR_CODE)).Length;
		int skinColorCodeCount = System.Enum.GetNames(typeof(AvatarDataUtil.SKIN_COLOR_CODE)).Length;
		foreach(Material mate in mates)
		{
			// コード判別
			if(!clothEmpty)
			{
				// Enum values are cast from 0 up to the name count, so the codes must be numbered
				// contiguously from 0.
				for(int i = 0; i < clothColorCodeCount; i++)
				{
					if(mate.name.Contains(((AvatarDataUtil.CLOTH_COLOR_CODE)i).ToString()))
					{
						materialName = AvatarDataUtil.Instance.avatarSkinDataIndex.GetColorName(mate, color);
						clothEmpty = true;
						break;
					}
				}
			}
			if(!skinEmpty)
			{
				for(int i = 0; i < skinColorCodeCount; i++)
				{
					if(mate.name.Contains(((AvatarDataUtil.SKIN_COLOR_CODE)i).ToString()))
					{
						skinMaterialName = AvatarDataUtil.Instance.avatarSkinDataIndex.GetColorName(mate, skinColor);
						skinEmpty = true;
						break;
					}
				}
			}
			if(clothEmpty && skinEmpty)
			{
				break;
			}
		}
	}
	
	/// <summary>
	/// Recolours the first Renderer on renderObj or its children: the skin code is applied when
	/// given, then the stored cloth code. Reading Renderer.materials gives this renderer its own
	/// material instances, so the shared materials are left unchanged.
	/// </summary>
	public void SetColor(string skinColor = "")
	{
		if(null == renderObj)
		{
			return;
		}
		Renderer ren = renderObj.GetComponentInChildren<Renderer>();
		if(null == ren)
		{
			return;
		}
		Material[] mates = ren.materials;
		Material[] newMates = mates;
		if(!string.IsNullOrEmpty(skinColor))
		{
			newMates = AvatarDataUtil.Instance.avatarSkinDataIndex.GetColorDatasToCode(mates, skinColor);
		}
		Material[] sendmates = AvatarDataUtil.Instance.avatarSkinDataIndex.GetColorDatasToCode(newMates, color);
		// 共通肌チェック
		if(string.IsNullOrEmpty(skinColor))
		{
			// Without a skin code, materials named with DEFAULT_SKIN switch to the
			// CATUOT_SHADER_NAME shader with no main texture.
			int max = sendmates.Length;
			for(int i = 0 ; i < max ; i++)
			{
				string name = sendmates[i].name;
				if(name.Contains(AvatarDataUtil.Instance.DEFAULT_SKIN))
				{
					sendmates[i].shader = Shader.Find(AvatarDataUtil.Instance.CATUOT_SHADER_NAME);
					sendmates[i].mainTexture = null;
				}
			}
		}
		else
		{
			// An empty expected name counts as found; the loop stops once both are found. Example:
			// materialName present but skinMaterialName absent from the result leaves skin false,
			// so the materials are assigned but isColorSeted stays false.
			bool cloth = string.IsNullOrEmpty(materialName);
			bool skin = string.IsNullOrEmpty(skinMaterialName);
			int max = sendmates.Length;
			for(int i = 0 ; i < max ; i++)
			{
				if(cloth && (skin != false))
				{
					break;
				}
				if(!cloth && sendmates[i].name.Contains(materialName))
				{
					cloth = true;
				}
				else if(!skin && sendmates[i].name.Contains(skinMaterialName))
				{
					skin = true;
				}
			}
			if(!skin || !cloth)
			{
				ren.materials = sendmates;
				return;
			}
		}
		ren.materials = sendmates;
		colorSetFlg = true;
	}
}

public class VisitorClothesSetUp : MonoBehaviour {

	private GameObject model;
	private ML_PanelManager m_PanelManager;
	private ClothesSetUp avatarSetUp;
	private AnimalSetUp animalSetUp;
	private ClothesDataIndex index;
	private AvatarModelData data;
	private AvatarDataUtil util;
	private Transform weaponJoint;
	private GameObject nowWeapon;
	private WeaponDataIndex weaponDataIndex;
	//ロダー・システム
	private MakesBundleLoader myLoder;
	/// <summary>
	/// Stepped once per frame by Update while set; MoveNext's result is ignored, so it is stepped
	/// until ViewFinish clears it.
	/// </summary>
	public System.Collections.IEnumerator updater = null;

	private void Update()
	{
		if(updater != null)
		{
			updater.MoveNext();
		}
	}

	public void Init(SummaryStatusParam param, System.Action<GameObject> onFinish)
	{
		if(null == m_PanelManager)
		{
			m_PanelManager = GetComponent<ML_PanelManager>();
		}
		SetPatam(param);
		// Character class below 210 builds an avatar, 210 and above an animal; ViewFinish splits
		// on the same threshold using data.avatarParam.userDataCache.
		if(210 > param.AvatarAI.character_class)
		{
			InitAvatar(onFinish);
		}
		else
		{
			InitAnimal(onFinish);
		}
	}

	public void InitAvatar(System.Action<GameObject> onFinish)
	{
		if(avatarSetUp == null)
		{
			avatarSetUp = new ClothesSetUp();
		}
		// Runs when the builder finishes: shows its model on panel 0, then hands it to onFinish.
		System.Action<string> famFinish = (string id) =>
		{
			model = avatarSetUp.myModel;
			ViewModel(model);
			onFinish.Invoke(model);
		};
		avatarSetUp.Init(data, famFinish);
		// Set after Init so Update steps the builder's loader from then on.
		updater = avatarSetUp.assetBundleLoader;
	}

	public void InitAnimal(System.Action<GameObject> onFinish)
	{
		if(animalSetUp == null)
		{
			animalSetUp = new AnimalSetUp();
		}
		System.Action<string> famFinish = (string id) =>
		{
			model = animalSetUp.myModel;
			ViewModel(model);
			onFinish.Invoke(model);
		};
		animalSetUp.Init(data, famFinish);
		updater = animalSetUp.assetBundleLoader;
	}
	
	/// <summary>
	/// Needs a prior Init: it reads data and destroys the builder matching the character class,
	/// then clears model, data and updater so Update stops stepping.
	/// </summary>
	public void ViewFinish()
	{
		m_PanelManager.HidePanel(0);
		if(210 > data.avatarParam.userDataCache.character_class)
		{
			avatarSetUp.AssemblerDestroy();
			avatarSetUp = null;
		}
		else
		{
			animalSetUp.AssemblerDestroy();
			animalSetUp = null;
		}
		Destroy(model);
		model = null;
		data = null;
		updater = null;
	}

	/// <summary>
	/// Builds a fresh AvatarModelData from the summary on each call, initialising AvatarDataUtil
	/// indexes once. Equipment ids of 0 or less mean an empty slot and are skipped. The other
	/// accessory is read before the body check, so a body of 100 or more, which returns early,
	/// keeps only that accessory and has no hair, face or clothes.
	/// </summary>
	public void SetPatam(SummaryStatusParam param)
	{
		if(util == null)
		{
			util = AvatarDataUtil.Instance;
			util.IndexInit();
		}
		if(index == null)
		{
			index = util.clothesDataIndex;
		}
		data = new AvatarModelData();
		NR_parts_user_character userData = param.UserCharacter;
		data.id = userData.user_character_id.ToString();
		data.name = userData.name;
		data.avatarParam = new AssembleAvatarParam();
		data.avatarParam.SetData(param.AvatarAI, param);
		data.summaryStatusParam = param;
		if(data.modelData == null)
		{
			data.modelData = new AvatarModelStatus();
		}
		AvatarModelStatus status = data.modelData;
		status.baseModelType = ((SysDef.AVATAR_BODY_TYPE)userData.body).ToString();
		status.skinColorCode = ((AvatarDataUtil.SKIN_COLOR_CODE)userData.body_color).ToString();
		status.accDataList = new Dictionary<int, NR_parts_mst_character_armor>();
		if( 0 < userData.user_other_id)
		{
			status.accDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.ETC] = GetData(userData.user_other_id ,param.UserCaracterArmor);
		}
		if(userData.body >= 100)
		{
			return;
		}
		// 髪型、髪色、顔のを取得
		status.hairData = util.hairDataIndex.GetData(userData.hair, status.baseModelType);
		status.hairColor = util.ColorConvarter(userData.hair_color);
		status.faceData = util.faceDataIndex.GetData(userData.face, status.baseModelType);
		// 服４セット、アクセサリー3つセットを取得
		status.clothesDataList = new Dictionary<int, ClothesData>();
		if( 0 < userData.user_head_id)
		{
			status.clothesDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.HEAD] = GetData(userData.user_head_id ,userData.body, param.UserCaracterArmor);
		}
		if( 0 < userData.user_upper_body_id)
		{
			status.clothesDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.UPPER] = GetData(userData.user_upper_body_id ,userData.body, param.UserCaracterArmor);
		}
		if( 0 < userData.user_hand_id)
		{
			status.clothesDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.ARM] = GetData(userData.user_hand_id ,userData.body, param.UserCaracterArmor);
		}
		if( 0 < userData.user_lower_body_id)
		{
			status.clothesDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.LOWER] = GetData(userData.user_lower_body_id ,userData.body, param.UserCaracterArmor);
		}
		if( 0 < userData.user_foot_id)
		{
			status.clothesDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.LEG] = GetData(userData.user_foot_id ,userData.body, param.UserCaracterArmor);
		}
		if( 0 < userData.user_face_accessory_id)
		{
			status.accDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.F_ACCESSORY] = GetData(userData.user_face_accessory_id ,param.UserCaracterArmor);
		}
		if( 0 < userData.user_upper_accessory_id)
		{
			status.accDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.U_ACCESSORY] = GetData(userData.user_upper_accessory_id ,param.UserCaracterArmor);
		}
		if( 0 < userData.user_lower_accessory_id)
		{
			status.accDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.L_ACCESSORY] = GetData(userData.user_lower_accessory_id ,param.UserCaracterArmor);
		}
	}

	/// <summary>
	/// Linear search returning the first weapon with this id, or null.
	/// </summary>
	public NR_parts_user_character_weapon GetData (long id, NR_parts_user_character_weapon[] weapons)
	{
		NR_parts_user_character_weapon weapon = null;
		int max = weapons.Length;
		for(int i = 0 ; i < max ; i++)
		{
			if(id.Equals(weapons[i].user_character_weapon_id))
			{
				weapon = weapons[i];
				break;
			}
		}
		return weapon;
	}

	/// <summary>
	/// Finds the armor by id, then takes the model entry for the body code: 3 model_ab, 1 model_ag,
	/// 4 model_aj, 2 model_al, 5 model_am; other codes leave an empty url. Returns null when no
	/// armor matches.
	/// </summary>
	public ClothesData GetData (long id, int body, NR_parts_user_character_armor[] armors)
	{
		NR_parts_user_character_armor dummyArmor = null;
		int max = armors.Length;
		for(int i = 0 ; i < max ; i++)
		{
			if(id.Equals(armors[i].user_character_armor_id))
			{
				dummyArmor = armors[i];
				break;
			}
		}
		string bodyType = ((MLConstantEnum.AVATAR_BODY_TYPE)body).ToString();
		string url = string.Empty;
		if(dummyArmor != null)
		{
			switch(body)
			{
			case 3:
				url = dummyArmor.master_data.model_ab;
				break;
			case 1:
				url = dummyArmor.master_data.model_ag;
				break;
			case 4:
				url = dummyArmor.master_data.model_aj;
				break;
			case 2:
				url = dummyArmor.master_data.model_al;
				break;
			case 5:
				url = dummyArmor.master_data.model_am;
				break;
			}
		}

		ClothesData dummyData = (dummyArmor != null) ? index.GetData(url, dummyArmor.master_data, bodyType) : null;
		return dummyData;
	}
	
	/// <summary>
	/// Returns the master data of the first armor with this id, or null; the accessory entries in
	/// SetPatam come from here.
	/// </summary>
	public NR_parts_mst_character_armor GetData (long id, NR_parts_user_character_armor[] armors)
	{
		foreach(NR_parts_user_character_armor dummy in armors)
		{
			if(dummy.user_character_armor_id.Equals(id))
			{
				return dummy.master_data;
			}
		}
		return null;
	}

	/// <summary>
	/// Wraps the model in ModelViewData with the ADULT_CENTER view point and passes it to panel 0
	/// through m_ExData.
	/// </summary>
	private void ViewModel(GameObject obj)
	{
		ModelViewData visitorData = new ModelViewData(obj.transform, true, ModelViewData.VIEW_POINT.ADULT_CENTER);
		ML_UIPanelBase nowPanel = m_PanelManager.ShowPanel(0, false);
		nowPanel.m_ExData = visitorData;
	}
	
	/// <summary>
	/// Plays the idle clip, or a weapon idle clip once a weapon model has been loaded at the weapon
	/// joint. An empty id or an id without master data falls back to the "XX" idle clip. The joint
	/// is looked up once and then reused.
	/// </summary>
	public void ChangeAnimation(string weaponID = "")
	{
		if(null == weaponJoint)
		{
			weaponJoint = AvatarAssemblerAPI.GetJoint(model.transform);
		}
		string weaponName = string.Empty;
		if(!string.IsNullOrEmpty(weaponID))
		{
			NR_parts_mst_character_weapon weaponData = Global.param.master.GetMstCharacterWeaponData(weaponID, false);
			if(weaponData != null)
			{
				weaponName = weaponData.model;
			}
		}
		if(string.IsNullOrEmpty(weaponName))
		{
			AnimationClip dummyClip = AvatarAssemblerAPI.GetPlayAnimation(model.animation, AvatarAssemblerAPI.AnimationType._wait, "XX");
			AvatarAssemblerAPI.PlayAnimation(model, dummyClip.name);
		}
		else
		{
			AvatarAssemblerAPI.GetWeapon(model,weaponJoint , weaponName, () =>
			{
				AnimationClip dummyClip = AvatarAssemblerAPI.GetPlayAnimation(model.animation, AvatarAssemblerAPI.AnimationType._weaponwait, weaponName);
				AvatarAssemblerAPI.PlayAnimation(model, dummyClip.name);
			});
		}
	}
	
	/// <summary>
	/// Plays the weapon idle clip for weaponName through the model's Animation component, and does
	/// nothing when no clip is found.
	/// </summary>
	private void WeaponAnimation(string weaponName = "XX")
	{
		AnimationClip  dummyClip = AvatarAssemblerAPI.GetPlayAnimation(model.animation, AvatarAssemblerAPI.AnimationType._weaponwait, weaponName);
		if(null != dummyClip)
		{
			model.animation.Play(dummyClip.name);
		}
	}

}
