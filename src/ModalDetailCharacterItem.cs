/*
 * Shows the detail modal for tools and tank shells, and decides which warehouse buttons appear.
 * Owned items forward to the master overloads with only their protect flag added. The tool
 * overload records in m_is_use whether the item can be used from storage and then reapplies
 * SetKind, so the throw, pair and use buttons match the item; _Start applies SetKind once for the
 * current kind. updateThrowButton refreshes the pair button's enabled state only on the warehouse
 * screen.
 */
using UnityEngine;

/// <summary>
/// キャラのアイテム画面
/// </summary>
public class ModalDetailCharacterItem : ModalItemDetailBase
{
	#region NGUI - インスペクタ割り当て
	//------------------------------------------------------------
	/// <summary>
	/// アイテム種別テキスト
	/// </summary>
	[Space(10)]
	public UILabel m_tx_kind;
	/// <summary>
	/// 適応先テキスト
	/// </summary>
	public UILabel m_tx_target;
	/// <summary>
	/// 適応先スプライト
	/// </summary>
	public UISprite m_sp_target;

	/// <summary>
	/// 倉庫使用アイテム
	/// </summary>
	private bool m_is_use;

	/// <summary>
	/// アイテムペア
	/// </summary>
	public UIButton m_bt_throw_pair;
	#endregion

	protected override void _Start()
	{
		base._Start();

		// Applies the button layout for the kind already held, before any item has set m_is_use.
		SetKind(m_kind);
	}

	/// <summary>
	/// キャラ　アイテムの表示
	/// </summary>
	/// <param name="user_item"></param>
	public void SetItem(NR_parts_user_tool user_item)
	{
		SetItem(user_item.master_data, user_item.is_protect);
	}

	public void SetItem(NR_parts_user_tank_shell user_item)
	{
		SetItem(user_item.master_data, user_item.is_protect);
	}

	/// <summary>
	/// マスタ：キャラ　アイテムの表示
	/// </summary>
	public void SetItem(NR_parts_mst_tool mst_item, int is_protect = 0)
	{
		m_item_detail = mst_item.description;
		m_is_disposable = mst_item.is_disposable;

		string icon_name = MLIcon.GetToolIcon(mst_item.type, mst_item.kind);

		setItemInfo(mst_item.name, icon_name, mst_item.rarity, is_protect, 0);
		setMT(mst_item.item_id);
		setItemDetail(m_item_detail);
		m_tx_kind.text = MLTextUtility.GetToolKindText(mst_item.kind);
		// When target_1 is 0 the target icon and label are hidden; otherwise only the label text
		// is set, and neither object is reactivated here.
		if (mst_item.target_1 == 0)
		{
			m_sp_target.gameObject.SetActive(false);
			m_tx_target.gameObject.SetActive(false);
		}
		else
		{
			m_tx_target.text = MLTextUtility.GetTargetSideText(mst_item.target_1);
		}

		// Any positive store_use_flag counts as usable from storage; for example 2 gives true and
		// 0 gives false.
		m_is_use = mst_item.store_use_flag > 0;

		// Rerun after m_is_use changes so the warehouse buttons follow this item.
		SetKind(m_kind);
	}

	public void SetItem(NR_parts_mst_tank_shell mst_item, int is_protect=0)
	{
		m_item_detail = mst_item.description;
		m_is_disposable = mst_item.is_disposable;

		string icon_name = MLIcon.GetTankShellIcon();
		
		setItemInfo(mst_item.name, icon_name, mst_item.rarity, is_protect, 0);
		setMT(mst_item.item_id);
		setItemDetail(m_item_detail);
		// Shells have no kind field, so the label uses the tank parts text for the shell type with
		// a fixed second argument of 0.
		m_tx_kind.text = MLTextUtility.GetTankPartsTypeText ( (int)MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.SHELL, 0 );
		if (mst_item.attack_target_type == 0)
		{
			m_sp_target.gameObject.SetActive(false);
			m_tx_target.gameObject.SetActive(false);
		}
		else
		{
			m_tx_target.text = MLTextUtility.GetTargetRangeText ( mst_item.attack_target_type );
		}
	}

	/// <summary>
	/// 表示場所の設定
	/// </summary>
	/// <param name="kind"></param>
	[HideInInspector]
	public override void SetKind(ModalItemDetailBase.KIND kind)
	{
		base.SetKind(kind);

		// 一度もSetKindを呼んでいない場合にnullになる（ペアボタンはステータスパネルなどにあるので）
		if (kind == ModalItemDetailBase.KIND.WAREHOUSE)
		{
			// In the warehouse, a storage-usable item shows the pair and use buttons and hides
			// single throw; an item that is not usable shows only single throw.
			m_bt_throw.gameObject.SetActive(!m_is_use);			// 単体使用
			m_bt_throw_pair.gameObject.SetActive(m_is_use);		// ペア使用
			m_bt_use.gameObject.SetActive(m_is_use);			// 使用ケース
		}
		else if (kind == ModalItemDetailBase.KIND.WAREHOUSE_NO_USE)
		{
			m_bt_throw.gameObject.SetActive(true);				// 単体使用
			m_bt_throw_pair.gameObject.SetActive(false);		// ペア使用
			m_bt_use.gameObject.SetActive(false);				// 使用ケース
		}
		else if (m_bt_throw_pair != null)
		{
			m_bt_throw_pair.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// アイテム捨てるボタンの更新
	/// </summary>
	protected override void updateThrowButton()
	{

		// On any other kind nothing is refreshed here, not even the base throw button logic.
		if (m_kind == ModalItemDetailBase.KIND.WAREHOUSE)
		{
			base.updateThrowButton();

			bool isShelter = m_tg_lock.value;
			// The pair button is enabled only when the lock toggle is off and m_is_disposable is
			// 0.
			m_bt_throw_pair.isEnabled = false == isShelter && m_is_disposable == 0;
		}
	}

}
