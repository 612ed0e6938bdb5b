/*
 * Drives the equipment change screen for one avatar slot. The passed AvatarEquipData is kept as
 * the original, and a working copy is built from it. After the avatar loads, a pooled list of
 * unequipped weapons or armor for the slot is shown. Clicking an item changes the working copy
 * rather than the original, re-dresses the preview model and recomputes the after status.
 * EquipItem makes that the new before status and, for armor, saves and reloads the avatar. Update
 * steps both a SimpleStateMachine and a hand-driven load-wait coroutine, and updateFlg tells Back
 * whether to hand the equipped item to panel 2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Battle2AI;
using UnityEngine;

/// <summary>
/// アバター装備変更画面UI.
/// </summary>
public class AvatarEquipChangeUi : EquipChengeUiBase
{
	#region
	/// <summary>
	/// 表示ビュータイプ.
	/// </summary>
	private enum VIEW_TYPE
	{
		/// <summary>
		/// Weapon and Armor select which branch ItemClick, EquipItem, ViewModel and SaveAndLoad
		/// take; viewType is set by Init_Weapon and Init_Armor.
		/// </summary>
		Weapon = 0, //!< 武器装備変更にて表示ビュー.
		Armor = 1, //!< 防具装備変更にて表示ビュー.			
	};
	#endregion
	#region
	/// <summary>
	/// 待機StateMachine用の変数.
	/// </summary>
	private new void Awake()
	{	
		// The machine is created once and kept across Awake calls; starting in _wait means nothing
		// runs until StartPanel moves it on.
		if (m_StateMachine == null) {
			m_StateMachine = new SimpleStateMachine ();
		}
		m_StateMachine.Goto (_wait);
	}
	#endregion

	/// <summary>
	/// StateMachine StartFunciton定義
	/// </summary>
	[HideInInspector]
	public override void StartPanel ()
	{
		m_StateMachine.Goto (_beforeShowPanel);
		base.StartPanel ();
	}


	/// <summary>
	/// StateMachine EndFunciton定義
	/// </summary>
	[HideInInspector]
	public override void ShutPanel ()
	{
		m_StateMachine.Goto (_beforeShutPanel);
		base.ShutPanel ();
	}
		
	/// <summary>
	/// ビュー更新開始関数.
	/// </summary>
	/// <param name="i_bFirst">If set to <c>true</c> i b ファースト.</param>
	protected void _beforeShowPanel (bool i_bFirst)
	{
		// Only an AvatarEquipData payload starts loading; any other m_ExData skips to the
		// background and back to _wait, leaving the previous data in place.
		if (m_ExData != null && m_ExData is AvatarEquipData) {
			myEquipData = (AvatarEquipData)m_ExData;
			// workEquipData is a new object built from myEquipData, so previews in ItemClick edit
			// it while myEquipData keeps the original equipment for comparison and resets.
			workEquipData = new AvatarEquipData (myEquipData);
			// Reusing the passed clothesSetUp lets Init load into an existing setup; a null one
			// makes Init create its own.
			setUp = myEquipData.clothesSetUp;

			// ローディング画面のためのブロック
			InteractionBlocker.Start ();
			// Input is blocked and the loading screen shown here, and both are released only
			// inside the avatar data callback after Init has run.
			MLLoading.Show (false);
			PartyLoadAPI.Procession(()=>{
			AvatarAssemblerAPI.LoadData (myEquipData.user_character_id.ToString (), (e) => {
				AvatarAssemblerAPI.ReturnModel(e);
				// Init runs only after the avatar data is loaded, since it reads
				// AvatarAssemblerAPI.AvatarsDatas and loads the model by id.
				Init ();
				MLLoading.Hide (false);
				InteractionBlocker.End ();
			}, true
			);
			},this);
		}
		//ビュー更新
		modelViewUi.BgView (UIBgManager.BgKind.bg00_statusTank01);
		// The state returns to _wait at once, while loading continues in the callbacks above.
		m_StateMachine.Goto (_wait);
	}

	/// <summary>
	/// ビュー更新開始関数.
	/// </summary>
	/// <param name="i_bFirst">If set to <c>true</c> i b ファースト.</param>
	protected void _beforeShutPanel (bool i_bFirst)
	{
		// _endRady is called on shut as well as at the end of each Init_ method.
		_endRady ();
		m_StateMachine.Goto (_wait);
	}

	/// <summary>
	/// パラメータ初期化.
	/// </summary>
	private void Init ()
	{	
		// The character id as a string is the key into avatarIndex.avatars and into
		// setUp.LoadAvatar.
		string id = myEquipData.user_character_id.ToString ();

		// util doubles as the first-run flag: the singletons, the item pool, the used-item map and
		// the grid are fetched or created once and reused on every later open.
		if (util == null) {
			util = AvatarDataUtil.Instance;
			avatarIndex = AvatarAssemblerAPI.AvatarsDatas;
			myModal = util.ModalInstance;	
			modalManagerForItemDetail = util.DetailModalInstance;
			itemsStok = new List<EquipChangeGeneralItemData> ();
			usedItems = new Dictionary<long, EquipChangeGeneralItemData> ();
			grid = itemViewArea.gameObject.GetComponent<UIGrid>();
		}
		// When the id is absent from the index, myAvatar keeps whatever it held before.
		if (!string.IsNullOrEmpty (id) && avatarIndex.avatars.ContainsKey (id)) {
			myAvatar = avatarIndex.avatars [id];
		}
		//セットアップの生成
		if (setUp == null) {
			// A fresh setup is initialised with an empty key before loading; a passed-in setup
			// only needs the avatar loaded.
			setUp = new ClothesSetUp ();
			setUp.Init (string.Empty);
			setUp.LoadAvatar (id); 
		} else {
			setUp.LoadAvatar (id); 	
		}
		// The data indexes are taken from the setup on first use only.
		if (clothesIndex == null) {
			clothesIndex = setUp.clothesDataIndex;
			weaponIndex  = setUp.weaponDataIndex;
		}
		myParam = myAvatar.avatarParam.userDataCache;
		myCharacter = myEquipData.character;
		//基本パラメータ
		nameLabel.text = myAvatar.name;
		levelLabel.text = myParam.level.ToString ();

		// gender and character_class are cast to enums whose member names are used directly as
		// label text and sprite names.
		genderLabel.text = ((AvatarDataUtil.GENDER)myCharacter.gender).ToString ();
		classSprite.spriteName = ((AvatarDataUtil.CLASS_MARK_ICONS)myCharacter.character_class).ToString ();
		classNameSprite.spriteName = ((AvatarDataUtil.CLASS_NAME_ICONS)myCharacter.character_class).ToString ();

		// Each open starts uncommitted; Back reads updateFlg to decide whether to hand back the
		// new equipment.
		updateFlg = false;
		selectDataItem.SetDataNoSelect (null);
		// Icons from the previous open go back to the pool before the new list is built.
		ResetViewArea ();

		// 装備データスロットから装備データを取得して表示
		if (null != myEquipData.item && myEquipData.item is EquipArmorSlotItemData) {
			EquipArmorSlotItemData equip = (EquipArmorSlotItemData)myEquipData.item;

			Init_Armor (equip.slot, equip.myData);
		} else if (null != myEquipData.item && myEquipData.item is EquipWeaponSlotItemData) {
			EquipWeaponSlotItemData equip = (EquipWeaponSlotItemData)myEquipData.item;

			Init_Weapon (equip.slot, equip.myData);
		}
	}

	/// <summary>
	/// 武器装備変更時の初期設定.
	/// </summary>
	/// <param name="slot">Slot.</param>
	/// <param name="weaponData">武器情報.</param>
	public void Init_Weapon (int slot, NR_parts_user_character_weapon weaponData = null)
	{
		// selectSlot indexes workEquipData.user_weapon_id, where ItemClick writes the chosen
		// weapon.
		selectSlot = slot;
		// An id of 0 or below counts as no weapon held, so the equipped panel is shown empty and
		// the default pose played.
		if (weaponData != null && 0 < weaponData.user_character_weapon_id) {
			// 次は変更する物がなにか分からないので変更せず にする
			equipdDataItem.SetData (weaponData, null, null);
			equipdDataItem.ViewData ();
			equipdDataItem.SetEquipMarkActive (true);
			WeaponAnimation(weaponData);
		} else {
			equipdDataItem.SetDataEmpty (null);
			equipdDataItem.SetEquipMarkActive (false);
			WeaponAnimation (null);
		}

		List<NR_parts_user_character_weapon> weaponDatas = util.GetNoEquipedWeaponDatas (myEquipData, slot);

		string equipedId = string.Empty;

		attackTypeObj.SetActive(true);
		afterAttackType.text = string.Empty;
		beforeAttackType.text = string.Empty;

		// beforeParam is rebuilt from the current equipment and, when a weapon is held, passed
		// with its master data and enhance level to SelectWeapon.
		_beforeParam = util.GetWorkStatus (myEquipData);
		NR_parts_mst_character_weapon myWeapon = null;
		if (weaponData != null) {
			util.SelectWeapon (beforeParam, weaponData.master_data, weaponData.enhance_num, false);
			equipedId = weaponData.user_character_weapon_id.ToString ();
			beforeAttackType.text = MLTextUtility.GetTargetRangeText(weaponData.attack_target_type);
			myWeapon = weaponData.master_data;
		}

		// The remove icon carries no item data, so clicking it goes through the unequip branch of
		// ItemClick.
		if (null != removeIcon) {
			removeIcon.SetDataRemove (ItemClick);
			//ボタンを反転
			removeIcon.SetDetaileButtonActive (false);
		}

		// equipedId is empty when no weapon is held, so no list icon gets the equip mark.
		MakeEquipList (weaponDatas, equipedId);
		viewType = VIEW_TYPE.Weapon;

		setUp.SetWeaponPart (weaponData);
		beforeStatusView.Init (beforeParam, myWeapon);
		afterStatusView.Init (beforeParam, myWeapon);
		afterStatusView.SetColors (beforeParam, StatusViewUi.ViewType.Avatar);

		// Weapon mode hides status windows 2 and 3 and shows the offense attribute window;
		// Init_Armor does the reverse.
		beforeStatusView.SetActives(false, new int[]{2,3});
		afterStatusView.SetActives (false, new int[]{2,3});

		beforeStatusView.SetActives(true, new StatusViewUi.Windows[]{StatusViewUi.Windows.OffenseAttr});
		afterStatusView.SetActives (true, new StatusViewUi.Windows[]{StatusViewUi.Windows.OffenseAttr});

		_endRady ();
	}

	/// <summary>
	/// 防具装備変更時の初期設定.
	/// </summary>
	/// <param name="slot">Slot.</param>
	/// <param name="armor">防具情報.</param>
	public void Init_Armor (int slot, NR_parts_user_character_armor armor = null)
	{
		selectSlot = slot;

		if (armor != null && 0 < armor.user_character_armor_id) {
			// 次は変更する物がなにか分からないので変更せず
			equipdDataItem.SetData (armor, ItemClick, null);
			equipdDataItem.ViewData ();
			equipdDataItem.SetEquipMarkActive (true);
		} else {
			equipdDataItem.SetDataEmpty (null);
			equipdDataItem.SetEquipMarkActive (false);
		}

		// The armor screen plays the idle clip, while weapon mode uses WeaponAnimation's
		// weapon-wait pose.
		AvatarAssemblerAPI.PlayAnimation (setUp.myModel, "XX_mapwait");

		List<NR_parts_user_character_armor> armorDatas = util.GetNoEquipedDatasOfArmorType (myEquipData, slot);

		string equipedId = string.Empty;
		if (armor != null) {
			equipedId = armor.user_character_armor_id.ToString ();
		}

		//ボタンを反転
		if (null != removeIcon) {
			removeIcon.SetDataRemove (ItemClick);
			// removeIcon.myType holds the slot so an unequip click in ItemClick knows which armor
			// type to clear.
			removeIcon.myType = slot;
			removeIcon.SetDetaileButtonActive (false);
		}

		MakeEquipList (armorDatas, equipedId);
		viewType = VIEW_TYPE.Armor;

		attackTypeObj.SetActive(false);
	
		_beforeParam = util.GetWorkStatus (myEquipData);
		beforeStatusView.Init (beforeParam, StatusViewUi.ViewType.Avatar);
		afterStatusView.Init (beforeParam, StatusViewUi.ViewType.Avatar);
		afterStatusView.SetColors (beforeParam, StatusViewUi.ViewType.Avatar);

		beforeStatusView.SetActives(true, new int[]{2,3});

		afterStatusView.SetActives (true, new int[]{2,3});
				
		beforeStatusView.SetActives(false, new StatusViewUi.Windows[]{StatusViewUi.Windows.OffenseAttr});
		afterStatusView.SetActives (false, new StatusViewUi.Windows[]{StatusViewUi.Windows.OffenseAttr});

		_endRady ();
	}

	/// <summary>
	/// 装備リスト作成
	/// </summary>
	/// <param name="weaponData">武器情報リスト</param>
	/// <param name="equipedId">装備中のId</param>
	private void MakeEquipList (List<NR_parts_user_character_weapon> weaponData, string equipedId)
	{
		// The typed overloads flatten a list into parallel NR_Base and id lists, so index i in
		// both refers to the same item.
		List<NR_Base> list = new List<NR_Base> ();
		List<long> idList = new List<long> ();

		for (int i = 0, max = weaponData.Count; i < max; i++) {
			list.Add (weaponData [i]);
			idList.Add (weaponData [i].user_character_weapon_id);
		}
		MakeEquipList (list, idList, equipedId);	
	}

	/// <summary>
	/// 装備リスト作成
	/// </summary>
	/// <param name="armorData">防具情報リスト</param>
	/// <param name="equipedId">装備中のId</param>
	private void MakeEquipList (List<NR_parts_user_character_armor> armorData, string equipedId)
	{
		List<NR_Base> list = new List<NR_Base> ();
		List<long> idList = new List<long> ();
		for (int i = 0, max = armorData.Count; i < max; i++) {
			list.Add (armorData [i]);
			idList.Add (armorData [i].user_character_armor_id);
		}
		MakeEquipList (list, idList, equipedId);	
	}

	/// <summary>
	/// 装備リスト作成
	/// </summary>
	/// <param name="equipDatas">装備情報リスト</param>
	/// <param name="idList">装備IDリスト</param>
	/// <param name="equipedId">装備中のId</param>
	private void MakeEquipList (List<NR_Base> equipDatas,List<long> idList, string equipedId)
	{
		for (int i = 0, max = equipDatas.Count ; i < max ; i++) {

			EquipChangeGeneralItemData workIcon;

			// Pooled icons are taken from the front of the stock first; a new icon is instantiated
			// from the prefab only when the stock is empty.
			if (0 < itemsStok.Count) {
				workIcon = itemsStok[0];
				// usedItems is keyed by user item id, and ResetViewArea later returns every icon
				// in it to the stock.
				usedItems [idList[i]] = workIcon;
				workIcon.VisibleItem (true);
				itemsStok.RemoveAt (0);
			} else {
				GameObject itemObj = (GameObject)UnityEngine.Object.Instantiate (util.GetEquipItemResource, util.POINT_ZEOR, util.ROTATE_IDENTITY);
				workIcon = itemObj.GetComponent<EquipChangeGeneralItemData> ();
				usedItems [idList[i]] = workIcon;
			}
			workIcon.SetData (equipDatas [i], ItemClick, modalManagerForItemDetail);
			workIcon.ViewData();
			// Parent and scale are reapplied on every use, since new icons start at the position
			// and rotation util supplies.
			workIcon.transform.parent = itemViewArea;
			workIcon.transform.localScale = util.BASE_SIZE;

			// equipedId is compared as a string with the icon's myId; for example equipped id 105
			// matches only the icon whose myId is "105", which becomes nowEquipedIcon for
			// EquipItem to clear later.
			if (!string.IsNullOrEmpty (equipedId) && equipedId.Equals (workIcon.myId)) {
				workIcon.SetEquipMarkActive (true);
				nowEquipedIcon = workIcon;
			} else {
				workIcon.SetEquipMarkActive (false);
			}
		}
		// The grid is repositioned and the scroll reset after all icons are parented, so the
		// layout reflects the new count.
		grid.Reposition ();
		scroll.ResetPosition ();
	}

	/// <summary>
	/// 表示されているアイテムを解除
	/// </summary>
	private void ResetViewArea ()
	{
		if (usedItems != null && 0 < usedItems.Count) {
			// The keys are copied first because entries are removed inside the loop, which
			// enumerating the dictionary directly would not allow.
			List<long> keys = new List<long> (usedItems.Keys);
			for (int i = 0, max = keys.Count; i < max; i++) {
				itemsStok.Add (usedItems [keys [i]]);
				// Each icon is deselected and hidden before returning to the pool, so a reused
				// icon starts unselected; MakeEquipList makes it visible again.
				usedItems [keys [i]].SetToggleSelection(false);
				usedItems [keys [i]].VisibleItem (false);
				usedItems.Remove (keys [i]);
			}
		}
	}

	/// <summary>
	/// ステータス画面へ
	/// </summary>
	public void Back ()
	{
		// The model viewer is closed and its data dropped so the next ViewModel builds a fresh
		// ModelViewData.
		HideModel ();
		modelViewData = null;
		// Only a committed change passes equipdDataItem to panel 2; with no change the panel gets
		// null.
		if (updateFlg) {
			// An armor change takes a photo of the avatar under the loading block before the model
			// is destroyed; a weapon change leaves at once.
			if (VIEW_TYPE.Armor.Equals (viewType)) {
				InteractionBlocker.Start ();
				MLLoading.Show (false);

				util.GetPhoto (myAvatar.id, () => {
					setUp.AvatarDestroy ();
					AvatarAssemblerAPI.ReturnModel (myAvatar.id);
					// m_ExData of panel 2 is set before the panel change so that panel sees the
					// result when it opens.
					ML_UIPanelBase panel = m_PanelManager.GetPanel (2);
					panel.m_ExData = equipdDataItem;
					m_PanelManager.PanelChangeByIndex (2, false);
					MLLoading.Hide (false);
					InteractionBlocker.End ();
				});
			} else {
				setUp.AvatarDestroy ();
				AvatarAssemblerAPI.ReturnModel (myAvatar.id);
				ML_UIPanelBase panel = m_PanelManager.GetPanel (2);
				panel.m_ExData = equipdDataItem;
				m_PanelManager.PanelChangeByIndex (2, false);
			}
		} else {
			setUp.AvatarDestroy ();
			AvatarAssemblerAPI.ReturnModel (myAvatar.id);
			ML_UIPanelBase panel = m_PanelManager.GetPanel (2);
			panel.m_ExData = null;
			m_PanelManager.PanelChangeByIndex (2, false);
		}
	}

	/// <summary>
	/// アイテムを押したときの処理
	/// </summary>
	/// <param name="inData">In data.</param>
	public void ItemClick (ItemBase inData)
	{
		// An item with data and an id previews that item; one without them, such as the remove
		// icon, previews emptying the slot.
		if (null != inData && inData is EquipChangeGeneralItemData) {
			EquipChangeGeneralItemData workItem = (EquipChangeGeneralItemData)inData;

			nowSelecedIcon = workItem;

			if (workItem.myData != null && !string.IsNullOrEmpty (workItem.myId)) {
				selectDataItem.SetData (workItem.myData, null, null);
				selectDataItem.ViewData ();

				if (VIEW_TYPE.Weapon.Equals (viewType)) {
					NR_parts_user_character_weapon myWeaponData = (NR_parts_user_character_weapon)workItem.myData;	
					// Only the working copy's weapon for selectSlot changes; myEquipData is not
					// touched.
					workEquipData.user_weapon_id[selectSlot] = myWeaponData.user_character_weapon_id;
					setUp.SetWeaponPart (myWeaponData);
					WeaponAnimation (myWeaponData);

					afterAttackType.text = MLTextUtility.GetTargetRangeText(myWeaponData.attack_target_type);
				} else {
					NR_parts_user_character_armor myArmorData = (NR_parts_user_character_armor)workItem.myData;

					//WorkParamの変更
					workEquipData.Copy (myEquipData);
					workEquipData.SetArmorData (myArmorData.user_character_armor_id, myArmorData.type);
					//服ならばロード
					if (myArmorData.type < 32) {
						//反映
						Quaternion rote = setUp.myModel.transform.localRotation;
						// Types below 32 go through LoadWorkModel, which rebuilds the model, so
						// the local rotation is saved before and restored after to keep the user's
						// turned view.
						setUp.LoadWorkModel (workEquipData);
						setUp.myModel.transform.localRotation = rote;

						// When the model viewer is open (body hidden), it is pointed at the
						// rebuilt model and its animation restarted.
						if (body.activeSelf == false && null != modelViewUi) {
							modelViewUi.ModelChange (setUp.myModel);
							setUp.myModel.animation.Play();
						}

						// Set armor types, as matched by IsSetArmor, block input until the loader
						// finishes; the wait runs in equipCheck, stepped once per frame by Update.
						if (IsSetArmor (myArmorData.type)) {
							InteractionBlocker.Start ();
							MLLoading.Show (false);
							checker = equipCheck (() => {
								MLLoading.Hide (false);
								InteractionBlocker.End ();
							});
						}
					} 
					else {
						// Types of 32 and above are attached as accessories from master data and
						// type, without a model reload.
						setUp.SetAcc (myArmorData.master_data, myArmorData.master_data.type);
					}
					AvatarAssemblerAPI.PlayAnimation (setUp.myModel, "XX_mapwait");
				}
			} else {
				// 装備を外す情報を作る
				selectDataItem.SetDataEmpty (null);
				if (VIEW_TYPE.Weapon.Equals (viewType)) {
					setUp.SetWeaponPart (null);
					// 0 marks the weapon slot as empty in user_weapon_id.
					workEquipData.user_weapon_id[selectSlot]= 0;
					WeaponAnimation (null);
					afterAttackType.text = string.Empty;
				} else {
					//WorkParamの変更
					workEquipData.Copy (myEquipData);
					// For armor removal the type comes from the clicked icon's myType, which
					// Init_Armor set on removeIcon to the slot.
					workEquipData.SetArmorData (0, workItem.myType);
					//服ならばロード
					if (workItem.myType < 32) {
						//反映
						Quaternion rote = setUp.myModel.transform.localRotation;
						setUp.LoadWorkModel (workEquipData);
						setUp.myModel.transform.localRotation = rote;
						if (body.activeSelf == false && null != modelViewUi) {
							modelViewUi.ModelChange (setUp.myModel);
						}
					} else {
						setUp.SetAcc (null, workItem.myType);
					}
					AvatarAssemblerAPI.PlayAnimation (setUp.myModel, "XX_mapwait");
				}
			}
		}
		// The after status is recomputed from the working copy on every call, even when inData was
		// not an item icon.
		_afterParam = util.GetWorkStatus (workEquipData);

		if (VIEW_TYPE.Weapon.Equals (viewType)) {
			// The weapon is looked up again by the id stored in the working copy; when the lookup
			// returns null, afterParam is shown without weapon data.
			NR_parts_user_character_weapon display_weapon = Global.param.user.GetUserCharacterWeaponData (workEquipData.user_weapon_id[selectSlot], false);
			NR_parts_mst_character_weapon myWeapon = null;
			if (display_weapon != null) {
				myWeapon = display_weapon.master_data;
				util.SelectWeapon (afterParam, myWeapon, display_weapon.enhance_num, false);
			}

			afterStatusView.Init (afterParam, myWeapon);
			// Colors are set against the before weapon first and then against beforeParam.
			afterStatusView.SetColors (beforeStatusView.myWeapon, StatusViewUi.ViewType.Avatar);
			afterStatusView.SetColors (beforeParam, StatusViewUi.ViewType.Avatar);
		} else {
			afterStatusView.Init (afterParam, StatusViewUi.ViewType.Avatar);
			afterStatusView.SetColors (beforeParam, StatusViewUi.ViewType.Avatar);
		}

		// The change button is enabled after any click, including an unequip preview.
		changeButton.isEnabled = true;
	}

	/// <summary>
	///  アイテム装備時の処理
	/// </summary>
	public void EquipItem ()
	{
		// Nothing is committed until an item has been clicked.
		if (null == nowSelecedIcon) {
			return;
		}
		// Committing makes the after status the new before status, so later clicks compare against
		// what was just equipped.
		updateFlg = true;
		_beforeParam = afterParam;

		//変更前のステータスにして置く
		beforeStatusView.Copy (afterStatusView, StatusViewUi.ViewType.Avatar);
		//変更後のステータスを味方ステータスに設定
		afterStatusView.SetColors (beforeParam, StatusViewUi.ViewType.Avatar);
		if (VIEW_TYPE.Weapon.Equals (viewType)) {
			afterStatusView.SetColors (beforeStatusView.myWeapon, StatusViewUi.ViewType.Avatar);
		}
		beforeAttackType.text = afterAttackType.text;

		//装備アイテム情報の更新
		if (selectDataItem.myData != null) {
			equipdDataItem.SetData (selectDataItem.myData, null, null);
			equipdDataItem.ViewData ();
			equipdDataItem.SetEquipMarkActive (true);
		} else {
			equipdDataItem.SetDataEmpty (null);
			equipdDataItem.SetEquipMarkActive (false);
		}

		//表のチェック更新
		if (null != nowEquipedIcon) {
			nowEquipedIcon.SetEquipMarkActive (false);
		}
		// When the remove icon was chosen, the old mark is cleared and no list icon gets a new
		// one.
		if (!removeIcon.Equals (nowSelecedIcon)) {
			nowEquipedIcon = nowSelecedIcon;
			nowEquipedIcon.SetEquipMarkActive (true);
		}

		// Armor commits wait for the setup's load to end, then save and reload the avatar under
		// the loading block; weapon commits update only the UI here.
		if (VIEW_TYPE.Armor.Equals (viewType)) {
			InteractionBlocker.Start ();
			MLLoading.Show (false);
			//モデルセーブとロードを行う
			setUp.CollbackLoadEnd (() => {
				SaveAndLoad ();
				MLLoading.Hide (false);
				InteractionBlocker.End ();
			},this);
		}
	}

	/// <summary>
	/// 武器選択時に武器を構えるアニメーションを実行する
	/// </summary>
	/// <param name="w">武器情報.</param>
	private void WeaponAnimation (NR_parts_user_character_weapon w = null)
	{
		// "XX" is the model key used when no weapon is given; a weapon supplies its master model
		// key so the matching weapon-wait clip is chosen.
		string type = "XX";
		if (w != null) {
			type = w.master_data.model;
		}

		AnimationClip ac = AvatarAssemblerAPI.GetPlayAnimation (setUp.myModel.animation, AvatarAssemblerAPI.AnimationType._weaponwait, type);
		// If no clip matches the key, the current animation keeps playing.
		if (null != ac) {
			AvatarAssemblerAPI.PlayAnimation (setUp.myModel, ac.name);
		}
	}

	/// <summary>
	/// ビュー表示
	/// </summary>
	public override void ViewModel ()
	{
		// The view data is created once per visit and only retargeted at the current model
		// afterwards; Back clears it.
		if (modelViewData == null) {
			modelViewData = new ModelViewData (setUp.myModel.transform, true, ModelViewData.VIEW_POINT.ADULT_CENTER);
		} else {
			modelViewData.viewObj = setUp.myModel.transform;
		}

		// Armor mode focuses on the body part of the selected slot; weapon mode picks a whole-body
		// center from the character's body value, with 3 and 1 using the child center.
		if (VIEW_TYPE.Armor.Equals (viewType)) {
			modelViewData.viewPoint = ModelViewData.VIEW_POINT.SPECIFY;
			modelViewData.SetPoint (GetViewPoint (selectSlot), false);
		} else {
			//ちびの場合はC_Centerに合わせる
			int body = myCharacter.body;
			//ちびと子供じゃなかったら Adult_Center
			if (body.Equals (3) 
				|| myCharacter.body.Equals (1)) {
				modelViewData.viewPoint = ModelViewData.VIEW_POINT.CHILD_CENTER;
			} else {
				modelViewData.viewPoint = ModelViewData.VIEW_POINT.ADULT_CENTER;
			
			}
		}

		// The viewer panel gets the view data through m_ExData, and the equipment body is hidden
		// while it shows; HideModel reverses both.
		modelView = m_PanelManager.ShowPanel (modelViewersObject, false);
		modelView.m_ExData = modelViewData;
		body.SetActive (false);

		modelViewButton.SetActive (false);
		deteileViewButton.SetActive (true);
	}

	/// <summary>
	/// ビュー非表示
	/// </summary>
	public override void HideModel ()
	{
		m_PanelManager.HidePanel (modelViewersObject);
		body.SetActive (true);

		modelViewButton.SetActive (true);
		deteileViewButton.SetActive (false);
	}

	/// <summary>
	/// Maps a slot value to a bone name and returns the world position of the first transform,
	/// inactive ones included, whose name contains it; for example slot 16 searches for "Foot".
	/// Unlisted slots fall back to the adult center of modelViewData, or zero without it, and zero
	/// is also returned when there is no model or no name matches.
	/// </summary>
	private Vector3 GetViewPoint (int type)
	{

		if (setUp == null || null == setUp.myModel) {
			return Vector3.zero;
		}
		Transform[] ts = null;
		string search = string.Empty;

		switch (type) {
		case 8:
		case 24:
		case 128:
			ts = setUp.myModel.GetComponentsInChildren<Transform> (true);
			search = "Thigh";
			break;
		case 1:
		case 32:
			ts = setUp.myModel.GetComponentsInChildren<Transform> (true);
			search = "Head";
			break;
		case 16:
			ts = setUp.myModel.GetComponentsInChildren<Transform> (true);
			search = "Foot";
			break;
		}
		if (string.IsNullOrEmpty (search) || ts == null) {
			if (modelViewData != null) {
				return modelViewData.GetPoint (ModelViewData.VIEW_POINT.ADULT_CENTER);
			} else {
				return Vector3.zero;
			}
		} else {
			foreach (Transform t in ts) {
				if (t.name.Contains (search)) {
					return t.transform.position;
				}
			}
		}
		return Vector3.zero;
	}

	/// <summary>
	/// モデルのセーブとロード
	/// </summary>
	private void SaveAndLoad ()
	{
		//反映
		Quaternion rote = setUp.myModel.transform.localRotation;
		// Saving then reloading by id rebuilds the model from the saved equipment; the rotation
		// taken just above is reapplied afterwards.
		setUp.SaveAvatar (myAvatar.id);
		setUp.LoadAvatar (myAvatar.id);
		if (body.activeSelf == false && null != modelViewUi) {
			modelViewUi.ModelChange (setUp.myModel);
		}
		setUp.myModel.transform.localRotation = rote;

		if (VIEW_TYPE.Weapon.Equals (viewType)) {
			WeaponAnimation (null);
		} else {
			AvatarAssemblerAPI.PlayAnimation (setUp.myModel, "XX_mapwait");
		}
		// Existing view data is retargeted at the reloaded model and the viewer refreshed with it.
		if (modelViewData != null) {
			modelViewData.viewObj = setUp.myModel.transform;
			modelViewUi.ModelChange (setUp.myModel);
		}
	}

	/// <summary>
	/// セットアイテム判定
	/// </summary>
	/// <returns><c>true</c>, セットアイテム, <c>false</c> otherwise.</returns>
	/// <param name="myType">My type.</param>
	public bool IsSetArmor (int myType)
	{
		// Returns true only for the three combined armor types listed; any other value returns
		// false.
		bool result = false;
		MLConstantEnum.ITEM_TYPE_ARMOR[] types = new MLConstantEnum.ITEM_TYPE_ARMOR[]{
			MLConstantEnum.ITEM_TYPE_ARMOR.UPPER_LOWER, MLConstantEnum.ITEM_TYPE_ARMOR.UPPER_LEG, MLConstantEnum.ITEM_TYPE_ARMOR.UPPER_LOWER_LEG 
		};
		foreach (MLConstantEnum.ITEM_TYPE_ARMOR type in types) {
			result = myType.Equals ((int)type);
			if (result) {
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// チュートリアル用ボタン取得
	/// </summary>
	/// <returns>先頭アイテムのボタン.</returns>
	public UIButton GetTutrialButton ()
	{
		// Takes the first icon in usedItems' value order; at least one icon must be shown, or
		// indexing the empty list throws.
		List<EquipChangeGeneralItemData> data = new List<EquipChangeGeneralItemData> (usedItems.Values);
		UIButton target = data [0].button;
		return target;
	}

	/// <summary>
	/// ビュー格納用
	/// </summary>
	public GameObject body;
	public UILabel nameLabel;
	public UISprite classSprite;
	public UISprite classNameSprite;
	public UILabel genderLabel;
	public UILabel levelLabel;

	/// <summary>
	/// equipdDataItem shows what is currently in the slot, selectDataItem the clicked candidate.
	/// </summary>
	public EquipChangeGeneralItemData equipdDataItem;
	public EquipChangeGeneralItemData selectDataItem;

	public GameObject attackTypeObj;
	public UILabel beforeAttackType;
	public UILabel afterAttackType;

	public StatusViewUi beforeStatusView;
	public StatusViewUi afterStatusView;

	public EquipChangeGeneralItemData removeIcon;
	public UIButton changeButton;
	public UIScrollView scroll;
	public Transform itemViewArea;

	/// <summary>
	/// インベントリのGridコンポーネント
	/// </summary>
	private UIGrid grid;

	/// <summary>
	/// モデルのセットアップ
	/// </summary>
	private ClothesSetUp setUp;

	/// <summary>
	/// ビュー格納用
	/// </summary>
	private AvatarDataUtil util;

	/// <summary>
	/// アバター格納用
	/// </summary>
	private AvatarDataIndex avatarIndex;

	/// <summary>
	/// 武器データの格納用
	/// </summary>
	private WeaponDataIndex weaponIndex;

	/// <summary>
	/// 服データの格納用
	/// </summary>
	private ClothesDataIndex clothesIndex;

	/// <summary>
	/// 再利用待ちアイテムのリスト
	/// </summary>
	private List<EquipChangeGeneralItemData> itemsStok;

	/// <summary>
	/// 表示中オブジェクトの格納用
	/// </summary>
	private Dictionary<long, EquipChangeGeneralItemData> usedItems;

	/// <summary>
	/// 現在装備しているアイコン
	/// </summary>
	private EquipChangeGeneralItemData nowEquipedIcon;

	/// <summary>
	/// 現在選んでいるアイコン
	/// </summary>
	private EquipChangeGeneralItemData nowSelecedIcon;

	/// <summary>
	/// 元の装備情報
	/// </summary>
	private AvatarEquipData myEquipData;

	/// <summary>
	/// 変更アイテム情報で自分を計算するための計算用
	/// </summary>
	private AvatarEquipData workEquipData;

	//用意すべきデータはじめ(元のstatus)
	/// <summary>
	/// 元のステータス
	/// </summary>
	private AIFightEngine.CHARADATA_AI myParam;

	/// <summary>
	/// アバターデータ
	/// </summary>
	private AvatarModelData myAvatar;

	/// <summary>
	/// キャラクターデータ
	/// </summary>
	private NR_parts_user_character myCharacter;
	//用意すべきデータ終わり

	// 比較用
	private AIFightEngine.CHARADATA_AI _beforeParam;

	/// <summary>
	/// Both status getters create an empty CHARADATA_AI on first access, so callers can read them
	/// before any status has been computed.
	/// </summary>
	private AIFightEngine.CHARADATA_AI beforeParam{
		get{ 
			if (_beforeParam == null) {
				_beforeParam = new AIFightEngine.CHARADATA_AI ();
			}
			return _beforeParam;
		}
	}
	private AIFightEngine.CHARADATA_AI _afterParam;

	private AIFightEngine.CHARADATA_AI afterParam{
		get{ 
			if (_afterParam == null) {
				_afterParam = new AIFightEngine.CHARADATA_AI ();
			}
			return _afterParam;
		}
	}

	/// <summary>
	/// 選択中のスロット
	/// </summary>
	private int selectSlot = 0;

	/// <summary>
	/// 表示中のビュー
	/// </summary>
	private VIEW_TYPE viewType;

	/// <summary>
	/// 更新フラグ
	/// </summary>
	private bool updateFlg;

	/// <summary>
	///  終了を判定するチェック用コルーチン
	/// </summary> 
	private System.Collections.IEnumerator checker;

	/// <summary>
	/// 終了チェック
	/// </summary>
	/// <param name="endColl">End coll.</param>
	private System.Collections.IEnumerator equipCheck(System.Action endColl)
	{
		// Yields once per MoveNext while the loader is busy, then runs the callback and clears
		// checker so Update stops stepping it.
		while (setUp.myLoder.IsLoading){
			yield return null;
		}
		endColl ();
		checker = null;
	}


	/// <summary>
	/// Update steps the state machine and then the pending equipCheck iterator, one step each per
	/// frame; checker is advanced by hand here rather than through StartCoroutine.
	/// </summary>
	void Update ()
	{
		if (m_StateMachine != null) {
			m_StateMachine.Update ();
		}

		if (checker != null) {
			checker.MoveNext ();
		}
	}


}
