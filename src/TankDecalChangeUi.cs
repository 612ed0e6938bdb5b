/*
 * Shows the decals available for the tank's chassis as a scrollable grid. The user can pick one,
 * pick none, or unlock a missing decal with a matching tool item. Item objects are pooled:
 * ResetViewArea moves every shown item from usedItems into itemsStok and hides it, and
 * MakeDecalList reuses pooled items before it instantiates new ones. Choices go through SetMyDecal
 * to the top screen, which updates the model and the pending decal; Exect hands over to its
 * Decide. After each rebuild, a coroutine blocks input until every shown item reports that it has
 * loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TankDecalChangeUi : PartyViewUiBase
{
	public TankDecalItemData			noneItemIcon;
	public UIScrollView					scroll;

	public Transform 					itemViewArea;
	UIGrid 								grid;

	TankDataUtil						util;

	NR_parts_user_tank					myTankData;							// 元のデータ
	NR_parts_user_tank_decal			nowDecal;							// 現在の装備デカール
	NR_parts_user_tank_decal			oldDecal;							// 元の装備デカール
	Color32								myColor;

	/// <summary>
	/// Hidden items waiting to be reused; MakeDecalList takes them from the front.
	/// </summary>
	List<TankDecalItemData> 			itemsStok;
	/// <summary>
	/// Items currently shown, keyed by master decal id.
	/// </summary>
	Dictionary<string, TankDecalItemData> 	usedItems;

	TankColorChangeTopUi				topUi;

	/// <summary>
	/// Unlock request object, created on first use and reused for later unlocks.
	/// </summary>
	NReq_organizetank_unlock_tank_decal __unlocApi;
	NReq_organizetank_unlock_tank_decal unlocApi
	{
		get
		{
			if(__unlocApi == null)
			{
				__unlocApi = new NReq_organizetank_unlock_tank_decal();
			}
			return __unlocApi;
		}
	}

	/*
	===========================================================================
	*/
	private void Awake()
	{
		if(m_StateMachine == null)
		{
			m_StateMachine = new SimpleStateMachine();
		}

		m_StateMachine.Goto(_wait);
	}

	/*
	===========================================================================
	*/

	// Update is called once per frame
	void Update ()
	{
		if(m_StateMachine != null)
			m_StateMachine.Update();
	}

	/*
	===========================================================================
	*/
	[HideInInspector]
	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);

		base.StartPanel();
	}

	/*
	===========================================================================
	*/
	[HideInInspector]
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);

		base.ShutPanel();
	}

	/*
	===========================================================================
	*/
	/// <summary>
	/// パネルを開く場合の処理
	/// </summary>
	protected void _beforeShowPanel(bool i_bFirst)
	{
		if(m_ExData!=null && m_ExData is TankColorChangeTopUi)
		{
			topUi = (TankColorChangeTopUi)m_ExData;
			Init();
		}

		dummyToggle.value = true;

		_endRady();

		m_StateMachine.Goto(_wait);
	}

	/// <summary>
	/// パネルを閉じる場合の処理
	/// </summary>
	protected void _beforeShutPanel(bool i_bFirst)
	{
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	/// <summary>
	/// 初期化を行う
	/// </summary>
	public void Init()
	{
		if(util == null)
		{
			util = TankDataUtil.Instance;
		}

		if(itemViewArea != null)
		{
			grid = itemViewArea.GetComponent<UIGrid>();
		}

		if(itemsStok == null)
		{
			itemsStok = new List<TankDecalItemData>();
		}

		if(usedItems == null)
		{
			usedItems = new Dictionary<string, TankDecalItemData>();
		}

		myTankData = topUi.myTankData;
		// Both decals are reset before the lookup, so a tank without a decal opens with none
		// selected.
		oldDecal = null;
		nowDecal = null;
		if(!string.IsNullOrEmpty(myTankData.tank_decal_id))
		{
			oldDecal = Global.param.user.GetUserTankDecalDataAtDecalID(myTankData.tank_decal_id, false);
			nowDecal = oldDecal;
			NR_parts_mst_tank_decal data = Global.param.master.GetMstTankDecalData(nowDecal.tank_decal_id, false);
			// Pushes the equipped decal to the top screen, so the model shows it when the panel
			// opens.
			this.SetMyDecal(data);
		}

		// Color captured when the panel opens; SetMyDecal sends it back when no decal is selected.
		this.myColor = topUi.myColor;

		// Shown items are moved to the pool before the list is rebuilt, so they are reused rather
		// than duplicated.
		this.ResetViewArea();
		this.MakeDecalList();
	}

	/// <summary>
	/// （Private）アイテムをリスト化する
	/// </summary>
	private void MakeDecalList()
	{
		noneItemIcon.SetDataNone(this.SelectDecal);
		noneItemIcon.SetToggleSelection(true);

		var userData = new List<NR_parts_user_tank_decal>(Global.param.user.user_tank_decal_list.Values);
		int userLength = userData.Count;
		
		var masterData = new List<NR_parts_mst_tank_decal>(Global.param.master.mst_tank_decal_list.Values);
		
		string baseId = Global.param.user.GetUserTankBaseData (myTankData.user_chassis_id, true).tank_base_id;
		int numLength = masterData.Count;
		for (int i = 0; i < numLength; i++)
		{
			// Only decals whose base id matches the base of the tank's chassis are listed.
			if(!baseId.Equals(masterData[i].tank_base_id))
			{
				continue;
			}

			TankDecalItemData item;
			if(0 < this.itemsStok.Count)
			{
				// 未使用アイテムからアイテムをセット
				item = itemsStok[0];
				string mstTankDecaluelId = masterData[i].tank_decal_id;
				usedItems[mstTankDecaluelId] = item;
				item.VisibleItem(true);
				itemsStok.RemoveAt(0);
			}
			else
			{
				// 未使用アイテムがない場合は新規生成
				GameObject buff = (GameObject)Instantiate(util.GetDecalItemResource
				                                          ,util.POINT_ZEOR
				                                          ,util.ROTATE_IDENTITY);
				item = buff.GetComponent<TankDecalItemData>();
				string mstTankDecaluelId = masterData[i].tank_decal_id;
				usedItems.Add(mstTankDecaluelId, item);
			}

			// Linear search of the user's decals for this master id. An index of -1 means the user
			// does not own the decal, and the item then gets master data and the unlock handler
			// instead of the select handler.
			int nowNum = -1;
			for (int m = 0; m < userLength; m++)
			{
				if(masterData[i].tank_decal_id.Equals(userData[m].tank_decal_id))
				{
					nowNum = m;
					break;
				}
			}

			// マスターデータで解除済みか否かを確認
			if(0 <= nowNum)
			{
				// アイテムにユーザーの数値データを反映する
				item.SetData(userData[nowNum], this.SelectDecal);
			}
			else
			{
				// アイテムにマスターの数値データを反映する
				item.SetData(masterData[i], this.UnlockDecal);
			}

			// アイテムの親と大きさを再定義する
			item.transform.parent = this.itemViewArea;
			// Assigning a parent keeps the world scale, which can change the local scale, so the
			// local scale is reset to the utility's base size.
			item.transform.localScale = this.util.BASE_SIZE;

			if(nowDecal != null && nowDecal.tank_decal_id.Equals(masterData[i].tank_decal_id))
			{
				// Marks the item that matches the currently selected decal.
				item.SetSelectedItemn();
			}
		}

		// The grid and the scroll view are repositioned only after all items are in place.
		grid.Reposition();
		scroll.ResetPosition();

		// Input stays blocked until every shown item has loaded.
		StartCoroutine(_loadedCheck());
	}

	/// <summary>
	/// アイテムエリアを初期化する
	/// </summary>
	public void ResetViewArea()
	{
		if(this.usedItems != null && 0 < this.usedItems.Count)
		{
			List<string> nameBuff = new List<string>(this.usedItems.Keys);
			int usedLength = nameBuff.Count;
			for (int s = 0; s < usedLength; s++)
			{
				// The keys are copied first because usedItems is changed while they are walked.
				this.itemsStok.Add(this.usedItems[nameBuff[s]]);
				this.usedItems[nameBuff[s]].VisibleItem(false);
				this.usedItems.Remove(nameBuff[s]);
			}
		}
	}

	/// <summary>
	/// 決定ボタンを押してデカール調整画面を閉じる
	/// </summary>
	public void Exect()
	{
		topUi.Decide();
	}

	/// <summary>
	/// キャンセルボタンを押して元のデカールに戻る
	/// </summary>
	public void Cancel()
	{
		// Selects the none item, then restores the decal that was equipped when the panel opened;
		// if there was none, SetMyDecal sends the opening color.
		noneItemIcon.SetToggleSelection(true);

		nowDecal = oldDecal;
		NR_parts_mst_tank_decal data = null;
		if(nowDecal != null)
		{
			data = Global.param.master.GetMstTankDecalData(nowDecal.tank_decal_id, false);
		}
		this.SetMyDecal(data);
	}

	/// <summary>
	/// デカールを選択した場合の処理
	/// </summary>
	/// <param name="decalData">Decal data.</param>
	public void SelectDecal(TankDecalItemData decalData)
	{
		// When myData is null, SetMyDecal falls back to the opening color.
		nowDecal = decalData.myData;

		this.SetMyDecal(decalData.myMstData);
	}

	/// <summary>
	/// デカールがアンロックされていなかった場合の処理
	/// </summary>
	/// <param name="decal">Decal.</param>
	public void UnlockDecal(NR_parts_mst_tank_decal decal)
	{
		// The decal's type id is used to find the tool item that unlocks it; without such an item,
		// nothing happens.
		NR_parts_user_tool ticket = Global.param.user.GetUserToolData (decal.decal_type_id);

		if (ticket != null)
		{
			UIModalGeneralPurpose uiModal = TankDataUtil.Instance.GetGeneralModalInstance;
			string text = TextGet.GetText(StringTableKeys.KEY.tank_color_change_decal_get);
			string text2 = string.Format(text, ticket.name);

			// The text is formatted twice: first with the tool's name, then with its master data
			// name.
			UIModal modalProcess = uiModal.Confirm (string.Format(text2,ticket.master_data.name)
			                                        ,(e)=>
			        {
				        if(e)
				        {
							InteractionBlocker.Start();
					
							MLLoading.Show(false);
							this.unlocApi.start(decal.tank_decal_id, (int)ticket.user_tool_id, (r_e) =>
							{
						        InteractionBlocker.End();
						        MLLoading.Hide(false);
							
								// Stores the new decal and the updated tool record, then rebuilds
								// the grid so the decal appears as owned and selectable.
								Global.param.user.SetUserTankDecalList(r_e.user_tank_decal, true);
								Global.param.user.SetUserToolList(r_e.user_tool, true);

								this.ResetViewArea();
								this.MakeDecalList();
							});
						}
						return;
					}
					,UIModalCallbackTiming.Default
					,UIModalGeneralPurposeFlags.Big
					,false);
		}
	}

	/// <summary>
	/// （Private） 選択したデカールにて色調モデルのデカールを変更する
	/// </summary>
	/// <param name="decal">Decal.</param>
	private void SetMyDecal(NR_parts_mst_tank_decal decal)
	{
		// With no decal selected, the top screen gets the opening color, which also clears its
		// decal choice.
		if(nowDecal == null)
		{
			topUi.ColorChange(myColor);
		}
		else
		{
			topUi.DecalChange(decal);
		}
	}

	/// <summary>
	/// データをロード完了後に押せるようにする
	/// </summary>
	/// <returns>The loaded check.</returns>
	IEnumerator	_loadedCheck()
	{
		bool checkedFlg = false;
		InteractionBlocker.Start();
		MLLoading.Show(false);
		
		// Snapshot of the shown items; if there are none, the loop ends after one frame.
		List<TankDecalItemData> usedItemList = new List<TankDecalItemData>(this.usedItems.Values);
		
		while(!checkedFlg)
		{
			bool isAllLoaed = true;
			foreach(TankDecalItemData item in usedItemList)
			{
				// isAllLoaed stays true only if every item's loadedFlg is true; the check repeats
				// once per frame.
				isAllLoaed &= item.loadedFlg;
			}
			checkedFlg = isAllLoaed;
			yield return null;
		}
		
		MLLoading.Hide(false);
		InteractionBlocker.End();
	}
}
