/*
 * Builds a tank model from a SummaryStatusParam and shows it in panel 0 of this object's
 * ML_PanelManager. SetPatam turns the response into a TankModelData. It matches the chassis,
 * turret and wheel by user id to master data, and places up to three weapons each for the chassis
 * and turret by slot. Init hands that data to a TankOneSetUp, whose asset bundle loader is stepped
 * once per Update. When assembly completes, the model is shown and passed to the caller.
 * ViewFinish hides the panel, destroys the assembly and clears the data.
 */
using UnityEngine;
using System.Collections.Generic;

public class VisitorTankSetUp : MonoBehaviour 
{
	/// <summary>
	/// This is fetched from the same GameObject on the first Init. Panel 0 receives the
	/// ModelViewData.
	/// </summary>
	private ML_PanelManager				m_PanelManager;
	// モデル
	private TankOneSetUp				setUp;
	private TankModelData				data;
	private TankDataUtil				util;
	private BasePartsDataIndex			baseIndex;
	private BasePartsDataIndex			partIndex;
	
	// 更新.
	void Update()
	{
		if (null != setUp && null != setUp.assetBundleLoader)
		{
			// The loader is stepped manually, once per frame.
			setUp.assetBundleLoader.MoveNext();
		}
	}
	
	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(SummaryStatusParam param, System.Action<GameObject>		onFinish)
	{

		SetPatam(param);
		// Init(onFinish) on its own reuses the data from the last SetPatam. After ViewFinish, data
		// is null, so that call would pass null to setUp.Init.
		Init(onFinish);
	}
	
	/// <summary>
	/// 一周目用の初期化
	/// </summary>
	public void Init(System.Action<GameObject>		onFinish)
	{
		if (null == setUp)
		{
			setUp = new TankOneSetUp();
		}
		
		if (null == m_PanelManager)
		{
			m_PanelManager = gameObject.GetComponent<ML_PanelManager>();
		}
		
		//レスポンス代理
		System.Action<string>		assembleResponce = delegate(string id){
			
			// This runs when assembly completes. The model is shown first, then the caller
			// receives the same GameObject. The id argument is not used.
			ViewModel(setUp.myTank);
			onFinish(setUp.myTank);
		};
		
		setUp.Init(data, assembleResponce);
	}
	
	/// <summary>
	/// 終了
	/// </summary>
	public void ViewFinish()
	{
		m_PanelManager.HidePanel(0);
		setUp.AssemblerDestroy();
		data = null;
	}
	
	/// <summary>
	/// パラメータのセット
	/// </summary>
	/// <param name="param">ステータスレスポンスから来たパラメータ</param>
	public void SetPatam(SummaryStatusParam param)
	{
		//ユーティルの初期化
		if (null == util)
		{
			util = TankDataUtil.Instance;
			// The indexes are built once per instance, on the first call.
			util.IndexInit();
		}
		
		//マスタデータインデックス
		baseIndex = util.baseDataIndex;
		partIndex = util.partDataIndex;
		
		//モデル初期化
		if (null == data)
		{
			data = new TankModelData();
		}
		
		//タンクの配列
		NR_parts_user_tank userTank = param.UserTank;
		
		//IDをセット
		data.id = userTank.user_tank_id.ToString();
		
		//モデル名をセット
		data.name = userTank.name;
		
		//編成後パラメータを作成
		data.tankParam = new AssembleTankParam();
		data.tankParam.SetData(param);
		
		//paramをセット　※仕様変更（遅延）用に保留
		if (null != param)
		{
			data.summaryStatusParam = param;
		}
		
		//モデルデータ
		TankModelStatus		tempModelData = new TankModelStatus();
		
		//パーツ部分
		Dictionary<string, PartData> bodyPartData = tempModelData.bodyPartList;
		if (null == bodyPartData)
		{
			bodyPartData = new Dictionary<string, PartData>();
			tempModelData.bodyPartList = bodyPartData;
		}
		
		// The base parts are looked up among UserTankBase by user id. An id with no match gives
		// null for that part.
		bodyPartData[util.PART_CHASSIS] = GetData(userTank.user_chassis_id, param.UserTankBase);
		bodyPartData[util.PART_TURRET] = GetData(userTank.user_turret_id, param.UserTankBase);
		bodyPartData[util.PART_WHEEL] = GetData(userTank.user_wheel_id, param.UserTankBase);
		tempModelData.bodyPartList = bodyPartData;
		
		//装備のセット(ボディー0番スロット)
		//武装情報をリスト化する
		Dictionary<string, PartData>	tempWeaponLists = new Dictionary<string, PartData>();
		
		//モデルID
		string myModel = ((NR_parts_mst_tank_base)bodyPartData[util.PART_CHASSIS].param).model;
		//slotHashList
		Dictionary<int, List<string>>	slotListHash = util.GetSlotHash(bodyPartData[util.PART_CHASSIS], 
			bodyPartData[util.PART_CHASSIS].joinVariations);
		//サーバー武装データ
		List<PartData>	serverWeaponDatas = new List<PartData>();
		// Position i in serverWeaponDatas pairs with slotListHash[i] inside GetWeaponList, so the
		// order 1, 2, 3 matters.
		serverWeaponDatas.Add(GetData(userTank.user_chassis_weapon_id_1, param.UserTankParts));
		serverWeaponDatas.Add(GetData(userTank.user_chassis_weapon_id_2, param.UserTankParts));
		serverWeaponDatas.Add(GetData(userTank.user_chassis_weapon_id_3, param.UserTankParts));
		
		
		tempWeaponLists = GetWeaponList(myModel, serverWeaponDatas, slotListHash);
		
		tempModelData.chassisWeaponList = tempWeaponLists;

		//武装リストを格納する
		tempModelData.weaponDataList = new List<PartData>(tempWeaponLists.Values);
		
		
		
		
		//装備のセット(タレット0番スロット)
		if (bodyPartData.ContainsKey(util.PART_TURRET)
			&& null != bodyPartData[util.PART_TURRET])
		{
			//モデルID
			myModel = ((NR_parts_mst_tank_base)bodyPartData[util.PART_TURRET].param).model;
			//slotHashList
			slotListHash = util.GetSlotHash(bodyPartData[util.PART_TURRET], 
				bodyPartData[util.PART_TURRET].joinVariations);
			//サーバー武装データ
			serverWeaponDatas = new List<PartData>();
			serverWeaponDatas.Add(GetData(userTank.user_turret_weapon_id_1, param.UserTankParts));
			serverWeaponDatas.Add(GetData(userTank.user_turret_weapon_id_2, param.UserTankParts));
			serverWeaponDatas.Add(GetData(userTank.user_turret_weapon_id_3, param.UserTankParts));
			
			
			tempWeaponLists = GetWeaponList(myModel, serverWeaponDatas, slotListHash);
			
			tempModelData.turretWeaponList = tempWeaponLists;
			
			//武装リストを格納する
			tempModelData.weaponDataList.AddRange(new List<PartData>(tempWeaponLists.Values));
		}
		else
		{
			// Without a turret, the turret list is empty and weaponDataList holds only the chassis
			// weapons.
			tempModelData.turretWeaponList = new Dictionary<string, PartData>(); 
		}
		
		//カラーを格納
		tempModelData.myColor = util.ColorConvarter(userTank.color);
		
		//格納
		data.modelData = tempModelData;
	}
	
	/// <summary>
	/// 格納データをマスタデータに変換する
	/// </summary>
	/// <returns>マスターデータに変換したパーツ</returns>
	public PartData GetData(long id ,NR_parts_user_tank_parts[] paets)
	{
		// An id of 0 or below means an empty slot and returns null without searching.
		if (0L >= id)
		{
			return null;
		}
		
		NR_parts_user_tank_parts targetData = null;
		
		for(int i = 0, i_max = paets.Length; i < i_max; i++)
		{
			// This is a linear search, and the first entry with a matching user id wins.
			if (id.Equals(paets[i].user_tank_parts_id))
			{
				targetData = paets[i];
				break;
			}
		}
		
		if (null == targetData)
		{
			return null;
		}
		
		PartData resultData = partIndex.GetPartData(targetData.master_data);
		
		return resultData;
	}
	public PartData GetData(long id ,NR_parts_user_tank_base[] bases)
	{
		NR_parts_user_tank_base targetData = null;
		
		for(int i = 0, i_max = bases.Length; i < i_max; i++)
		{
			if (id.Equals(bases[i].user_tank_base_id))
			{
				targetData = bases[i];
				break;
			}
		}
		
		if (null == targetData)
		{
			return null;
		}
		
		// Bases pass enhance_num along with the master data to the base index.
		PartData resultData = baseIndex.GetPartData(targetData.master_data, targetData.enhance_num);
		
		return resultData;
	}
	
	/// <summary>
	/// モデルビューへ描画依頼
	/// </summary>
	private void ViewModel(GameObject obj)
	{
		// The view uses ADULT_CENTER, and the data is set on the panel that ShowPanel returns.
		ModelViewData viewData = new ModelViewData(obj.transform, 
		                                           true, ModelViewData.VIEW_POINT.ADULT_CENTER);
		
		ML_UIPanelBase modelView = m_PanelManager.ShowPanel(0, false);
		modelView.m_ExData = viewData;
	}
	
	/// <summary>
	/// 武装整理
	/// </summary>
	public Dictionary<string, PartData> GetWeaponList(
		string partId, List<PartData> servarWeapons, Dictionary<int, List<string>> slotListHash)
	{
		//スロット情報のセット
		PartSlotDataIndex	slotIndex = util.partDataIndex.partSlotDataIndex;
		
		// Each placed weapon is stored under its slot's joinPath.
		Dictionary<string, PartData>	resultData = new Dictionary<string, PartData>();
		Dictionary<string, string>	pickUpDatas = new Dictionary<string, string>();
		
		int	weaponEnum = 11;
		
		for (int i = 0; i < 3; i++)
		{
			// Empty weapon entries are skipped. servarWeapons, slotListHash and each slot list
			// need at least three entries, or the indexing throws.
			if (null == servarWeapons[i])
			{
				continue;
			}
			
			PartData modelData = servarWeapons[i];
			List<string>	sloting = slotListHash[i];
			
			for (int j = 0; j < 3; j++)
			{
				if(!string.IsNullOrEmpty(sloting[j]))
				{
					// Slot position j maps to WEAPON_TYPE value 11 + j, so 11, 12 and 13. That
					// value's enum name becomes the key for the slot string passed to the slot
					// index.
					int ID = weaponEnum + j;
					pickUpDatas[((TankDataUtil.WEAPON_TYPE)ID).ToString()] = sloting[j];
				}
			}
			
			Dictionary<string, PartSlotData>	slotDatas
				= slotIndex.GetDataOfSlotNoAndSlotType(partId, pickUpDatas);
			
			// A weapon is placed only if the slot data has an entry for its partType. If two
			// weapons resolve to the same joinPath, the later one replaces the earlier.
			if (null != modelData 
				&& slotDatas.ContainsKey(modelData.partType))
			{
				resultData[slotDatas[modelData.partType].joinPath] = modelData;
			}
		}
		
		return resultData;
	}
}
