/*
 * A panel for viewing and changing a character's three weapon slots. It uses the same one-shot
 * show and shut states: an AvatarEquipData in m_ExData runs Init and builds the slots, while an
 * ItemBase is taken as the result of the weapon chooser and goes to ChangeEnd. ItemClick records
 * the clicked slot, ViewItemStatus shows its weapon, and ViewChange stores the slot number in
 * avatarEquipData before opening UI_LIST_WEAPON. When the result comes back, the old weapon goes
 * back to the shared pool and the new one is taken out of it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アバター装備画面メインクラス
/// </summary>
public class AvatarWeaponSetUpUi : EquipMainUiBase
{
	/// <summary>武器装備ダイアログ</summary>
	public ML_PanelManager		MainPanelManager;
	
	/** 武器欄表示用データ */
	public List<EquipWeaponSlotItemData>	weaponEquipItems;
	/** 編集ボタン */
	public GameObject						changeButtonObj;
	/// <summary>
	/// Fetched from changeButtonObj on every Init.
	/// </summary>
	private UIButton						changeButton;
	/** ステータスボタン */
	public UIButton							dateilButton;
	/** アタッチメント */
	private AvatarDataUtil util;
	private AvatarDataIndex avatarIndex = null;
	private WeaponDataIndex weaponIndex = null;
	private ClothesSetUp setUp = null;
	private AvatarEquipData avatarEquipData;		///< ★装備品Index
	/// <summary>
	/// Left unchanged when the avatar key is not found, and MakeEquipList reads it unconditionally.
	/// </summary>
	private AvatarModelData myAvatar;
	/** 現在の選択アイテム	*/
	private ItemBase			selectItem;

	private void Awake ()
	{
		if(m_StateMachine == null)
			m_StateMachine = new SimpleStateMachine();

		m_StateMachine.Goto(_wait);
	}
	private void Update()
	{
		if(m_StateMachine != null)
			m_StateMachine.Update();
	}
	[HideInInspector]
	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);
		base.StartPanel();
	}
	
	/**
	 * @brief	終了演出を実行
	 * 
	 * 呼ばれたら以下を実行すること。
	 * ・[カーソル位置保存]無しの場合、カーソルをトップの先頭位置に戻す。
	 * ・Add/Pop/Change/Nonで指定した演出を再生
	 * ・終了演出を再生
	 * ・終了演出が終わってから実行される、戻り先のUIのGoSTartPanelを呼ぶ。
	 */
	[HideInInspector]
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);
		base.ShutPanel();
	}

	protected void _beforeShowPanel(bool i_bFirst)
	{
		if(m_ExData != null && m_ExData is AvatarEquipData)
		{
			avatarEquipData = (AvatarEquipData)m_ExData;
			dungionNowFlg	= avatarEquipData.dungionNow;
			setUp			= avatarEquipData.clothesSetUp;
			Init();
		}
		else if(m_ExData != null && m_ExData is ItemBase)
		{
			ChangeEnd((ItemBase)m_ExData);
		}

		_endRady();
		m_StateMachine.Goto(_wait);
	}
	
	protected void _beforeShutPanel(bool i_bFirst)
	{
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	public void Init()
	{
		//ユーティリティ
		if(util == null)
		{
			// The helper, avatar index and weaponIndex are captured only on the first Init; later
			// calls keep the weaponIndex taken from the first setUp.
			util = AvatarDataUtil.Instance;
			//アバター解析
			avatarIndex = AvatarAssemblerAPI.AvatarsDatas;
			//衣装解析
			weaponIndex = setUp.weaponDataIndex;
		}
		//モーダル
		if(null == myModal)
		{
			myModal = util.ModalInstance;
		}
		//アバター
		string key = avatarEquipData.user_character_id.ToString();
		// Avatars are keyed by the user_character_id as a string.
		if(avatarIndex.avatars.ContainsKey(key))
		{
			myAvatar = avatarIndex.avatars[key];
		}
		//ボタンの設定
		changeButton = changeButtonObj.GetComponent<UIButton>();
		changeButton.isEnabled = false;
		changeButtonObj.SetActive(!dungionNowFlg);
		// The status button stays disabled until a slot holding a weapon is clicked.
		dateilButton.isEnabled = false;

		//リストデータを作成
		MakeEquipList();
		//初期化
		selectItem = null;
	}
	private void MakeEquipList()
	{
		// The character's user_weapon_id_1..3 decide whether a slot is filled, while the weapon
		// shown comes from avatarEquipData.user_weapon_id[0..2].
		NR_parts_user_character myCharacter = Global.param.user.GetUserCharacterData(myAvatar.avatarParam.userDataCache.id, true);
				
		NR_parts_user_character_weapon weaponData;
		//武器1
		if(0 < myCharacter.user_weapon_id_1)
		{
			weaponData = weaponIndex.GetData(avatarEquipData.user_weapon_id[0]);
			weaponEquipItems[0].SetData_WeaponPart(weaponData, 0, ItemClick);
		}
		else
		{
			weaponEquipItems[0].SetDataEmpty(0, ItemClick);
		}
		//武器2
		if(0 < myCharacter.user_weapon_id_2)
		{
			weaponData = weaponIndex.GetData(avatarEquipData.user_weapon_id[1]);
			weaponEquipItems[1].SetData_WeaponPart(weaponData, 1, ItemClick);
		}
		else
		{
			weaponEquipItems[1].SetDataEmpty(1, ItemClick);
		}
		//武器3
		if(0 < myCharacter.user_weapon_id_3)
		{
			weaponData = weaponIndex.GetData(avatarEquipData.user_weapon_id[2]);
			weaponEquipItems[2].SetData_WeaponPart(weaponData, 2, ItemClick);
		}
		else
		{
			weaponEquipItems[2].SetDataEmpty(2, ItemClick);
		}
		
		// After rebuilding, the dummy toggle takes the selection and every slot is deselected,
		// matching selectItem being cleared in Init.
		dummyToggle.value = true;
		foreach(EquipWeaponSlotItemData data in weaponEquipItems)
		{
			data.SetToggleSelection(false);
		}
	}

	//アイテムクリック時
	public void ItemClick(ItemBase inData)
	{
		selectItem = inData;
		// The cast expects every clicked item to be a weapon slot; status is enabled only when
		// that slot holds weapon data.
		dateilButton.isEnabled = !(null == ((EquipWeaponSlotItemData)selectItem).myData);
		if(!dungionNowFlg)
		{
			// Editing is allowed outside a dungeon, with a character present whose helper_user_id
			// is 0.
			if(avatarEquipData.character != null)
			{
				if(avatarEquipData.character.helper_user_id.Equals(0L))			
				{
					changeButton.isEnabled = true;
				}
			}
		}
	}
	/** ステータスを確認	 */
	public void ViewItemStatus()
	{
		object data = null;
		if(selectItem is EquipWeaponSlotItemData)
		{
			NR_parts_user_character_weapon my_item = ((EquipWeaponSlotItemData)selectItem).myData;
			data = my_item;
		}
		// A non-slot selection passes null data to ViewDeteile.
		ViewDeteile(data,false);
	}

	/** 編集	 */
	public void ViewChange()
	{
		if(null == selectItem && !(selectItem is EquipWeaponSlotItemData))
		{
			return;
		}

		ML_UIPanelBase panel = MainPanelManager.GetPanel((int)UI_LIST.UI_LIST_WEAPON);
		avatarEquipData.item = selectItem;
		// WeaponChangeEnd uses selectEquipNo to index user_weapon_id, so the edited slot must
		// still be selectItem when the result returns.
		avatarEquipData.selectEquipNo = ((EquipWeaponSlotItemData)selectItem).slot;
		panel.m_ExData = avatarEquipData;
		MainPanelManager.PanelChangeByIndex((int)UI_LIST.UI_LIST_WEAPON, false);
	}

	/** 編集終了時	 */
	private void ChangeEnd(ItemBase chengeItem)
	{
		EquipChangeGeneralItemData itemData = null;
		//外部からデータ切り替え用のクリックイベントを発生させる為の処理
		itemData = (EquipChangeGeneralItemData)chengeItem;

		// The target slot is the one selected before ViewChange opened the chooser.
		WeaponChangeEnd((EquipWeaponSlotItemData)selectItem, itemData);
	}
	
	/// <summary>
	/// For example, if slot 1 holds weapon A and B is chosen: A goes back to the pool, the slot
	/// shows B, user_weapon_id[1] becomes B's id, and B is removed from the pool. Choosing nothing
	/// returns A and sets user_weapon_id[1] to 0.
	/// </summary>
	private void WeaponChangeEnd(EquipWeaponSlotItemData selectSlot, EquipChangeGeneralItemData changeItem = null)
	{
		//スロットにアイテムが入っていたら
		if(selectSlot.myData != null)
		{
			//変更前の武器データを戻す
			util.AddEquipData(selectSlot.myData);
		}

		//変更データがnullだったら
		if(null == changeItem || changeItem.myData == null)
		{
			// Empty results keep the slot number and click handler, leaving the slot empty.
			selectSlot.SetDataEmpty(selectSlot.slot, ItemClick);
			//装備情報を変更
			avatarEquipData.user_weapon_id[avatarEquipData.selectEquipNo] = 0;
			return;
		}
		
		//データを反映。
		NR_parts_user_character_weapon changeData = (NR_parts_user_character_weapon)changeItem.myData;
		selectSlot.SetData_WeaponPart(changeData);
		
		//装備情報を変更
		avatarEquipData.user_weapon_id[avatarEquipData.selectEquipNo] = changeData.user_character_weapon_id;
		
		//新規データから削除
		util.RemoveEquipData(changeData);
	}
}
