/*
 * Builds and serves the shared avatar data: it fills the part indexes from Resources sheet assets,
 * either at once through IndexInit or through IndexInit_Async, which moves the SetEntity parsing
 * into a coroutine. Lookups that read those indexes need one of the two to have run first. User
 * character records from Global.param.user become AvatarModelData entries in the avatar index,
 * with parts resolved per slot and photos kept in local files. Battle status is built as a
 * CHARADATA_AI: equipment stats add up in param, AddSkillParam rebuilds cparam from param with
 * percent skills, and weapon and unarmed bonuses then go onto cparam, so the call order in
 * GetWorkStatus and SelectWeapon shapes the result. It also keeps caches of unequipped weapons and
 * armor, which AddEquipData and RemoveEquipData keep in step and DeleteEquipChath drops, and it
 * builds animation keys, bone paths and asset folders from fixed string pieces.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CielaSpike;

/// <summary>
/// アバター関連のユーティリティ
/// パーツ情報の管理など
/// </summary>
public class AvatarDataUtil : AssembleyUtil
{
	private static AvatarDataUtil instance = null;

	/// <summary>
	/// Creates the shared instance on first access and returns that same object afterwards; the
	/// indexes, the body prefab cache and the equipment caches all live on it.
	/// </summary>
	public static AvatarDataUtil Instance{
		get{
			if(instance == null){
				instance = new AvatarDataUtil();
			}
			return instance;
		}
	}

	//----------------------------------------------DataIndex
	private AvatarDataIndex avatarIndex;

	public WeaponDataIndex weaponDataIndex;

	public ClothesDataIndex clothesDataIndex;

	//AvatarSkinData
	public SkinDataIndex avatarSkinDataIndex;

	public HairDataIndex hairDataIndex;

	public FaceDataIndex faceDataIndex;

	//AnimalSkinData
	public SkinDataIndex animalskinDataIndex;

	//PARTS_DATA
	private ClothesModelIndex clothesModelIndex;

	//XMLRead efficient 
	private Entity_clothesData clothesDataEntity;
	/// <summary>
	/// Assets loaded by IndexInit_Async and held in fields until initAsync has read their first
	/// sheets and unloaded them.
	/// </summary>
	private Entity_clothesModelData modelEntity;
	private Entity_HairData hairDataEntity;
	private Entity_faceData faceDataEntity;
	private Entity_SkinData avatarSkinDataEntity;
	private Entity_AnimalSkinData skinDataEntity;

	//----------------------------------------------ANIMATION_DATA
	private Dictionary<string, MonsterAnimationData> animalAnimationData;

	//----------------------------------------------ANIMATION_DATA
	private bool initFlg = false;

	private List<string> loadEndQueue;

	/// <summary>
	/// 初期化
	/// </summary>
	public void IndexInit()
	{
		// Later calls do nothing once the flag is set. The flag is set before any asset is read,
		// and IndexInit_Async sets the same flag, so whichever initializer runs first is the one
		// that builds the indexes.
		if(initFlg){
			return;
		}
		initFlg = true;
		// Takes the avatar index from AvatarAssemblerAPI; LoadAllUserData, LoadUserData and the
		// photo methods read and write their entries through this field.
		avatarIndex = AvatarAssemblerAPI.AvatarsDatas;

		//----------------------------------------------
		weaponDataIndex = new WeaponDataIndex();

		//----------------------------------------------
		clothesDataIndex = new ClothesDataIndex();
		ClothesModelIndex tmpClothesIndex = new ClothesModelIndex();

		Entity_clothesData tmpClothesDataEntity = Resources.Load (RESOCES_DATA_PATH + "PartData/ClothesData", typeof(Entity_clothesData)) as Entity_clothesData;
		Entity_clothesModelData tmpClothesModelEntity = Resources.Load(RESOCES_DATA_PATH+"PartData/ClothesModelData",typeof(Entity_clothesModelData)) as Entity_clothesModelData;
		// Each sheet asset holds its rows in sheets[0].list. SetEntity builds the index from those
		// rows, and the clothes index also receives the model rows and the ClothesModelIndex to
		// fill.
		clothesDataIndex.SetEntity(tmpClothesDataEntity.sheets[0].list, tmpClothesModelEntity.sheets[0].list, tmpClothesIndex);
		// Only the model asset is unloaded at this step; the clothes data asset stays loaded.
		Resources.UnloadAsset(tmpClothesModelEntity);

		//----------------------------------------------
		hairDataIndex = new HairDataIndex();
		Entity_HairData tmpHairDataEntity = Resources.Load<Entity_HairData> (RESOCES_DATA_PATH+"PartData/AvatarHairData");
		// Hair and face are indexed only when their asset loads; if the asset is missing, the
		// index is left as constructed instead of throwing.
		if (null != tmpHairDataEntity && hairDataIndex != null)
		{
			hairDataIndex.SetEntity(tmpHairDataEntity.sheets[0].list);
			Resources.UnloadAsset(tmpHairDataEntity);
		}

		//----------------------------------------------
		faceDataIndex = new FaceDataIndex();
		Entity_faceData tmpFaceDataEntity = Resources.Load<Entity_faceData> (RESOCES_DATA_PATH+"PartData/AvatarFaceData");
		if (null != tmpFaceDataEntity && faceDataIndex != null)
		{
			faceDataIndex.SetEntity(tmpFaceDataEntity.sheets[0].list);
			Resources.UnloadAsset(tmpFaceDataEntity);
		}

		//----------------------------------------------
		avatarSkinDataIndex = new SkinDataIndex();
		Entity_SkinData tmpAvatarSkinDataEntity = Resources.Load<Entity_SkinData> (RESOCES_DATA_PATH+"PartData/AvatarSkinData");
		avatarSkinDataIndex.SetEntity(tmpAvatarSkinDataEntity.sheets[0].list);
		Resources.UnloadAsset(tmpAvatarSkinDataEntity);

		//----------------------------------------------
		animalskinDataIndex = new SkinDataIndex();
		Entity_AnimalSkinData tmpskinDataEntity = Resources.Load<Entity_AnimalSkinData>(RESOCES_DATA_PATH+"PartData/AnimalSkinData");
		// Animal skins go through SetAnimalEntity into a second SkinDataIndex that is kept apart
		// from the avatar skin index.
		animalskinDataIndex.SetAnimalEntity(tmpskinDataEntity.sheets[0].list);
		Resources.UnloadAsset(tmpskinDataEntity);

		// The animal animation table is read here from its text asset, so GetNoHumanAnimationData
		// and the attack lookups work once either initializer has run.
		animalAnimationData = GetNoHumanAnimation();
	}


	/// <summary>
	/// 初期化処理（非同期で大丈夫なデータだけ同期する）
	/// </summary>
	/// <param name="collback">コールバック.</param>
	public void IndexInit_Async(Action collback){
		// An index that is already built calls back at once.
		if (initFlg)
		{
			collback();
			return;
		}
		// The flag is set before the coroutine is queued, so a second call made while initAsync is
		// still running takes the early branch and calls back at once, before the indexes are
		// filled.
		initFlg = true;
		avatarIndex = AvatarAssemblerAPI.AvatarsDatas;

		//----------------------------------------------
		weaponDataIndex = new WeaponDataIndex();

		//----------------------------------------------
		clothesDataIndex = new ClothesDataIndex();
		clothesModelIndex = new ClothesModelIndex();

		// Every Resources.Load stays on the calling thread; only the SetEntity parsing moves into
		// initAsync. The fields hold the loaded assets so the coroutine can reach them.
		clothesDataEntity = Resources.Load (RESOCES_DATA_PATH + "PartData/ClothesData", typeof(Entity_clothesData)) as Entity_clothesData;
		modelEntity = Resources.Load(RESOCES_DATA_PATH+"PartData/ClothesModelData",typeof(Entity_clothesModelData)) as Entity_clothesModelData;

		//----------------------------------------------
		hairDataIndex = new HairDataIndex();
		hairDataEntity = Resources.Load<Entity_HairData> (RESOCES_DATA_PATH+"PartData/AvatarHairData");

		//----------------------------------------------
		faceDataIndex = new FaceDataIndex();
		faceDataEntity = Resources.Load<Entity_faceData> (RESOCES_DATA_PATH+"PartData/AvatarFaceData");

		//----------------------------------------------
		avatarSkinDataIndex = new SkinDataIndex();
		avatarSkinDataEntity = Resources.Load<Entity_SkinData> (RESOCES_DATA_PATH+"PartData/AvatarSkinData");

		//----------------------------------------------
		animalskinDataIndex = new SkinDataIndex();
		skinDataEntity = Resources.Load<Entity_AnimalSkinData>(RESOCES_DATA_PATH+"PartData/AnimalSkinData");

		// The animation table is still parsed synchronously here, not in the coroutine.
		animalAnimationData = GetNoHumanAnimation();

		// collback runs from inside initAsync after the indexes are built, not when this method
		// returns.
		Battle2Save.m_save.StartAsync(initAsync(collback));
	}

	/// <summary>
	/// 非同期での初期化.
	/// </summary>
	/// <returns>The async.</returns>
	/// <param name="collback">Collback.</param>
	IEnumerator initAsync(Action collback){
		// All index building happens before the jump; none of these steps calls Resources.
		clothesDataIndex.SetEntity(clothesDataEntity.sheets[0].list, modelEntity.sheets[0].list, clothesModelIndex);
		hairDataIndex.SetEntity(hairDataEntity.sheets[0].list);
		faceDataIndex.SetEntity(faceDataEntity.sheets[0].list);
		animalskinDataIndex.SetAnimalEntity(skinDataEntity.sheets[0].list);
		avatarSkinDataIndex.SetEntity(avatarSkinDataEntity.sheets[0].list);

		// Ninja.JumpToUnity moves the rest of the coroutine onto Unity's main thread, where
		// Resources.UnloadAsset and the caller's callback run.
		yield return Ninja.JumpToUnity;

		// Assets are unloaded only after every SetEntity above has finished reading their rows.
		Resources.UnloadAsset(modelEntity);
		Resources.UnloadAsset(hairDataEntity);
		Resources.UnloadAsset(faceDataEntity);
		Resources.UnloadAsset(avatarSkinDataEntity);
		Resources.UnloadAsset(skinDataEntity);

		collback();
		// After the callback, the coroutine jumps back off the main thread and ends.
		yield return Ninja.JumpBack;
		yield return null;
	}


	/// <summary>
	/// DataIndexのストレージキャッシュをクリアする
	/// </summary>
	public void IndexClean()
	{
		// Clears only each index's loadedStrage cache. The parsed index data and the init flag
		// stay, so nothing has to be rebuilt. An initializer must have run first, or these fields
		// are null and the call throws.
		weaponDataIndex.loadedStrage.Clear();
		clothesDataIndex.loadedStrage.Clear();
		hairDataIndex.loadedStrage.Clear();
		faceDataIndex.loadedStrage.Clear();
		animalskinDataIndex.loadedStrage.Clear();
		avatarSkinDataIndex.loadedStrage.Clear();
	}

	//----------------------------------------------
	public Dictionary<string,MonsterAnimationData> GetNoHumanAnimation(bool isMonster = false)
	{
		// Parses a comma-separated text asset into a table keyed by animation id, with one detail
		// per line. Lines that share an id are merged: the first line creates the
		// MonsterAnimationData and later lines add details to it. isMonster picks the monster file
		// instead of the animal one and changes the column at which a detail is stored.
		Dictionary<string,MonsterAnimationData> a_ret = new Dictionary<string, MonsterAnimationData>();

		TextAsset tmpfile = null;
		if(isMonster){
			tmpfile = Resources.Load("Prefabs/Common/MonsterDetail/Animationdetail") as TextAsset;
		}else{
			tmpfile = Resources.Load("Prefabs/Common/AnimalDetail/Animationdetail") as TextAsset;
		}

		// Lines are split on '\n' only, and blank lines are skipped. A non-empty line always
		// yields column 0, so tmpAnimationCode is set before any later column uses it.
		string[] filearry = tmpfile.text.Split('\n');
		for(int i = 0,max = filearry.Length;i<max;i++){
			if(string.IsNullOrEmpty(filearry[i]))continue;
			string[] animtionarry = filearry[i].Split(',');

			int aimax = animtionarry.Length;
			MonsterAnimationData tmpAnimationCode = null;
			MonsterAnimationDeteil tmpAnimationDetail = null;
			for(int j=0;j<aimax;j++){
				float tmpVal = 0;
				// The column index is cast to AnimationDatarColumn, so the column order in the
				// file must match that enum. Columns past useCamera match no case and are ignored.
				switch((AnimationDatarColumn)j){
				case AnimationDatarColumn.animationId:
					if(a_ret.ContainsKey(animtionarry[j])){
						tmpAnimationCode = a_ret[animtionarry[j]];
					}else{
						tmpAnimationCode = new MonsterAnimationData();
						a_ret[animtionarry[j]] = tmpAnimationCode;
					}
					tmpAnimationCode.animationId = animtionarry[j];
					// A fresh detail is made for each line, so frame values from one line never
					// carry into another.
					tmpAnimationDetail = new MonsterAnimationDeteil();
					break;
				case AnimationDatarColumn.animationHelper:
					tmpAnimationDetail.helperName = animtionarry[j];
					break;
				case AnimationDatarColumn.effectFrame:
					// float.TryParse leaves tmpVal at 0 when the text does not parse, so a bad
					// frame value becomes 0 instead of an error.
					float.TryParse(animtionarry[j], out tmpVal);
					tmpAnimationDetail.SetEffectFrame(tmpVal);
					break;
				case AnimationDatarColumn.hitFrame:
					float.TryParse(animtionarry[j], out tmpVal);
					tmpAnimationDetail.SetHitFrame(tmpVal);
					break;
				case AnimationDatarColumn.effectEndFrame:
					float.TryParse(animtionarry[j], out tmpVal);
					tmpAnimationDetail.SetEffectEndFrame(tmpVal);
					// In the animal file a detail is stored when the effect end column is read, so
					// five-column lines are enough. In the monster file nothing is stored here,
					// and a line must reach the camera column to be kept.
					if(!isMonster){
						tmpAnimationCode.deteils.Add(tmpAnimationDetail);
					}
					break;
				case AnimationDatarColumn.useCamera:
					tmpAnimationDetail.useCamera = animtionarry[j];
					tmpAnimationCode.deteils.Add(tmpAnimationDetail);
					break;
				}
			}
			// Sort runs after every line, so the entry is kept in order at each step, not only at
			// the end.
			tmpAnimationCode.Sort();
		}

		Resources.UnloadAsset (tmpfile);

		return a_ret;
	}

	public MonsterAnimationData GetNoHumanAnimationData(string modelType, string animationId)
	{
		// Keys take the form avatar_<modelType>_<animationId>: modelType "DG" with animationId
		// "wait" gives "avatar_DG_wait". A missing key returns null. The table must have been
		// loaded by an initializer first.
		string search = "avatar_" + modelType + "_" + animationId;
		if (animalAnimationData.ContainsKey(search))
		{
			return animalAnimationData[search];
		}
		return null;
	}

	public MonsterAnimationData GetNoHumanAttackAnimationData(string modelType, string weaponModel)
	{
		// AnimationType._attack.ToString() gives the member name "_attack", so weaponModel "W"
		// becomes "_attack_W_attack". After GetNoHumanAnimationData adds its prefix, modelType
		// "DG" looks up "avatar_DG__attack_W_attack", with a double underscore.
		string search = ((AvatarAssemblerAPI.AnimationType._attack).ToString()) + "_" + weaponModel + "_attack";
		return GetNoHumanAnimationData(modelType, search);
	}

	public MonsterAnimationData GetHumanAttackAnimationData(string modelType, string weaponModel)
	{
		// The first try uses the full weapon model code: model "abcde" on base "AG" gives
		// "avatar_AG_abcde_attack".
		string search = "avatar_" + modelType + "_" + weaponModel + "_attack";
		if (animalAnimationData.ContainsKey(search))
		{
			return animalAnimationData[search];
		}

		// もし取得できなかったら…？
		if (!string.IsNullOrEmpty(weaponModel))
		{
			// The fallback uses the two characters at index 3 and 4 of the code: "abcde" gives
			// "de" and the key "avatar_AG_de_attack". A non-empty code shorter than five
			// characters makes Substring throw.
			string wk_mid = weaponModel.Substring(3, 2);
			search = "avatar_" + modelType + "_" + wk_mid + "_attack";
			if (animalAnimationData.ContainsKey(search))
			{
				return animalAnimationData[search];
			}
		}
		return null;
	}

	public MonsterAnimationData GetHumanAttackAnimationData(string modelType, NR_parts_mst_character_weapon weapon)
	{
		// モデルコードが存在すれば
		string search = "avatar_" + modelType + "_" + weapon.model + "_attack";
		// Same two-step lookup as the string overload, with the code read from weapon.model, so
		// weapon must not be null.
		if (animalAnimationData.ContainsKey(search))
		{
			return animalAnimationData[search];
		}

		// もし取得できなかったら…？
		if (!string.IsNullOrEmpty(weapon.model))
		{
			string wk_mid = weapon.model.Substring(3, 2);
			search = "avatar_" + modelType + "_" + wk_mid + "_attack";
			if (animalAnimationData.ContainsKey(search))
			{
				return animalAnimationData[search];
			}
		}
		return null;
	}

	public void DestroyAssembler()
	{
		// Destroys the inherited loadr and clears the field, so repeat calls do nothing until it
		// is set again.
		if (null != loadr)
		{
			loadr.Destroy();
			loadr = null;
		}
	}

	/// <summary>
	/// ベースアバター取得
	/// </summary>
	/// <returns>The base model.</returns>
	/// <param name="s_body">S body type.</param>
	public void GetBaseModel(string s_body,Action<GameObject> collBack)
	{
		//body
		if (Enum.IsDefined(typeof(MLConstantEnum.AVATAR_BODY_TYPE), s_body))
		{
			// Enum.IsDefined with a string matches member names exactly, case included. Only a
			// member name of AVATAR_BODY_TYPE passes; any other text, numeric text included, calls
			// back with null straight away.
			int i_body = (int)Enum.Parse(typeof(MLConstantEnum.AVATAR_BODY_TYPE),s_body);
			GetBaseModel(i_body,collBack);
		}else{
			collBack(null);
		}
	}

	/// <summary>
	/// Base prefabs keyed by body value. An entry counts only while Unity does not report the
	/// object as null, so a destroyed object is loaded again.
	/// </summary>
	private Dictionary<int ,GameObject> bodys = new Dictionary<int, GameObject>();

	/// <summary>
	/// ベースアバター取得
	/// </summary>
	/// <returns>The base model.</returns>
	/// <param name="i_body">I body type.</param>
	/// <param name="collBack">Coll back.</param>
	public void GetBaseModel (int i_body, Action<GameObject> collBack)
	{
		//body
		if (bodys.ContainsKey(i_body) && (null != bodys[i_body]))
		{
			// A cached prefab is handed back synchronously, inside this call. A fresh load calls
			// back later, after the animation bundle arrives.
			collBack(bodys[i_body]);
			return;
		}

		// The body value is turned back into its enum name, which names both the folder and the
		// prefab: a member named N loads RESOCES_DATA_PATH + "AvatarBase/N/N".
		string s_body = ((MLConstantEnum.AVATAR_BODY_TYPE)i_body).ToString();

		string path = RESOCES_DATA_PATH + AVATAR_BASE_FOLDER + s_body + "/" + s_body;
		GameObject reObj = Resources.Load(path, typeof(GameObject)) as GameObject;
		// The prefab is cached before its clips are added. A call made while the request is
		// pending gets the prefab at once, possibly still without clips.
		bodys[i_body] = reObj;

		//Animation
		string searchWord = ANIMAION_PATH + s_body;

		//同じものは何回もロードしない
		LoderInstance.RequestOneModel(SysDef.ModelType.AVATAR,searchWord,new MakesBundleLoader.onFinish((UnityEngine.Object obj) => {
			// Clips from the bundle's Animation are copied onto the loaded prefab itself, so every
			// later user of this cached prefab sees them.
			GameObject _obj = (GameObject)obj;
			if(null == reObj.animation)
			{
				reObj.AddComponent<Animation>();
			}
			Animation animation = reObj.animation;
			foreach (AnimationState state in _obj.animation) {
				var part_name = state.clip.name;
				// Clip names lose their "avatar_<body>_" prefix: with body N, "avatar_N_run" is
				// added under the key "run". Replace removes every occurrence of the prefix, not
				// only a leading one.
				var replace_str = "avatar" + "_" + s_body + "_";	
				var key = part_name.Replace(replace_str,string.Empty);
				animation.AddClip(state.clip,key);
			}
			// playAutomatically is turned off so that instances do not start a clip on their own.
			animation.playAutomatically = false;
			collBack(reObj);
		}));
	}

	/// <summary>
	/// アバターメッシュのルートボーンの名前を確定させる
	/// </summary>
	/// <returns>The avatar mesh root.</returns>
	/// <param name="avatarBaseType">Avatar base type.</param>
	public string GetAvatarMeshRoot(string avatarBaseType)
	{
		// For avatarBaseType "AG" this gives "Avatar_Root_0000/root_AG/AG_all_X_0000".
		string outRoot = MESH_ROOT_PASHav1 + avatarBaseType + "/" +avatarBaseType + MESH_ROOT_PATHav2;
		return outRoot;
	}

	/// <summary>
	/// アニマルメッシュのルートボーンの名前を確定させる
	/// </summary>
	/// <returns>The animal mesh root.</returns>
	/// <param name="animalBaseType">Animal base type.</param>
	public string GetAnimalMeshRoot(string animalBaseType)
	{
		// For "DG" this gives "Animal_Root_0000/root_DG/DG_all_X_0000/DG_bdy_L0_0000"; the avatar
		// suffix field is reused for the middle segment.
		string outRoot = MESH_ROOT_PASHan1 + animalBaseType + "/" +
			animalBaseType + MESH_ROOT_PATHav2 + "/" + animalBaseType + MESH_ROOT_PATHan3;
		return outRoot;
	}

	/// <summary>
	/// 髪メッシュのルートボーンの名前を確定される
	/// </summary>
	/// <returns>The hair mesh root.</returns>
	/// <param name="avatarBaseType">Avatar base type.</param>
	/// <param name="modelName">Model name.</param>
	public string GetHairMeshRoot(string avatarBaseType,string modelName)
	{
		// Hair sits directly under the root object: "AG" with modelName "m" gives
		// "Avatar_Root_0000/root_AG/m".
		string outRoot = MESH_ROOT_PASHav1 + avatarBaseType+ "/" + modelName;
		return outRoot;
	}

	/// <summary>
	/// 同じセットの装備データ一覧を取得
	/// </summary>
	/// <returns>セットの装備データ.</returns>
	/// <param name="clothesData">基準の装備データ.</param>
	public List<ClothesData> GetClothesSetDataList(ClothesData clothesData)
	{
		// The result always starts with the given item. Other pieces join only when setData is a
		// key of CLOTHES_SLOT_CODE_LIST, and the slot count for that code caps the list: code "H"
		// has three slots, so at most two more pieces are added. A code with no entry, such as
		// "X", returns the item alone.
		List<ClothesData> outList = new List<ClothesData>();
		NR_parts_mst_character_armor armorParam = clothesData.param;
		outList.Add(clothesData);

		if (CLOTHES_SLOT_CODE_LIST.ContainsKey(clothesData.setData))
		{
			List<ClothesData> datas = clothesDataIndex.datas;
			int max = datas.Count;
			string[] slots = CLOTHES_SLOT_CODE_LIST[clothesData.setData];
			int slotMax = slots.Length;
			for (int i = 0; i < max; i++)
			{
				// A set piece has a different clothesId but the same set number and base model
				// type. Pieces are taken in index order until the cap is reached.
				if (!datas[i].clothesId.Equals(clothesData.clothesId)
					&& datas[i].clothesSetNo.Equals(clothesData.clothesSetNo)
					&& datas[i].baseModelType.Equals(clothesData.baseModelType))
				{
					NR_parts_user_character_armor noUserArmor = null;
					// Each piece is built with the armor master param of the given item, not its
					// own, and with no user armor.
					outList.Add(clothesDataIndex.GetData(datas[i].clothesId, armorParam, datas[i].baseModelType, noUserArmor));
					if (slotMax <= outList.Count)
					{
						break;
					}
				}
			}
		}
		return outList;
	}

	/// <summary>
	/// スロットに含まれるアーマー種別の一覧を取得
	/// </summary>
	/// <returns>アーマー種別のビット値一覧.</returns>
	/// <param name="slot">スロット.</param>
	public List<int> GetArmorTypeList(int slot)
	{
		// Tests powers of two from 1 to 64. The check runs after bit is raised, so the pass that
		// computes 64 still tests it, and then the loop ends. Bits 128 and 256 are not tested.
		// Slot 10 gives [2, 8]; slot 24 gives [8, 16].
		List<int> outList = new List<int>();
		float count = 0f;
		float bit = 0f;
		while (bit < 64f)
		{
			bit = Mathf.Pow(2f, count);
			if (CheckBitFlg(slot, (int)bit))
			{
				outList.Add((int)bit);
			}
			count++;
		}
		return outList;
	}

	/// <summary>
	/// 装備データのモデル情報一覧を取得
	/// </summary>
	/// <returns>モデル情報一覧.</returns>
	/// <param name="clothesData">装備データ.</param>
	public List<ClothesModelData> GetClothesModelDataList(ClothesData clothesData)
	{
		// Keeps the order of clothesData.parts and drops any part name the model index does not
		// hold, so the result can be shorter than parts.
		List<ClothesModelData> outList = new List<ClothesModelData>();
		ClothesModelIndex modelIndex = clothesDataIndex.clothesModelIndex;
		for (int i = 0, max = clothesData.parts.Length; i < max; i++)
		{
			string partName = clothesData.parts[i];
			if (modelIndex.index.ContainsKey(partName))
			{
				ClothesModelData modelData = modelIndex.GetData(partName);
				outList.Add(modelData);
			}
		}
		return outList;
	}


	//非表示装備
	public Dictionary<int,string> EQUIP_ARMOR_ICONS = new Dictionary<int,string> ()
	{
		{
			1,
			"iEquipH02"
		},
		{
			2,
			"iEquipH00"
		},
		{
			4,
			"iEquipH03"
		},
		{
			8,
			"iEquipH01"
		},
		{
			16,
			"iEquipH04"
		},
		{
			32,
			"iEquipH05"
		},
		{
			64,
			"iEquipH06"
		},
		{
			128,
			"iEquipH07"
		},
		{
			256,
			"iEquipH08"
		},
		{
			10,
			"iEquipH00"
		},
		{
			24,
			"iEquipH01"
		},
	};


	/// <summary>
	/// 関連ボーンの名前を確定させる
	/// </summary>
	public string AVATAR_BONE_ROOT = "Avatar_Root_0000/Bip_";
	/// <summary>
	/// One path per base model, in the same order as BASE_MODEL_TYPE_CODE (AG, AL, AB, AJ, AM), so
	/// a value of that enum used as an index picks the matching skeleton. Each path ends at the
	/// left-hand helper bone Bhlp_Ha_b.
	/// </summary>
	public string[] AVATAR_BONE_HANDS_L = { 
		"Avatar_Root_0000/Bip_AG/Bip_AG Pelvis/Bip_AG Spine/Bip_AG Spine1/Bip_AG Neck/Bip_AG L Clavicle/Bip_AG L UpperArm/Bip_AG L Forearm/Bip_AG L Hand/Bhlp_Ha_b",
		"Avatar_Root_0000/Bip_AL/Bip_AL Pelvis/Bip_AL Spine/Bip_AL Spine1/Bip_AL Neck/Bip_AL L Clavicle/Bip_AL L UpperArm/Bip_AL L Forearm/Bip_AL L Hand/Bhlp_Ha_b",
		"Avatar_Root_0000/Bip_AB/Bip_AB Pelvis/Bip_AB Spine/Bip_AB Spine1/Bip_AB Neck/Bip_AB L Clavicle/Bip_AB L UpperArm/Bip_AB L Forearm/Bip_AB L Hand/Bhlp_Ha_b",
		"Avatar_Root_0000/Bip_AJ/Bip_AJ Pelvis/Bip_AJ Spine/Bip_AJ Spine1/Bip_AJ Neck/Bip_AJ L Clavicle/Bip_AJ L UpperArm/Bip_AJ L Forearm/Bip_AJ L Hand/Bhlp_Ha_b",
		"Avatar_Root_0000/Bip_AM/Bip_AM Pelvis/Bip_AM Spine/Bip_AM Spine1/Bip_AM Neck/Bip_AM L Clavicle/Bip_AM L UpperArm/Bip_AM L Forearm/Bip_AM L Hand/Bhlp_Ha_b"
	};
	/// <summary>
	/// Right-hand counterpart in the same order, with each path ending at Bhlp_Ha_a.
	/// </summary>
	private string[] AVATAR_BONE_HANDS_R = { 
		"Avatar_Root_0000/Bip_AG/Bip_AG Pelvis/Bip_AG Spine/Bip_AG Spine1/Bip_AG Neck/Bip_AG R Clavicle/Bip_AG R UpperArm/Bip_AG R Forearm/Bip_AG R Hand/Bhlp_Ha_a",
		"Avatar_Root_0000/Bip_AL/Bip_AL Pelvis/Bip_AL Spine/Bip_AL Spine1/Bip_AL Neck/Bip_AL R Clavicle/Bip_AL R UpperArm/Bip_AL R Forearm/Bip_AL R Hand/Bhlp_Ha_a",
		"Avatar_Root_0000/Bip_AB/Bip_AB Pelvis/Bip_AB Spine/Bip_AB Spine1/Bip_AB Neck/Bip_AB R Clavicle/Bip_AB R UpperArm/Bip_AB R Forearm/Bip_AB R Hand/Bhlp_Ha_a",
		"Avatar_Root_0000/Bip_AJ/Bip_AJ Pelvis/Bip_AJ Spine/Bip_AJ Spine1/Bip_AJ Neck/Bip_AJ R Clavicle/Bip_AJ R UpperArm/Bip_AJ R Forearm/Bip_AJ R Hand/Bhlp_Ha_a",
		"Avatar_Root_0000/Bip_AM/Bip_AM Pelvis/Bip_AM Spine/Bip_AM Spine1/Bip_AM Neck/Bip_AM R Clavicle/Bip_AM R UpperArm/Bip_AM R Forearm/Bip_AM R Hand/Bhlp_Ha_a"
	};
	public string AVATAR_BASE_FOLDER = "AvatarBase/";
	/// <summary>
	/// Pieces of the root paths built by GetAvatarMeshRoot, GetAnimalMeshRoot and GetHairMeshRoot.
	/// The avatar and animal prefixes differ only in the root object name.
	/// </summary>
	private string MESH_ROOT_PASHav1 = "Avatar_Root_0000/" + "root" + "_";
	private string MESH_ROOT_PATHav2 = "_all_X_0000";
	private string MESH_ROOT_PASHan1 = "Animal_Root_0000/root" + "_";
	private string MESH_ROOT_PATHan3 = "_bdy_L0_0000";

	/// <summary>
	/// GetAssetPath treats this code like a base model type and sends it to the avatar folder.
	/// </summary>
	public string COMMON_TYPE = "AA";
	/// <summary>
	/// Evaluates to "s1", the first SKIN_COLOR_CODE member.
	/// </summary>
	public string DEFAULT_SKIN =  SKIN_COLOR_CODE.s1.ToString();
	public string ALL = "all";

	/// <summary>
	/// Maps a set code name to the part codes that one set covers, and the array length caps the
	/// set size in GetClothesSetDataList. The part codes are CLOTHES_TYPE_CODE names.
	/// </summary>
	public Dictionary<string,string[]> CLOTHES_SLOT_CODE_LIST = new Dictionary<string, string[]>()
	{
		{ CLOTHES_SLOT_CODE.O.ToString() ,  new string[]{ "bdy","leg"} },
		{ CLOTHES_SLOT_CODE.H.ToString() ,  new string[]{ "hed","bdy","leg"} },
		{ CLOTHES_SLOT_CODE.A.ToString() ,  new string[]{ "hed","bdy","hnd","leg","fot"} },
		{ CLOTHES_SLOT_CODE.L.ToString() ,  new string[]{ "leg","fot"} },
		{ CLOTHES_SLOT_CODE.B.ToString() ,  new string[]{ "bdy","leg","fot"} },
		{ CLOTHES_SLOT_CODE.T.ToString() ,  new string[]{ "bdy","hnd"} },
		{ CLOTHES_SLOT_CODE.D.ToString() ,  new string[]{ "bdy","hnd","leg"} },
		{ CLOTHES_SLOT_CODE.F.ToString() ,  new string[]{ "bdy","hnd","leg","fot"} },
	};

	/// <summary>
	/// Folder pieces that GetAssetPath appends after the data type.
	/// </summary>
	public string AVATAR_PATH = "Avatar/";
	public string ANIMAL_PATH = "Animal/";
	public string WEAPON_PATH = "Weapon/";
	/// <summary>
	/// Prefix of the animation bundle name that GetBaseModel requests, so body N requests
	/// "avatar_N".
	/// </summary>
	public string ANIMAION_PATH = "avatar_";


	/// <summary>
	/// File name prefix for saved photos. The avatar id is appended directly, so id "123" gives
	/// "PhotoAvatar123".
	/// </summary>
	private string PHOTO_PATH = "PhotoAvatar";

	/// <summary>
	/// 装備、マテリアルの指定したFolderのパスを返します
	/// </summary>
	/// <param name="data_path">Data_path.</param>
	/// <param name="model_type">Model_type.</param>
	/// <param name="data_type">Data_type.</param>
	public string GetAssetPath(string data_path,string model_type,string data_type)
	{
		// Upper-cases the model type with the current culture, then picks a folder. Base model
		// names and "AA" go to Avatar/<TYPE>, animal names go to Animal/<TYPE>, and anything else
		// goes to Weapon/ with no type. Example: model_type "ag" gives LOAD_BUNDLE_PATH_DATA +
		// data_type + "Avatar/AG".
		TextInfo tInfo = CultureInfo.CurrentCulture.TextInfo;
		string wk_type = tInfo.ToUpper(model_type);
		string path = string.Empty;

		if(Enum.IsDefined(typeof(BASE_MODEL_TYPE_CODE),wk_type) || COMMON_TYPE.Equals(wk_type))
		{//avatar
			path = LOAD_BUNDLE_PATH_DATA + data_type + AVATAR_PATH + wk_type;
		}
		else if (Enum.IsDefined(typeof(BASE_ANIMAL_TYPE_CODE),wk_type))//animal
		{
			string aniStr = ANIMAL_PATH;
			// Animal materials come from the avatar folder tree, still keyed by the animal code.
			if(TYPE_MATERIAL.Equals(data_type))aniStr = AVATAR_PATH;
			path = LOAD_BUNDLE_PATH_DATA + data_type + aniStr + wk_type;
		}else{//その他weapon
			path = LOAD_BUNDLE_PATH_DATA + data_type + WEAPON_PATH;
		}

		return path;
	}

	/// <summary>
	/// マテリアルのフォルダ内から、指定されたカラーコードのマテリアルを探してくる処置　//マテリアルの命名規則にそって動作してい
	/// るので、命名規則が崩れると処置が動作しなくなる恐れ有り。
	/// </summary>
	/// <param name="inMaterialName">名前.</param>
	/// <param name="colorCode">カラーコード(CLOTHES_COLOR_CODE).</param>
	public string GetColorName(string inMaterialName,string colorCode)
	{
		// Overwrites the last colorCode.Length characters of the name with colorCode and
		// lowercases the result: "Mat_C0" with "c3" gives "mat_c3". An empty name or code returns
		// the input unchanged and not lowercased. The name must be at least as long as the code,
		// or Substring throws.
		string outMaterialName = inMaterialName;
		if(string.IsNullOrEmpty(inMaterialName) || string.IsNullOrEmpty(colorCode)) return outMaterialName;
		int cLen = colorCode.Length;
		outMaterialName = inMaterialName.Substring (0, inMaterialName.Length - cLen) + colorCode;
		return outMaterialName.ToLower();
	}

	/// <summary>
	/// ユーザーデータを上書き
	/// </summary>
	public void LoadAllUserData()
	{
		// avatarIndex may still be unset if no initializer has run, so it is fetched here;
		// CheckAndLoadAvatarData then runs IndexInit for the part indexes.
		if (null == avatarIndex)
		{
			avatarIndex = AvatarAssemblerAPI.AvatarsDatas;
		}

		Dictionary<long, NR_parts_user_character> tmpdatad = Global.param.user.user_character_list;
		// Avatar entries are keyed by the decimal string of the user character id, which is why
		// each long key is converted below.
		List<long> keys = new List<long>(tmpdatad.Keys);

		for (int i = 0, max = keys.Count;i<max;i++){
			string avatarid = keys[i].ToString();
			AvatarModelData a_modelData;
			// A new id gets a fresh entry, resolved parts and any saved photo. An id already
			// present is refreshed through UpdateAvatarData, which keeps the existing model and
			// photo.
			if (!avatarIndex.avatars.ContainsKey(avatarid))
			{
				a_modelData = new AvatarModelData();
				// The entry is registered before CheckAndLoadAvatarData, because that method looks
				// the entry up by id.
				avatarIndex.avatars[avatarid] = a_modelData;
				a_modelData.id = avatarid;
				a_modelData.name = tmpdatad[keys[i]].name;
				a_modelData.avatarParam = new AssembleAvatarParam();
				a_modelData.avatarParam.SetData(keys[i]);
				CheckAndLoadAvatarData(a_modelData.id);
				LoadPhoto(a_modelData.id);
			}
			else {
				UpdateAvatarData(tmpdatad[keys[i]]);
			}
		}
	}

	/// <summary>
	/// ユーザーデータを上書き
	/// </summary>
	public void LoadUserData(string s_key, bool modelTakeover = false)
	{
		long avatarid = 0;
		// A key that is not a long, or that has no user record, changes nothing.
		if (!long.TryParse(s_key, out avatarid))
		{
			return;
		}
		NR_parts_user_character data = Global.param.user.GetUserCharacterData(avatarid, false);
		if (null == data)
		{
			return;
		}
		// LoadUserData(data) replaces the whole entry, so with modelTakeover the old model and
		// base model are saved first and put back on the new entry. If there was no old entry,
		// both are set to null.
		if (modelTakeover)
		{
			GameObject _model = null;
			GameObject _modelBase = null;
			if (avatarIndex.avatars.ContainsKey(s_key))
			{
				_model = avatarIndex.avatars[s_key].model;
				if (null != avatarIndex.avatars[s_key].modelData)
				{
					_modelBase = avatarIndex.avatars[s_key].modelData.baseModel;
				}
			}
			LoadUserData(data);
			// The new entry and its modelData exist at this point because LoadUserData(data)
			// creates the entry and CheckAndLoadAvatarData creates modelData.
			avatarIndex.avatars[s_key].model = _model;
			avatarIndex.avatars[s_key].modelData.baseModel = _modelBase;
		}
		else
		{
			LoadUserData(data);
		}
	}
	public void LoadUserData(NR_parts_user_character avatar)
	{
		if (null == avatarIndex)
		{
			avatarIndex = AvatarAssemblerAPI.AvatarsDatas;
		}

		// Builds a new AvatarModelData and overwrites any entry for this id, which drops the old
		// model. A photo comes back only if LoadPhoto finds a saved one.
		string avatarid = avatar.user_character_id.ToString();
		AvatarModelData a_modelData = new AvatarModelData();
		avatarIndex.avatars[avatarid] = a_modelData;
		a_modelData.id = avatarid;
		a_modelData.name = avatar.name;
		a_modelData.avatarParam = new AssembleAvatarParam();
		a_modelData.avatarParam.SetData(avatar.user_character_id);
		CheckAndLoadAvatarData(a_modelData.id);
		LoadPhoto(a_modelData.id);
	}

	public AvatarModelData UpdateAvatarData(NR_parts_user_character avatar)
	{
		// Updates an existing entry only and returns null otherwise. The name and avatarParam are
		// replaced and the parts are resolved again, while the model, the modelData object and the
		// photo are kept.
		string avatarid = avatar.user_character_id.ToString();
		if(null == avatarIndex.avatars || !avatarIndex.avatars.ContainsKey(avatarid))
		{
			return null;
		}

		AvatarModelData a_modelData = avatarIndex.avatars[avatarid];
		a_modelData.name = avatar.name;
		a_modelData.avatarParam = new AssembleAvatarParam();
		a_modelData.avatarParam.SetData(avatar.user_character_id);
		CheckAndLoadAvatarData(avatarid);

		return a_modelData;
	}

	/// <summary>
	/// データのチェック
	/// </summary>
	private void CheckAndLoadAvatarData(string checkId)
	{
		//全ての装備確認
		IndexInit();

		// IndexInit does nothing once either initializer has set the flag. The entry must already
		// exist; its modelData is created on first use and filled in place afterwards.
		var a_instance = avatarIndex.avatars[checkId];
		//base
		if (null == a_instance.modelData)
		{
			a_instance.modelData = new AvatarModelStatus();
		}
		AvatarModelStatus modelSet = a_instance.modelData;
		// Reads the user record again through the id that SetData cached on avatarParam.
		NR_parts_user_character _tmpdata = Global.param.user.GetUserCharacterData(a_instance.avatarParam.userDataCache.id,true);
		// body
		modelSet.baseModelType	= ((SysDef.AVATAR_BODY_TYPE)_tmpdata.body).ToString();
		// body_color is used as the ordinal of SKIN_COLOR_CODE: 0 gives "s1" and 1 gives "s3". A
		// value outside the enum becomes its number as text.
		modelSet.skinColorCode	= ((SKIN_COLOR_CODE)_tmpdata.body_color).ToString();
		modelSet.accDataList	= new Dictionary<int,NR_parts_mst_character_armor>();
		// Each slot handled below gets its key written even when empty: id 0 stores null instead
		// of skipping the key.
		if (0 != _tmpdata.user_other_id)
		{
			modelSet.accDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.ETC] = Global.param.user.GetUserCharacterArmorData(_tmpdata.user_other_id, true).master_data;
		}
		else
		{
			modelSet.accDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.ETC] = null;
		}

		//動物は装備ないので
		if (_tmpdata.body >= 100)
		{
			// Bodies of 100 and above stop after the ETC slot. accDataList was just rebuilt, so
			// their face, upper and lower accessory keys are absent, while hair, face and
			// clothesDataList keep whatever an earlier pass set.
			return;
		}

		//Hair
		modelSet.hairData		= hairDataIndex.GetData(_tmpdata.hair,modelSet.baseModelType);
		// Hair and face are looked up together with the base model type name.
		modelSet.hairColor		= ColorConvarter(_tmpdata.hair_color);
		modelSet.faceData		= faceDataIndex.GetData(_tmpdata.face,modelSet.baseModelType);

		//ClothesData
		modelSet.clothesDataList = new Dictionary<int, ClothesData>();

		if (0 != _tmpdata.user_head_id)
		{
			// Clothes are looked up by user armor id and body value. clothesDataList is rebuilt on
			// each pass, so a slot emptied since the last pass becomes null.
			modelSet.clothesDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.HEAD]	= clothesDataIndex.GetData(_tmpdata.user_head_id,_tmpdata.body);
		}
		else
		{
			modelSet.clothesDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.HEAD] = null;
		}
		if (0 != _tmpdata.user_upper_body_id)
		{
			modelSet.clothesDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.UPPER] = clothesDataIndex.GetData(_tmpdata.user_upper_body_id, _tmpdata.body);
		}
		else
		{
			modelSet.clothesDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.UPPER] = null;
		}
		if (0 != _tmpdata.user_hand_id)
		{
			modelSet.clothesDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.ARM] = clothesDataIndex.GetData(_tmpdata.user_hand_id, _tmpdata.body);
		}
		else
		{
			modelSet.clothesDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.ARM] = null;
		}
		if (0 != _tmpdata.user_lower_body_id)
		{
			modelSet.clothesDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.LOWER] = clothesDataIndex.GetData(_tmpdata.user_lower_body_id, _tmpdata.body);
		}
		else
		{
			modelSet.clothesDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.LOWER] = null;
		}
		if (0 != _tmpdata.user_foot_id)
		{
			modelSet.clothesDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.LEG] = clothesDataIndex.GetData(_tmpdata.user_foot_id, _tmpdata.body);
		}
		else
		{
			modelSet.clothesDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.LEG] = null;
		}

		//FaceAcceData
		if (0 != _tmpdata.user_face_accessory_id)
		{
			// Accessories store the master_data of the user armor record directly, so
			// GetUserCharacterArmorData must find the id.
			modelSet.accDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.F_ACCESSORY] = Global.param.user.GetUserCharacterArmorData(_tmpdata.user_face_accessory_id, true).master_data;
		}
		else
		{
			modelSet.accDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.F_ACCESSORY] = null;
		}
		//UpperAcceData
		if (0 != _tmpdata.user_upper_accessory_id)
		{
			modelSet.accDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.U_ACCESSORY] = Global.param.user.GetUserCharacterArmorData(_tmpdata.user_upper_accessory_id, true).master_data;
		}
		else
		{
			modelSet.accDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.U_ACCESSORY] = null;
		}
		//LowerAcceData
		if (0 != _tmpdata.user_lower_accessory_id)
		{
			modelSet.accDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.L_ACCESSORY] = Global.param.user.GetUserCharacterArmorData(_tmpdata.user_lower_accessory_id, true).master_data;
		}
		else
		{
			modelSet.accDataList[(int)MLConstantEnum.ITEM_TYPE_ARMOR.L_ACCESSORY] = null;
		}
	}

	public void GetPhoto(string id, Action collback)
	{
		// An id that is not a long calls back at once with nothing captured.
		long l_id = 0;
		if (!Int64.TryParse(id, out l_id))
		{
			collback();
			return;
		}
		AvatarAssemblerAPI.LoadData(id, (GameObject obj) =>
			{
				SSController local_SSController = GetSSController;
				// The loaded model is detached, moved to POINT_ZEOR, raised by PHOT_STUDIO_POINT
				// on the y axis, reset to ROTATE_IDENTITY and set to the XX_mapwait animation
				// before the snapshot.
				obj.transform.parent = null;
				obj.transform.position = POINT_ZEOR;
				obj.transform.Translate(0, local_SSController.PHOT_STUDIO_POINT, 0);
				obj.transform.rotation = ROTATE_IDENTITY;
				AvatarAssemblerAPI.PlayAnimation(obj, "XX_mapwait");
				// The body read from the user record picks the capture setup in GetAvatarSS.
				MLConstantEnum.AVATAR_BODY_TYPE a_body = (MLConstantEnum.AVATAR_BODY_TYPE)Global.param.user.GetUserCharacterData(l_id, true).body;
				local_SSController.GetAvatarSS(a_body, (Texture2D tex) =>
					{
						// Order inside the capture callback: the model is returned first, then the
						// photo is stored and saved, then the caller is told.
						AvatarAssemblerAPI.ReturnModel(id);
						SavePhoto(id, tex);
						collback();
					});
			},true);
	}
	public void GetPhoto(string id, GameObject obj, Action collback)
	{
		long l_id = 0;
		if (!Int64.TryParse(id, out l_id))
		{
			collback();
			return;
		}
		// Works on a model the caller already holds. Unlike the overload that loads its own model,
		// this one does not detach the model from its parent and does not return it afterwards.
		SSController local_SSController = GetSSController;
		obj.transform.position	= POINT_ZEOR;
		obj.transform.Translate(0, local_SSController.PHOT_STUDIO_POINT, 0);
		obj.transform.rotation = ROTATE_IDENTITY;
		AvatarAssemblerAPI.PlayAnimation(obj, "XX_mapwait");
		MLConstantEnum.AVATAR_BODY_TYPE a_body = (MLConstantEnum.AVATAR_BODY_TYPE)Global.param.user.GetUserCharacterData(l_id, true).body;
		local_SSController.GetAvatarSS(a_body, (Texture2D tex) =>
			{
				SavePhoto(id, tex);
				collback();
			});
	}

	public void SavePhoto(string id,Texture2D photo)
	{
		if (id == null || photo == null) return;
		// The entry for id and its modelData must exist. The texture is kept in memory, and its
		// string form is kept on modelData and written to the file PHOTO_PATH + id, which
		// LoadPhoto reads back.
		avatarIndex.avatars[id].photo = photo;

		avatarIndex.avatars[id].modelData.photoBytes = TextureToString(photo);

		string path = PHOTO_PATH + id;
		LocalFileManager.SaveBF<string>(path, avatarIndex.avatars[id].modelData.photoBytes);
	}


	public void LoadPhoto(string id)
	{
		string path = PHOTO_PATH + id;
		// An empty or missing file leaves the entry untouched. Otherwise the string is kept and
		// turned back into a texture. The entry and its modelData must already exist.
		string loadtex = LocalFileManager.LoadBF<string>(path);
		if (!string.IsNullOrEmpty(loadtex))
		{
			avatarIndex.avatars[id].modelData.photoBytes = loadtex;
			avatarIndex.avatars[id].photo = StringToTexture(loadtex);
		}
	}

	/// <summary>
	/// targetのビットフラグに判定したい物の対象フラグがたっているか判定
	/// </summary>
	/// <returns><c>true</c> if is type the specified myType checkType; otherwise, <c>false</c>.</returns>
	/// <param name="myType">My type.（対象）</param>
	/// <param name="checkType">Check type.</param>
	public bool CheckBitFlg(int myType,int checkType)
	{
		// Casting to ITEM_TYPE_ARMOR and masking works like (myType & checkType) != 0: true when
		// the two share any bit. CheckBitFlg(24, 8) is true and CheckBitFlg(24, 2) is false. A
		// multi-bit checkType such as 10 passes on either of its bits.
		var target = (MLConstantEnum.ITEM_TYPE_ARMOR)myType;
		var bit = (MLConstantEnum.ITEM_TYPE_ARMOR)checkType;
		return ((target & bit) != (MLConstantEnum.ITEM_TYPE_ARMOR)0) ? true : false;
	}

	//--------------------------
	private Dictionary<long, NR_parts_user_character_weapon> noEquipWeaponChath = null;
	/// <summary>
	/// Caches of unequipped weapons and armor, keyed by user item id. They are filled on the first
	/// list request, kept in step by AddEquipData and RemoveEquipData, and set back to null by
	/// DeleteEquipChath so that the next request reloads them.
	/// </summary>
	private Dictionary<long, NR_parts_user_character_armor> noEquipArmorChath = null;
	public List<NR_parts_user_character_weapon> GetNoEquipedWeaponDatas(AvatarEquipData avatarEquip,int slot)
	{
		List<NR_parts_user_character_weapon> avairds = new List<NR_parts_user_character_weapon>();
		List<NR_parts_user_character_weapon> otherds = new List<NR_parts_user_character_weapon>();
		//装備が、対応した装備の場合のみ表示対象
		NR_parts_user_character _para = Global.param.user.GetUserCharacterData (avatarEquip.user_character_id, true);

		// Gender and class filter the candidates below.
		int g = _para.gender;
		int job = _para.character_class;
		int typeMask = 0;
		// Classes below 210 see weapons of type 1 and all others see type 2; class 120 gives mask
		// 1.
		if (job < 210)
		{
			typeMask = 1;
		}
		else {
			typeMask = 2;
		}

		//全ユーザー武器情報獲得、ソート
		if (null == noEquipWeaponChath)
		{
			noEquipWeaponChath = Global.param.user.GetNotEquipUserCharacterWeaponList();
		}

		Dictionary<string, long> sortCash = new Dictionary<string, long>();
		List<NR_parts_user_character_weapon> tmpsortdatas = new List<NR_parts_user_character_weapon>(noEquipWeaponChath.Values);
		// Orders the cached items by rarity, lowest first, before their sort keys are built.
		tmpsortdatas.Sort((NR_parts_user_character_weapon a, NR_parts_user_character_weapon b) => { return a.rarity - b.rarity; });

		for (int i = 0, max = tmpsortdatas.Count; i < max; i++)
		{
			// The sort key joins the name, 99 minus the enhancement count, and the item id; the id
			// keeps items with the same name and enhancement apart. NaturalSort turns the keys
			// back into an ordered list of ids.
			var str = tmpsortdatas[i].name + (99 - tmpsortdatas[i].enhance_num).ToString() + tmpsortdatas[i].user_character_weapon_id.ToString();
			sortCash[str] = tmpsortdatas[i].user_character_weapon_id;
		}

		List<long> wepids = NaturalSort(sortCash);

		foreach (var wepid in wepids)
		{
			var wep_c = noEquipWeaponChath[wepid].master_data.condition_gender;
			// A weapon qualifies when its type matches the mask, its gender condition is 0 or the
			// character's gender, and its class condition is empty or contains the class number as
			// text. For class 120, a condition such as "110,120" passes. Kind 1 items go to the
			// first list and kind 2 items to the second.
			if (noEquipWeaponChath[wepid].master_data.type.Equals(typeMask)
				&& (wep_c.Equals(0) || wep_c.Equals(g))
				&& (string.IsNullOrEmpty(noEquipWeaponChath[wepid].master_data.condition_class) || noEquipWeaponChath[wepid].master_data.condition_class.Contains(job.ToString()))
				&& noEquipWeaponChath[wepid].master_data.kind.Equals(1))
			{
				avairds.Add(noEquipWeaponChath[wepid]);
			}
			if (noEquipWeaponChath[wepid].master_data.type.Equals(typeMask)
				&& (wep_c.Equals(0) || wep_c.Equals(g))
				&& (string.IsNullOrEmpty(noEquipWeaponChath[wepid].master_data.condition_class) || noEquipWeaponChath[wepid].master_data.condition_class.Contains(job.ToString()))
				&& noEquipWeaponChath[wepid].master_data.kind.Equals(2))
			{
				otherds.Add(noEquipWeaponChath[wepid]);
			}
		}
		//頭に装備を挿入
		if (!NONE_EQUIP.Equals(avatarEquip.user_weapon_id[slot]))
		{
			// The weapon now in this slot, if any, is put at index 0. The result then reads:
			// current weapon, kind 1 matches, kind 2 matches.
			var aEquipData = Global.param.user.GetUserCharacterWeaponData(avatarEquip.user_weapon_id[slot], true);
			avairds.Insert(0, aEquipData);
		}
		avairds.AddRange(otherds);
		return avairds;
	}
	public List<NR_parts_user_character_armor> GetNoEquipedDatasOfArmorType(AvatarEquipData avatarEquip,int inType)
	{
		List<NR_parts_user_character_armor> avairds = new List<NR_parts_user_character_armor>();
		List<NR_parts_user_character_armor> otherds = new List<NR_parts_user_character_armor>();
		//装備が、対応した装備の場合のみ表示対象

		NR_parts_user_character _para = Global.param.user.GetUserCharacterData(avatarEquip.user_character_id, true);
		//性別、クラスの取得
		int g = _para.gender;
		int job = _para.character_class;

		if (null == noEquipArmorChath)
		{
			noEquipArmorChath = Global.param.user.GetNotEquipUserCharacterArmorList();
		}

		Dictionary<string, long> sortCash = new Dictionary<string, long>();
		List<NR_parts_user_character_armor> tmpsortdatas = new List<NR_parts_user_character_armor>(noEquipArmorChath.Values);
		tmpsortdatas.Sort((NR_parts_user_character_armor a, NR_parts_user_character_armor b) => { return a.rarity - b.rarity; });
		for (int i = 0, max = tmpsortdatas.Count; i < max; i++)
		{
			var str = tmpsortdatas[i].name + (99 - tmpsortdatas[i].enhance_num).ToString() + tmpsortdatas[i].user_character_armor_id.ToString();
			sortCash[str] = tmpsortdatas[i].user_character_armor_id;
		}

		List<long> naids = NaturalSort(sortCash);

		foreach (var naid in naids)
		{
			var armor_datam_c = noEquipArmorChath[naid].master_data.condition_gender;
			// Items that pass the gender and class checks are split. An exact type match goes to
			// the first list; a type that shares any bit with inType goes to the second. For
			// inType 8, an item of type 8 goes first and an item of type 24 goes second.
			if ((armor_datam_c.Equals(0) || armor_datam_c.Equals(g))
				&& (string.IsNullOrEmpty(noEquipArmorChath[naid].master_data.condition_class) || noEquipArmorChath[naid].master_data.condition_class.Contains(job.ToString()))
				&& noEquipArmorChath[naid].type.Equals(inType))
			{
				avairds.Add(noEquipArmorChath[naid]);
			}
			else
			{
				if ( (armor_datam_c.Equals(0) || armor_datam_c.Equals(g))
					&& (string.IsNullOrEmpty(noEquipArmorChath[naid].master_data.condition_class) || noEquipArmorChath[naid].master_data.condition_class.Contains(job.ToString()))
					&& CheckBitFlg(noEquipArmorChath[naid].type, inType))
				{
					otherds.Add(noEquipArmorChath[naid]);
				}
			}
		}

		//頭に装備を挿入
		var aEquipData = 0L;
		// Maps the requested armor type to the equip field for that slot; any other value leaves
		// 0.
		MLConstantEnum.ITEM_TYPE_ARMOR type = (MLConstantEnum.ITEM_TYPE_ARMOR)inType;
		switch (type)
		{
			case MLConstantEnum.ITEM_TYPE_ARMOR.HEAD:
				aEquipData = avatarEquip.user_head_id;
				break;
			case MLConstantEnum.ITEM_TYPE_ARMOR.UPPER:
				aEquipData = avatarEquip.user_upper_body_id;
				break;
			case MLConstantEnum.ITEM_TYPE_ARMOR.ARM:
				aEquipData = avatarEquip.user_hand_id;
				break;
			case MLConstantEnum.ITEM_TYPE_ARMOR.LOWER:
				aEquipData = avatarEquip.user_lower_body_id;
				break;
			case MLConstantEnum.ITEM_TYPE_ARMOR.LEG:
				aEquipData = avatarEquip.user_foot_id;
				break;
			case MLConstantEnum.ITEM_TYPE_ARMOR.F_ACCESSORY:
				aEquipData = avatarEquip.user_face_accessory_id;
				break;
			case MLConstantEnum.ITEM_TYPE_ARMOR.U_ACCESSORY:
				aEquipData = avatarEquip.user_upper_accessory_id;
				break;
			case MLConstantEnum.ITEM_TYPE_ARMOR.L_ACCESSORY:
				aEquipData = avatarEquip.user_lower_accessory_id;
				break;
			case MLConstantEnum.ITEM_TYPE_ARMOR.ETC:
				aEquipData = avatarEquip.user_other_id;
				break;
			default: break;
		}

		// As with weapons, the currently equipped item goes first and the shared-bit items are
		// appended last.
		if (!NONE_EQUIP.Equals(aEquipData))
		{
			var a_EquipData = Global.param.user.GetUserCharacterArmorData(aEquipData, true);
			avairds.Insert(0, a_EquipData);
		}
		avairds.AddRange(otherds);

		return avairds;
	}

	/// <summary>
	/// 新規に追加した装備の情報を持っておく
	/// </summary>
	/// <param name="data"></param>
	public void AddEquipData(NR_Base data)
	{
		if (null == data) return;

		// Dispatches to the typed overload by runtime type; null and other NR_Base types are
		// ignored.
		if (data is NR_parts_user_character_weapon)
		{
			var weapon = (NR_parts_user_character_weapon)data;
			AddEquipData(weapon);
		}
		else if (data is NR_parts_user_character_armor)
		{
			var weapon = (NR_parts_user_character_armor)data;
			AddEquipData(weapon);
		}
	}
	public void AddEquipData(NR_parts_user_character_weapon data)
	{
		// While the cache has not been built, nothing is stored here; the next list request fills
		// the cache from GetNotEquipUserCharacterWeaponList.
		if (null != noEquipWeaponChath)
		{
			noEquipWeaponChath[data.user_character_weapon_id] = data;
		}
	}
	public void AddEquipData(NR_parts_user_character_armor data)
	{
		if (null != noEquipArmorChath)
		{
			noEquipArmorChath[data.user_character_armor_id] = data;
		}
	}

	/// <summary>
	/// 外す前の装備の情報を捨てる
	/// </summary>
	/// <param name="data"></param>
	public void RemoveEquipData(NR_Base data)
	{
		if (null == data) return;

		if (data is NR_parts_user_character_weapon)
		{
			var weapon = (NR_parts_user_character_weapon)data;
			RemoveEquipData(weapon);
		}
		else if (data is NR_parts_user_character_armor)
		{
			var weapon = (NR_parts_user_character_armor)data;
			RemoveEquipData(weapon);
		}
	}
	public void RemoveEquipData(NR_parts_user_character_weapon data)
	{
		// Removing an id that is not cached, or removing before the cache exists, does nothing.
		if (null != noEquipWeaponChath && noEquipWeaponChath.ContainsKey(data.user_character_weapon_id))
		{
			noEquipWeaponChath.Remove(data.user_character_weapon_id);
		}
	}
	public void RemoveEquipData(NR_parts_user_character_armor data)
	{
		if (null != noEquipArmorChath && noEquipArmorChath.ContainsKey(data.user_character_armor_id))
		{
			noEquipArmorChath.Remove(data.user_character_armor_id);
		}
	}

	/// <summary>
	/// スキル条件が合致しているか
	/// </summary>
	/// <param name="userCharacterID">キャラクターパーツID</param>
	/// <param name="isActive">Active or Passive</param>
	/// <returns>スキルの一覧</returns>
	public List<SkillItemData.SkillData> GetSkills(long userCharacterID, bool isActive)
	{
		List<SkillItemData.SkillData> outData = new List<SkillItemData.SkillData>();

		// isActive picks ACTIVE or PASSIVE, which is compared with timing_1 of each skill detail.
		MLConstantEnum.SKILL_CATEGORY_KIND timing = MLConstantEnum.SKILL_CATEGORY_KIND.PASSIVE;
		if (isActive) timing = MLConstantEnum.SKILL_CATEGORY_KIND.ACTIVE;

		List<NR_parts_user_character_skill> sData = Global.param.user.GetUserCharacterSkillListByCharacterId(userCharacterID, true);
		for (int i = 0, max = sData.Count; i < max; i++)
		{
			int tmpNum = 1;
			// A level of 0 or below is looked up as level 1, so unlevelled skills still find a
			// detail row.
			if (0 < sData[i].skill_level)
			{
				tmpNum = sData[i].skill_level;
			}
			NR_parts_mst_skill_detail subdata = Global.param.master.GetMstSkillDetailDataByLevel(sData[i].skill_id, tmpNum, false);
			if (timing.Equals((MLConstantEnum.SKILL_CATEGORY_KIND)subdata.timing_1))
			{
				SkillItemData.SkillData tmpSkill = new SkillItemData.SkillData();
				// The returned SkillData is built from the user skill id, not from the detail read
				// here.
				tmpSkill.Init(sData[i].user_character_skill_id);

				outData.Add(tmpSkill);
			}
		}
		return outData;
	}

	private List<Battle2AI.AIFightEngine.SKILL> ConvartSkillDataToSKILL(List<SkillItemData.SkillData> skills)
	{
		List<Battle2AI.AIFightEngine.SKILL> outData = new List<Battle2AI.AIFightEngine.SKILL>();
		//生成
		foreach (var subdata in skills)
		{
			// Skills whose master level is not above 0 are left out, and so are skills that
			// GetSkill returns as null.
			if (0 < subdata.master.level)
			{
				Battle2AI.AIFightEngine.SKILL skill = GetSkill(subdata.master.skill_id, subdata.master.level);
				if (null != skill)
				{
					outData.Add(skill);
				}
			}
		}
		return outData;
	}

	/// <summary>
	/// ランダム名称
	/// </summary>
	/// <returns>指定タイプの名前からランダムに選んだ名称</returns>
	public string GetRandomName(MLConstantEnum.CHARACTER_NAME_TYPE nameType = MLConstantEnum.CHARACTER_NAME_TYPE.MAN)
	{
		int type = (int)nameType;
		Dictionary<int, NR_parts_mst_init_character_name> mst_ICName = Global.param.master.mst_init_character_name_list;
		List<NR_parts_mst_init_character_name> wk_list = new List<NR_parts_mst_init_character_name>(mst_ICName.Values);
		int list_max = wk_list.Count;

		List<string> nameList = new List<string>();
		for (int i = 0; i < list_max; i++)
		{
			// Keeps the names whose type equals the requested name type. With no match, an empty
			// string is returned and RandomUtil is not called.
			if (type.Equals(wk_list[i].type))
			{
				nameList.Add(wk_list[i].name);
			}
		}
		if (0 >= nameList.Count) return string.Empty;

		return RandomUtil.Get(nameList);
	}

	/// <summary>
	/// 装備一覧のキャッシュを消す 
	/// </summary>
	public void DeleteEquipChath()
	{
		if (null != noEquipWeaponChath)
		{
			noEquipWeaponChath.Clear();
			noEquipWeaponChath = null;
		}
		if (null != noEquipArmorChath)
		{
			noEquipArmorChath.Clear();
			noEquipArmorChath = null;
		}
	}


	public Battle2AI.AIFightEngine.CHARADATA_AI GetWorkStatus(long a_id)
	{
		// データ一覧を取得
		NR_parts_user_character parts_user_character = Global.param.user.GetUserCharacterData(a_id,true);
		// Builds a CHARADATA_AI from stored user data. The character and param records are read
		// first; skills, armor and weapons are gathered next, and the ones that are not found are
		// skipped.
		NR_parts_user_character_param parts_user_character_param = Global.param.user.GetUserCharacterParamData(a_id,true);

		// キャラ情報登録
		NR_parts_user_character_skill[] parts_user_character_skill = null;
		NR_parts_user_character_armor[] parts_user_character_armor = null;
		NR_parts_user_character_weapon[] parts_user_character_weapon = null;

		// スキル
		List<NR_parts_user_character_skill> wk_parts_user_character_skill = Global.param.user.GetUserCharacterSkillListByCharacterId(a_id, false);
		if (null != wk_parts_user_character_skill)
			parts_user_character_skill = wk_parts_user_character_skill.ToArray();

		// アーマー
		List<long> _userData = new List<long>();
		{
			// The nine armor slots are gathered in this order. An empty slot or unknown id gives
			// null and is left out. An id that appears under several slots is kept once per slot
			// here and counted once by the core builder.
			_userData.Add(parts_user_character.user_head_id);
			_userData.Add(parts_user_character.user_upper_body_id);
			_userData.Add(parts_user_character.user_lower_body_id);
			_userData.Add(parts_user_character.user_hand_id);
			_userData.Add(parts_user_character.user_foot_id);
			_userData.Add(parts_user_character.user_face_accessory_id);
			_userData.Add(parts_user_character.user_upper_accessory_id);
			_userData.Add(parts_user_character.user_lower_accessory_id);
			_userData.Add(parts_user_character.user_other_id);
		}
		List<NR_parts_user_character_armor> wk_parts_user_character_armor = new List<NR_parts_user_character_armor>();

		foreach (var subData in _userData)
		{
			NR_parts_user_character_armor work = Global.param.user.GetUserCharacterArmorData(subData, false);
			if (null != work)
			{
				wk_parts_user_character_armor.Add(work);
			}
		}
		if (null != wk_parts_user_character_armor)
			parts_user_character_armor = wk_parts_user_character_armor.ToArray();

		// ウェポン
		_userData.Clear();
		// Weapons only pass their skills to the core builder. This overload adds no weapon stats,
		// unlike the array overload, which applies the first weapon.
		_userData.Add(parts_user_character.user_weapon_id_1);
		_userData.Add(parts_user_character.user_weapon_id_2);
		_userData.Add(parts_user_character.user_weapon_id_3);

		List<NR_parts_user_character_weapon> wk_parts_user_character_weapon = new List<NR_parts_user_character_weapon>();

		foreach (var subData in _userData)
		{
			NR_parts_user_character_weapon work = Global.param.user.GetUserCharacterWeaponData(subData, false);
			if (null != work)
			{
				wk_parts_user_character_weapon.Add(work);
			}
		}
		if (null != wk_parts_user_character_weapon)
			parts_user_character_weapon = wk_parts_user_character_weapon.ToArray();


		WorkStatusData data = new WorkStatusData(
			                      parts_user_character,
			                      parts_user_character_param,
			                      parts_user_character_skill,
			                      parts_user_character_armor,
			                      parts_user_character_weapon);

		Battle2AI.AIFightEngine.CHARADATA_AI ai = GetWorkStatus(data);
		// The unarmed bonus is checked last, against the record's three weapon ids, so it lands on
		// the finished cparam.
		SkillEffApply_for_unequip(ai.cparam, ai.skillEntry, parts_user_character);
		return ai;
	}

	public Battle2AI.AIFightEngine.CHARADATA_AI GetWorkStatus (AvatarEquipData data)
	{
		// データ一覧を取得
		NR_parts_user_character parts_user_character = Global.param.user.GetUserCharacterData(data.user_character_id,true);
		// Works like the id overload, except that armor and weapons come from the equip data
		// instead of the stored character, so an equipment set that is not saved can be rated. The
		// character and param records still come from user data.
		NR_parts_user_character_param parts_user_character_param = Global.param.user.GetUserCharacterParamData(data.user_character_id, true);

		// キャラ情報登録
		NR_parts_user_character_skill[] parts_user_character_skill = null;
		NR_parts_user_character_armor[] parts_user_character_armor = null;
		NR_parts_user_character_weapon[] parts_user_character_weapon = null;

		// スキル
		List<NR_parts_user_character_skill> wk_parts_user_character_skill = Global.param.user.GetUserCharacterSkillListByCharacterId(data.user_character_id, false);
		if (null != wk_parts_user_character_skill)
			parts_user_character_skill = wk_parts_user_character_skill.ToArray();

		// アーマー
		List<long> _userData = new List<long>();
		{
			_userData.Add(data.user_head_id);
			_userData.Add(data.user_upper_body_id);
			_userData.Add(data.user_lower_body_id);
			_userData.Add(data.user_hand_id);
			_userData.Add(data.user_foot_id);
			_userData.Add(data.user_face_accessory_id);
			_userData.Add(data.user_upper_accessory_id);
			_userData.Add(data.user_lower_accessory_id);
			_userData.Add(data.user_other_id);
		}
		List<NR_parts_user_character_armor> wk_parts_user_character_armor = new List<NR_parts_user_character_armor>();

		foreach (var subData in _userData)
		{
			NR_parts_user_character_armor work = Global.param.user.GetUserCharacterArmorData(subData, false);
			if (null != work)
			{
				wk_parts_user_character_armor.Add(work);
			}
		}
		if (null != wk_parts_user_character_armor)
			parts_user_character_armor = wk_parts_user_character_armor.ToArray();

		// ウェポン
		List<NR_parts_user_character_weapon> wk_parts_user_character_weapon = new List<NR_parts_user_character_weapon>();

		// Weapons come from the user_weapon_id array, in its order.
		foreach (var subData in data.user_weapon_id)
		{
			NR_parts_user_character_weapon work = Global.param.user.GetUserCharacterWeaponData(subData, false);
			if (null != work)
			{
				wk_parts_user_character_weapon.Add(work);
			}
		}
		if (null != wk_parts_user_character_weapon)
			parts_user_character_weapon = wk_parts_user_character_weapon.ToArray();

		WorkStatusData w_data = new WorkStatusData(
									   parts_user_character,
									   parts_user_character_param,
									   parts_user_character_skill,
									   parts_user_character_armor,
									   parts_user_character_weapon);
		Battle2AI.AIFightEngine.CHARADATA_AI ai=GetWorkStatus(w_data);
		// The unarmed check uses the weapon ids of the equip data, not those of the stored
		// character.
		SkillEffApply_for_unequip(ai.cparam, ai.skillEntry, data);
		return ai;

	}

	public Battle2AI.AIFightEngine.CHARADATA_AI GetWorkStatus(
		NR_parts_user_character i_data,
		NR_parts_user_character_param i_data_param,
		NR_parts_user_character_skill[] i_data_array_skill,
		NR_parts_user_character_armor[] i_data_array_armor,
		NR_parts_user_character_weapon[] i_data_array_wepon
	)
	{
		WorkStatusData data = new WorkStatusData(
									   i_data,
									   i_data_param,
									   i_data_array_skill,
									   i_data_array_armor,
									   i_data_array_wepon);
		Battle2AI.AIFightEngine.CHARADATA_AI ai=GetWorkStatus(data);
		foreach (var subData in i_data_array_wepon)
		{
			// Only the first weapon in the array is applied through SelectWeapon; the break ends
			// the loop after it. An empty array applies none.
			SelectWeapon(ai, subData.master_data, subData.enhance_num);
			break;
		}
		SkillEffApply_for_unequip(ai.cparam, ai.skillEntry, i_data);
		return ai;
	}


	public Battle2AI.AIFightEngine.CHARADATA_AI GetWorkStatus(
		WorkStatusData data,
		bool isRide = false
	)
	{
		Battle2AI.AIFightEngine.CHARADATA_AI ai = new Battle2AI.AIFightEngine.CHARADATA_AI();
		// Initial class data is looked up by gender and class and combined with the param record
		// to form param.
		var i_c_class = Global.param.master.GetMstInitCharacterDataByGenderAndClass(data.m_data.gender, data.m_data.character_class, true);
		ai.id = data.m_data.user_character_id;
		ai.name = data.m_data.name;
		ai.param = new Battle2AI.AIFightEngine.PARAM_AI(data.m_data_param, i_c_class);
		ai.param.e_hp = data.m_data_param.hp_max;
		ai.lp = data.m_data_param.lp;
		// lp_max is fixed at 5 whatever the record holds.
		ai.lp_max = 5;
		ai.gender = data.m_data.gender;
		ai.level = data.m_data_param.level;
		ai.exp = data.m_data_param.exp;
		ai.character_class = data.m_data.character_class;
		// A state of 0 marks the character as dead.
		ai.dead = data.m_data_param.state.Equals(0);

		//スキル、補足的なキャラクター固有スキルみたいなものは外に出す
		ai.skillEntry.AddRange(ConvartSkillDataToSKILL(GetSkills(ai.id, false)));

		//スキル
		List<long> equipIds = new List<long>();
		// Armor skills are added once per distinct user armor id, each at that armor's skill
		// level, even when the same id arrives through several slots.
		foreach (var subData in data.m_data_array_armor)
		{
			if (equipIds.Contains(subData.user_character_armor_id)) continue;
			equipIds.Add(subData.user_character_armor_id);
			if (!string.IsNullOrEmpty(subData.master_data.skill_id_1))
			{
				ai.skillEntry.Add(GetSkill(subData.master_data.skill_id_1, subData.skill_level));
			}
			if (!string.IsNullOrEmpty(subData.master_data.skill_id_2))
			{
				ai.skillEntry.Add(GetSkill(subData.master_data.skill_id_2, subData.skill_level));
			}
			if (!string.IsNullOrEmpty(subData.master_data.skill_id_3))
			{
				ai.skillEntry.Add(GetSkill(subData.master_data.skill_id_3, subData.skill_level));
			}
		}
		// Weapon skills are added for each array entry, without the id check used for armor.
		foreach (var subData in data.m_data_array_wepon)
		{
			if (!string.IsNullOrEmpty(subData.master_data.skill_id_1))
			{
				ai.skillEntry.Add(GetSkill(subData.master_data.skill_id_1, subData.skill_level));
			}
			if (!string.IsNullOrEmpty(subData.master_data.skill_id_2))
			{
				ai.skillEntry.Add(GetSkill(subData.master_data.skill_id_2, subData.skill_level));
			}
			if (!string.IsNullOrEmpty(subData.master_data.skill_id_3))
			{
				ai.skillEntry.Add(GetSkill(subData.master_data.skill_id_3, subData.skill_level));
			}
		}

		// 防具
		equipIds.Clear();
		// Armor stats are added only after every skill is in skillEntry, because each AddStatus
		// reads skillEntry for its defense buff and rebuilds cparam.
		foreach (var subData in data.m_data_array_armor)
		{
			if (equipIds.Contains(subData.user_character_armor_id)) continue;
			equipIds.Add(subData.user_character_armor_id);
			AddStatus(ai, subData.master_data, subData.enhance_num, isRide);
		}
		//車、スキル計算
		AddSkillParam(ai, isRide, null);



		// 体力
		ai.hp_max = ai.cparam.e_hp;
		// hp_max comes from cparam after the final skill pass, so percent skills on hp count, and
		// hp starts full.
		ai.hp = ai.hp_max;

		return ai;
	}

	// 武器
	public void AddStatus(Battle2AI.AIFightEngine.CHARADATA_AI ai, NR_parts_mst_character_weapon e,int enhance_num, bool isRide = false)
	{
		// hp is added as is; every other stat goes through GetEnhanceParam with the enhancement
		// count. All of it lands in param, which AddSkillParam copies into cparam, so nothing
		// shows in cparam until that pass runs.
		ai.param.e_hp += e.hp;
		ai.param.perception += MLCalculateUtil.GetEnhanceParam(e.perception, enhance_num);
		ai.param.combat 	+= MLCalculateUtil.GetEnhanceParam(e.combat, enhance_num);
		ai.param.operation 	+= MLCalculateUtil.GetEnhanceParam(e.operation, enhance_num);
		ai.param.lucky 	    += MLCalculateUtil.GetEnhanceParam(e.lucky, enhance_num);
		ai.param.offense 	+= MLCalculateUtil.GetEnhanceParam(e.offense, enhance_num);
		ai.param.hit 		+= MLCalculateUtil.GetEnhanceParam(e.hit, enhance_num);
		ai.param.avoidance  += MLCalculateUtil.GetEnhanceParam(e.avoidance, enhance_num);
		ai.param.defense	+= MLCalculateUtil.GetEnhanceParam(e.defense, enhance_num);
		ai.param.speed 		+= MLCalculateUtil.GetEnhanceParam(e.speed, enhance_num);
		ai.param.critical 	+= MLCalculateUtil.GetEnhanceParam(e.critical, enhance_num);
	}

	// 防具
	public void AddStatus(Battle2AI.AIFightEngine.CHARADATA_AI ai, NR_parts_mst_character_armor e,int enhance_num, bool isRide = false)
	{
		// Adds the same base stats as the weapon overload. It also adds hit2 and offense2 from the
		// same hit and offense values, and merges the attribute and abnormal-status values through
		// paramAdd.
		ai.param.e_hp += e.hp;
		ai.param.perception += MLCalculateUtil.GetEnhanceParam(e.perception, enhance_num);
		ai.param.combat 	+= MLCalculateUtil.GetEnhanceParam(e.combat, enhance_num);
		ai.param.operation 	+= MLCalculateUtil.GetEnhanceParam(e.operation, enhance_num);
		ai.param.lucky 	    += MLCalculateUtil.GetEnhanceParam(e.lucky, enhance_num);
		ai.param.hit 		+= MLCalculateUtil.GetEnhanceParam(e.hit, enhance_num);
		ai.param.offense 	+= MLCalculateUtil.GetEnhanceParam(e.offense, enhance_num);
		ai.param.avoidance  += MLCalculateUtil.GetEnhanceParam(e.avoidance, enhance_num);
		ai.param.defense	+= MLCalculateUtil.GetEnhanceParam(e.defense, enhance_num);
		ai.param.speed 		+= MLCalculateUtil.GetEnhanceParam(e.speed, enhance_num);
		ai.param.critical 	+= MLCalculateUtil.GetEnhanceParam(e.critical, enhance_num);
		ai.param.hit2 			+= MLCalculateUtil.GetEnhanceParam(e.hit, enhance_num);
		ai.param.offense2 	+= MLCalculateUtil.GetEnhanceParam(e.offense, enhance_num);


		// 属性
		ai.param.attr_normal 	= Battle2AI.AIFightEngine.paramAdd( ai.param.attr_normal 	, e.attr_normal );
		ai.param.attr_fire 		= Battle2AI.AIFightEngine.paramAdd( ai.param.attr_fire 		, e.attr_fire 	);
		ai.param.attr_cold 		= Battle2AI.AIFightEngine.paramAdd( ai.param.attr_cold 		, e.attr_cold 	);
		ai.param.attr_electric 	= Battle2AI.AIFightEngine.paramAdd( ai.param.attr_electric 	, e.attr_electric );
		ai.param.attr_lazer 	= Battle2AI.AIFightEngine.paramAdd( ai.param.attr_lazer 	, e.attr_lazer 	);
		ai.param.attr_sonic 	= Battle2AI.AIFightEngine.paramAdd( ai.param.attr_sonic 	, e.attr_sonic 	);
		ai.param.attr_air 		= Battle2AI.AIFightEngine.paramAdd( ai.param.attr_air 		, e.attr_air 	);
		ai.param.attr_water 	= Battle2AI.AIFightEngine.paramAdd( ai.param.attr_water 	, e.attr_water 	);
		// 異常
		ai.param.abnr_poison 	= Battle2AI.AIFightEngine.paramAdd( ai.param.abnr_poison 	, e.abnr_poison 	);
		ai.param.abnr_acid 		= Battle2AI.AIFightEngine.paramAdd( ai.param.abnr_acid 		, e.abnr_acid 	);
		ai.param.abnr_paralysis = Battle2AI.AIFightEngine.paramAdd( ai.param.abnr_paralysis , e.abnr_paralysis );
		ai.param.abnr_sleep 	= Battle2AI.AIFightEngine.paramAdd( ai.param.abnr_sleep 	, e.abnr_sleep 	);
		ai.param.abnr_chaos 	= Battle2AI.AIFightEngine.paramAdd( ai.param.abnr_chaos 	, e.abnr_chaos 	);
		ai.param.abnr_flame 	= Battle2AI.AIFightEngine.paramAdd( ai.param.abnr_flame 	, e.abnr_flame 	);
		ai.param.abnr_freeze 	= Battle2AI.AIFightEngine.paramAdd( ai.param.abnr_freeze 	, e.abnr_freeze 	);
		ai.param.abnr_exclude 	= Battle2AI.AIFightEngine.paramAdd( ai.param.abnr_exclude 	, e.abnr_exclude 	);
		ai.param.abnr_gas 		= Battle2AI.AIFightEngine.paramAdd( ai.param.abnr_gas 		, e.abnr_gas 	);

		// The defense buff is worked out from this armor's own values before the skill pass
		// rebuilds cparam.
		SetSkillBuff(ai, e, enhance_num, isRide);
		// The values the status views show (cparam, hp_max) follow, as SelectWeapon does for a weapon.
		AddSkillParam(ai, isRide, null);
		ai.hp_max = ai.cparam.e_hp;
	}

	// 武器選択
	public void SelectWeapon(Battle2AI.AIFightEngine.CHARADATA_AI ai, NR_parts_mst_character_weapon e, int enhance_num, bool isRide = false)
	{
		// 防具と同じ処理
		AddStatus(ai, e, enhance_num, isRide);
		// スキルの積み増し
		AddSkillParam(ai, isRide, null);
		// Order matters here. The weapon stats go into param, AddSkillParam rebuilds cparam from
		// param with the percent skills, and only then are weapon skills applied on cparam, so the
		// rebuild does not overwrite them. Each call adds the weapon's stats to param again.
		AddWeaponSkillParam(ai, isRide, e.kind, null);
		// 体力
		ai.hp_max = ai.cparam.e_hp;
		// hp is refilled to the new maximum.
		ai.hp = ai.hp_max;
	}

	public void SetSkillBuff(Battle2AI.AIFightEngine.CHARADATA_AI ai, NR_parts_mst_character_armor e, int enhance_num, bool isRide)
	{
		foreach (var skill in ai.skillEntry)
		{
			// Skips skills that are not timing 1, that have condition 1, or that have condition 2
			// while riding.
			if (!skill.timing.Equals(1) || (isRide && skill.condition.Equals(2)) || skill.condition.Equals(1)) continue;

			int effect = skill.type;
			// effect_id names a skill_eff member. Names that are not in the enum are skipped, and
			// only effects numbered 100 and above reach the switch.
			if (Enum.IsDefined(typeof(skill_eff), skill.effect_id))
			{
				effect = (int)Enum.Parse(typeof(skill_eff), skill.effect_id);
			}
			else continue;

			if (effect < 100) continue;

			switch (effect)
			{
				case (int)skill_eff.up_defense:
					int defValue = MLCalculateUtil.GetEnhanceParam(e.defense, enhance_num);
					// The bonus is this armor's own enhanced defense times val percent, added to
					// param: defense 40 with val 25 adds 10. Mathf.RoundToInt rounds halves to the
					// even number, so 2.5 becomes 2.
					ai.param.defense += Mathf.RoundToInt(defValue * skill.val * 0.01f);
					break;
			}
		}
	}

	public void SetSkillBuff(Battle2AI.AIFightEngine.CHARADATA_AI ai, NR_parts_mst_character_weapon e, int enhance_num, bool isRide)
	{
		foreach (var skill in ai.skillEntry)
		{
			if (!skill.timing.Equals(1) || (isRide && skill.condition.Equals(2)) || skill.condition.Equals(1)) continue;

			int effect = skill.type;
			if (Enum.IsDefined(typeof(skill_eff), skill.effect_id))
			{
				effect = (int)Enum.Parse(typeof(skill_eff), skill.effect_id);
			}
			else
				continue;

			if (effect < 100) continue;
		}
	}

	//-------------

	// スキルパラメタ追加
	public void AddSkillParam(Battle2AI.AIFightEngine.CHARADATA_AI ai, bool isRide, Battle2AI.AIFightEngine.CHARADATA_AI tank = null)
	{
		// ステータスを元に
		ai.cparam.copy(ai.param);



		// cparam is reset from param first, so calling this again does not stack the percentages.
		// Only effect ids below 100 are applied; an effect_id missing from skill_eff gets 9999 and
		// is passed over.
		List<Battle2AI.AIFightEngine.SKILL> wk_skill_array = ai.skillEntry;
		foreach (var data in wk_skill_array)
		{
			if (! data.timing.Equals(1) 					// アクティブタイミングではない
				|| (isRide && data.condition.Equals(2))	// 騎乗時でかつ、騎乗不可のスキル 
				|| data.condition.Equals(1)					// だめなスキル
			) 
				continue;

			int eff_id = 9999;
			if(Enum.IsDefined(typeof(skill_eff), data.effect_id))
			{
				eff_id = (int)Enum.Parse(typeof(skill_eff), data.effect_id);
			}
			if (eff_id < 100)
			{
				// Effects apply one after another on cparam and compound: offense 200 with two 10
				// percent skills goes 200, 220, 242.
				SkillEffApply(ai.cparam, data, eff_id);
			}
		}
	}

	// 武器もちのスキルパラメタ追加
	public void AddWeaponSkillParam(Battle2AI.AIFightEngine.CHARADATA_AI ai, bool isRide, int kind, Battle2AI.AIFightEngine.CHARADATA_AI avatar=null)
	{
		List<Battle2AI.AIFightEngine.SKILL> wk_skill_array = ai.skillEntry;
		foreach (var data in wk_skill_array)
		{
			// The character's own skills are filtered here on timing and on condition 1 only;
			// riding does not exclude condition 2 skills. Effects from 100 up go to
			// SkillEffApply_forWeapon, including unknown ones as 9999, which match no case and
			// change nothing.
			if (! data.timing.Equals(1) 					// アクティブタイミングではない
				|| data.condition.Equals(1)					// だめなスキル
			) continue;

			int eff_id = 9999;
			if(Enum.IsDefined(typeof(skill_eff), data.effect_id))
			{
				eff_id = (int)Enum.Parse(typeof(skill_eff), data.effect_id);
			}			

			if (99 < eff_id)
			{
				// 武器のケースだけ処理
				SkillEffApply_forWeapon(ai.cparam, data, eff_id, kind);
			}
		}
		// When not riding and an avatar is given, that avatar's condition 2 skills are also
		// applied with this weapon kind.
		if (!isRide && avatar != null)
		{
			// 実際の車に乗っていないので「車にのっていて使えるスキル」だけのものを使う
			AddWeaponSkillParam(ai, kind,  avatar);
		}
	}

	public void AddWeaponSkillParam(Battle2AI.AIFightEngine.CHARADATA_AI ai, int kind, Battle2AI.AIFightEngine.CHARADATA_AI avatar)
	{
		if (avatar != null)
		{
			List<Battle2AI.AIFightEngine.SKILL> wk_skill_array = avatar.skillEntry;
			foreach (var data in wk_skill_array)
			{
				// Only the avatar's condition 2 skills count, with no timing check, unlike the
				// character's own skills.
				if (! data.condition.Equals(2)) continue;// 騎乗時のみ使えるスキルを発動

				int eff_id = 9999;
				if(Enum.IsDefined(typeof(skill_eff), data.effect_id))
				{
					eff_id = (int)Enum.Parse(typeof(skill_eff), data.effect_id);
				}

				if (99 < eff_id)
				{
					// 武器のケースだけ処理
					SkillEffApply_forWeapon(ai.cparam, data, eff_id, kind);
				}
			}
		}
	
	}



	protected void SkillEffApply(Battle2AI.AIFightEngine.PARAM_AI param, Battle2AI.AIFightEngine.SKILL skill, int eff = -1)
	{
		// A negative eff means the caller has not resolved effect_id, so it is parsed here; an
		// unknown name ends the call.
		if(eff < 0)
		{
			//データ上は文字列なのでID参照に
			if(Enum.IsDefined(typeof(skill_eff), skill.effect_id))
			{
				eff = (int)Enum.Parse(typeof(skill_eff), skill.effect_id);
			}
			else
				return;
		}
		//ここから下の処理は必ずID指定になるので処理速度UP
			switch (eff)
			{
				case (int)skill_eff.up_hp:
					// Each case adds val percent of the current value: e_hp 500 with val 10 adds
					// 50.
					param.e_hp += Mathf.RoundToInt((float)param.e_hp * skill.val * 0.01f);
					break;
				case (int)skill_eff.up_offense:
					param.offense += Mathf.RoundToInt((float)param.offense * (float)skill.val * 0.01f);
					break;
				case (int)skill_eff.up_defense:
					param.defense += Mathf.RoundToInt((float)param.defense * (float)skill.val * 0.01f);
					break;
				case (int)skill_eff.up_hit:
					param.hit += Mathf.RoundToInt((float)param.hit * (float)skill.val * 0.01f);
					break;
				case (int)skill_eff.up_avoidance:
					param.avoidance += Mathf.RoundToInt((float)param.avoidance * (float)skill.val * 0.01f);
					break;
				case (int)skill_eff.up_speed:
					param.speed += Mathf.RoundToInt((float)param.speed * (float)skill.val * 0.01f);
					break;
				// Both up_avoidance and up_avoid raise avoidance.
				case (int)skill_eff.up_avoid:
					param.avoidance += Mathf.RoundToInt((float)param.avoidance * (float)skill.val * 0.01f);
					break;
			}
	}


	protected void SkillEffApply_forWeapon(Battle2AI.AIFightEngine.PARAM_AI param, Battle2AI.AIFightEngine.SKILL skill, int eff = -1, int kind = 0)
	{
		if(eff < 0)
		{
			if(Enum.IsDefined(typeof(skill_eff), skill.effect_id))
			{
				eff = (int)Enum.Parse(typeof(skill_eff), skill.effect_id);
			}
			else
				return;
		}

		// ここからは必ずIDで処理
		switch (eff)
		{
			// Combat offense applies only for kind 1 and shoot offense only for kind 2, the same
			// kind values the weapon list splits on. The two all-weapon effects apply for any
			// kind.
			case (int)skill_eff.up_offense_equip_weapon_combat:
				if (kind.Equals(1))
				{
					param.offense += Mathf.RoundToInt(param.offense * skill.val * 0.01f);
				}
				break;
			case (int)skill_eff.up_offense_equip_weapon_shoot:
				if (kind.Equals(2))
				{
					param.offense += Mathf.RoundToInt(param.offense * skill.val * 0.01f);
				}
				break;
			case (int)skill_eff.up_weapon_all:
				param.offense += Mathf.RoundToInt(param.offense * skill.val * 0.01f);
				break;
			case (int)skill_eff.up_offense_weapon_all:
				param.offense += Mathf.RoundToInt(param.offense * skill.val * 0.01f);
				break;
		}
	}

	// 装備外した時のスキルを適用させる
	public void  SkillEffApply_for_unequip(Battle2AI.AIFightEngine.PARAM_AI param, List<Battle2AI.AIFightEngine.SKILL> skills, NR_parts_user_character data)
	{
		// Gathers the record's three weapon slots for the array overload.
		long[] user_weapon_id = new long[]{ data.user_weapon_id_1, data.user_weapon_id_2, data.user_weapon_id_3 };
		SkillEffApply_for_unequip(param, skills, user_weapon_id);
	}

	public void SkillEffApply_for_unequip(Battle2AI.AIFightEngine.PARAM_AI param, List<Battle2AI.AIFightEngine.SKILL> skills, AvatarEquipData data)
	{
		var user_weapon_id = data.user_weapon_id;
		SkillEffApply_for_unequip(param, skills, user_weapon_id);
	}

	public void SkillEffApply_for_unequip(Battle2AI.AIFightEngine.PARAM_AI param, List<Battle2AI.AIFightEngine.SKILL> skills, long[] datas)
	{
		// Any non-zero weapon id ends the call, so the bonus applies only when every slot is 0.
		foreach (var subData in datas) {
			if (0L != subData){
				return;
			}
		}
		//武器なしの時は、攻撃力を上げる
		foreach (var subData in skills)
		{
			// Skills are matched by their effect_id text against the name up_offense_unequip, with
			// no timing or condition check: offense 100 with val 20 becomes 120.
			if (subData.effect_id.Equals(AssembleyUtil.skill_eff.up_offense_unequip.ToString ()))
			{
				param.offense += Mathf.RoundToInt((float)param.offense * (float)subData.val * 0.01f);
			}
		}
	}

	/// <summary>
	/// キャラクターのパラメーターをサーバーに送信
	/// </summary>
	/// <param name="id"></param>
	/// <param name="collback"></param>
	public void UpdateServerParam(long id, Action collback)
	{
		NR_parts_user_character data = Global.param.user.GetUserCharacterData(id, false);
		if (null == data)
		{
			// A missing record calls back at once without sending anything.
			collback();
			return;
		}

		UpdateServerParam(data, collback);
	}

	public void UpdateServerParam(NR_parts_user_character i_data, Action collback)
	{
		// アバターの更新
		AvatarModelData avatarModelData = UpdateAvatarData(i_data);
		if (null == avatarModelData)
		{
			collback();
			return;
		}

		// キャラクターのパラメーターサーバー上書き送信
		NReq_organizechar_update_character_param nReq_organizechar_update_character_param = new NReq_organizechar_update_character_param();
		// UpdateAvatarData has just rebuilt avatarParam, and its userDataCache supplies the values
		// that are sent.
		Battle2AI.AIFightEngine.CHARADATA_AI work = avatarModelData.avatarParam.userDataCache;

		// ここから武器も追加
		var _wep = Global.param.user.GetUserCharacterWeaponData(i_data.user_weapon_id_1,false);
		if (null != _wep)
		{
			// Only weapon slot 1 is added, through SelectWeapon, so hp_max and cparam include that
			// weapon.
			Instance.SelectWeapon(work, _wep.master_data, _wep.enhance_num);
		}

		// The values sent come from cparam, the skill-adjusted stats, with hp_max cast to int;
		// collback runs when the response arrives.
		nReq_organizechar_update_character_param.start(
			work.id				,
			( int )work.hp_max	,
			work.cparam.hit		,
			work.cparam.offense	,
			work.cparam.avoidance	,
			work.cparam.defense	,
			work.cparam.speed	,
			work.cparam.perception	,
			work.cparam.combat	,
			work.cparam.operation	,
			work.cparam.operation	,	// スキル絡みなので生産系無効なので操作を割り当てます
			(NReq_organizechar_update_character_param.ResponseData m) => {
				collback();
			}
		);
	}



	public class WorkStatusData
	{
		public NR_parts_user_character				m_data;
		public NR_parts_user_character_param		m_data_param;
		public NR_parts_user_character_skill[]		m_data_array_skill;
		public NR_parts_user_character_armor[]		m_data_array_armor;
		public NR_parts_user_character_weapon[]		m_data_array_wepon;
		public WorkStatusData( 
			NR_parts_user_character					i_data,
			NR_parts_user_character_param			i_data_param,
			NR_parts_user_character_skill[]			i_data_array_skill,
			NR_parts_user_character_armor[]			i_data_array_armor,
			NR_parts_user_character_weapon[]		i_data_array_wepon
		)
		{
			// Stores the references it is given, so the arrays are shared with the caller, not
			// copied.
			m_data					= i_data;
			m_data_param			= i_data_param;
			m_data_array_skill		= i_data_array_skill;
			m_data_array_armor		= i_data_array_armor;
			m_data_array_wepon		= i_data_array_wepon;
		}
	}


	#region ENUM
	//OBJの分解用(現在は関節情報)
	private enum AnimationDatarColumn
	{
		/// <summary>
		/// Column positions in the animation text file, read in this order by GetNoHumanAnimation.
		/// </summary>
		animationId = 0,
		animationHelper,
		effectFrame,
		hitFrame,
		effectEndFrame,
		useCamera,
	}

	public enum CLASS_MARK_ICONS : int
	{
		jobMark01 = 110,
		jobMark03 = 120,
		jobMark02 = 130,
		jobMark04 = 140,
		jobMark05 = 210,
	}

	public enum CLASS_NAME_ICONS : int
	{
		jobName01 = 110,
		jobName03 = 120,
		jobName02 = 130,
		jobName04 = 140,
		jobName05 = 210,
	}

	/// <summary>
	/// メインとなるプレイヤーのアバター態勢
	/// </summary>
	public enum BASE_MODEL_TYPE_CODE
	{
		/// <summary>
		/// Member names are the model codes that GetAssetPath accepts, and their order matches the
		/// bone path arrays.
		/// </summary>
		AG,
		AL,
		AB,
		AJ,
		AM,
	}

	/// <summary>
	/// 動物のアバター態勢
	/// </summary>
	public enum BASE_ANIMAL_TYPE_CODE
	{
		/// <summary>
		/// Animal codes start at 100, the same number from which CheckAndLoadAvatarData treats a
		/// body as an animal.
		/// </summary>
		DG = 100,
		LO,
	}

	/// <summary>
	/// 装備の種類によって装着位置が変わるので特定のアルファベットで登録しておく。
	/// </summary>
	public enum CLOTHES_SLOT_CODE
	{
		/// <summary>
		/// Member names key CLOTHES_SLOT_CODE_LIST, where X has no entry. O is 10 and L is 24, the
		/// same numbers as the two combined keys of EQUIP_ARMOR_ICONS.
		/// </summary>
		X = 0,
		O = 10,
		H,
		A,
		L = 24,
		B,
		T,
		D,
		F,
	}
	/// <summary>
	/// アーマービットフィールド用定数
	/// </summary>
	public enum CLOTHES_TYPE_CODE
	{
		/// <summary>
		/// One bit per armor part. The names are the part codes in CLOTHES_SLOT_CODE_LIST and the
		/// values are the keys of EQUIP_ARMOR_ICONS. GetArmorTypeList reads the bits up to 64.
		/// </summary>
		hed = 1,
		bdy = 2,
		hnd = 4,
		leg = 8,
		fot = 16,
		fac = 32,
		acu = 64,
		acb = 128,
		oth = 256,
	}
	/// <summary>
	/// メッシュの中でも一部不透明部分だけを、色相させる
	/// </summary>
	public enum CLOTH_COLOR_CODE
	{
		/// <summary>
		/// Two-character names, the same length of code that GetColorName writes over the end of a
		/// material name.
		/// </summary>
		c0 = 0,
		c1,
		c2,
		c3,
		c4,
		c5,
		c6,
		c7,
		c8,
		c9,
	}
	/// <summary>
	/// メッシュ名称指定
	/// </summary>
	public enum HIR_TYPE_CODE
	{
		_hir_X_0000,
		_hir_X_0001,
		_hir_X_0002,
		_hir_X_0003,
		_hir_X_0004,
		_hir_X_0005,
		_hir_X_0006,
		_hir_X_0007,
		_hir_X_0008,
		_hir_X_0009,
		_hir_X_0010,
		_hir_X_0011,
		_hir_X_0012,
		_hir_X_0013,
	}
	// 男
	public enum MATERIAL_TYPE_BOY
	{
		AB,
		AJ,
	}
	// 女
	public enum MATERIAL_TYPE_GIRL
	{
		AG,
		AL,
	}
	public enum SKIN_MESH
	{
		fce0,	// 顔(スキン)
		bdy0,	// 体・手(スキン)
		leg0,	// 足(スキン)
		hnd1,	// 手(スキン)
	}
	public enum MODEL_TYPE_CODE
	{
		fce0, 
		hir1, 
		hir2, 
		hir3, 
		bdy0, 
		leg0, 
		hnd1, 
		hnd2, 
		fot1, 
		fot2, 
		fot3, 
	}
	public enum SKIN_COLOR_CODE
	{
		/// <summary>
		/// body_color is cast to this enum by ordinal, so 0 to 3 map to s1, s3, s5 and s7.
		/// </summary>
		s1,
		s3,
		s5,
		s7,
	}
	public enum EQUIP_AVATAR_ARM_ICONS
	{
		iArms06,		// 女モデルのみ
		iArms05,		// A2 - B2装備時
		iArms04,		// A2 - B2非装備時
	} 
	public enum EQUIP_ANIMAL_ARM_ICONS
	{
		iArms07,
	} 
	/// <summary>
	/// 性別
	/// </summary>
	public enum GENDER
	{
		/// <summary>
		/// Ordinal 0 means no gender, 1 male and 2 female. The equipment filters treat a
		/// condition_gender of 0 as open to every gender.
		/// </summary>
		なし,
		男性,		// boy
		女性,		// girl
	}
	#endregion
}
