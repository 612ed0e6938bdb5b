/*
 * Turns login bonus history into list rows and binds them to the list's materials. Each item key
 * in a history entry's item JSON becomes one row. Item name and icon come from the item master
 * when one exists, and otherwise from the currency helpers. The count is parsed from the JSON
 * field's string. With no history, 25 empty placeholder rows are made before loading.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class LoginBonusList : MLUIListTool
{
	//---------------------------------------------------------------------------
	void Start() 
	{

	}
	
	//---------------------------------------------------------------------------
	// データのセット / 設定
	//---------------------------------------------------------------------------
	public void Iintialize(List<NR_parts_user_login_bonus_history> i_UserHistory = null, List<NR_parts_mst_login_bonus> i_MstLoginBonus = null)
	{
		m_ListData = new List<ListDataBase>();
		int dayCount = 0;
		if (null != i_UserHistory)
		{
			dayCount = i_UserHistory.Count;
			// Rows are appended in history order and, within an entry, in JSON key order. For
			// example, an entry with two item keys yields two consecutive rows.
			i_UserHistory.Do((history) =>
			                 {
				JSONObject json = new JSONObject(history.item_json);
				
				json.keys.Do((itemId) =>
				{
					NR_parts_mst_login_bonus loginBonusMstItem = null;
					i_MstLoginBonus.Do((mstItem) =>
					                   {
						if(mstItem.item_id == itemId)
						{
							loginBonusMstItem = mstItem;
						}
					});
					
					// リストデータ生成
					LoginBonusListData listData = new LoginBonusListData();

					// アイテム情報はMST見なきゃわからない。 
					IItemPropertyMaster itemMaster = AppUtility.GetIItemPropertyMaster(itemId);
					// A null master means GetIItemPropertyMaster does not cover this id, so the
					// row's rarity stays 0.
					if(itemMaster == null)
					{
						//現在、装備・ハンマー・ガンナー情報をGetできないので、それ以外のアイテムはGetメソッドで特別処理。
						listData.m_ItemName = AppUtility.GetCurrencyDisplayName(itemId);
						listData.m_ItemIcon = AppUtility.GetCurrencyIconName(itemId);
					}else	
					{
						listData.m_ItemName = itemMaster.name;
						listData.m_ItemIcon = itemMaster.icon;
						listData.m_ItemRarity = itemMaster.rarity;
					}
					
					// アイテムのデータから良い感じにデータを作成。
					listData.m_ItemType = history.login_bonus_type;
					// int.Parse throws if the field's string is not a plain integer.
					listData.m_ItemNum = int.Parse(json.GetField(itemId).str);
					listData.m_ItemId = itemId;
					listData.m_BonusHistory = history;
					m_ListData.Add(listData);
				});
			});
		}else	// ロード前の対応。
		{
			dayCount = 10;
			m_ListData = new List<ListDataBase>();

			Enumerable.Range(0, 25).Do((index) =>
			{
				// リストデータ生成
				LoginBonusListData listData = new LoginBonusListData();
				m_ListData.Add(listData);
			});
		}
		
		// マテリアルの削除
		DeleteAllMaterials();
		// マテリアルの生成
		CreateMaterials(m_ListData.Count);
		// リストの更新
		UpdateList();
	}
	
	/// <summary>
	/// リストの更新
	/// </summary>
	public override void UpdateList()
	{
		if( null == m_Materials )
		{
			return;
		}

		// Indexes m_ListData by material index, which requires CreateMaterials to have made
		// exactly one material per row.
		m_Materials.Do((material, index) =>
		{
			MLUIBonusParts bonusParts = material.GetComponent<MLUIBonusParts>();
			LoginBonusListData listData = m_ListData[index] as LoginBonusListData;
			if(null != bonusParts)
			{
				bonusParts.m_ListId = index;
				bonusParts.Setting(listData);
			}
		});
	}

	/// <summary>
	/// ログインボーナスのリストデータ
	/// </summary>
	//---------------------------------------------------------------------------
	public class LoginBonusListData : MLUIListTool.ListDataBase
	{
		public NR_parts_user_login_bonus_history m_BonusHistory = null;
		public string	m_ItemId = string.Empty;
		public int		m_ItemType = 0;
		public int		m_ItemNum = 0;
		/// <summary>
		/// Placeholder name that stays on the empty rows created before loading, since they never
		/// set a name.
		/// </summary>
		public string	m_ItemName = "アイテム名です！";
		public string	m_ItemIcon = string.Empty;
		public int		m_ItemRarity = 0;

		public override void Destory()
		{
			m_BonusHistory = null;
			base.Destory();
		}
	}
}
