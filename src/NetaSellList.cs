/*
 * Builds and drives the sell list for topic-kind tools the user holds, in two modes chosen by
 * m_SellTypeToggle. In multi-select, each entry's m_bChack marks it for a bulk sale. In
 * single-select, the row toggles share a radio group and one item is sold in a chosen quantity.
 * Initialize or RefreshListForSell rebuild m_ListData from the global user tool list, and
 * UpdateList binds the pooled row objects for the current page. A confirmation modal's callback
 * reaches CallApiSellNeta, which builds a tool-id-to-count JSON object and an expected gold total
 * for _doApiSellNeta; on success the user data, labels and list are refreshed and the stored
 * completion action runs once.
 */
using UnityEngine; 
using System.Collections.Generic;
using UniLinq;

/// <summary>
/// ネタアイテムの売却機能を担当
/// </summary>
public class NetaSellList : MLUIListTool
{
    /// <summary>Master values this list filters on: kind 3 tools are the topic items.</summary>
    enum MASTER_DATA_ID
    {
        R_PARTS_USER_TOOL_KIND_3 = 3,
    }

    /// <summary>
    /// Per-row data. m_bChack keeps a multi-select mark on the entry itself, so the mark survives
    /// paging while the pooled rows are rebound.
    /// </summary>
    public class NataSellListData : MLUIListTool.ListDataBase
	{
		public NetaSellList		m_ListTool;
		public NR_parts_user_tool	m_UserTool;
		public NR_parts_mst_tool	m_MstTool;
		public bool					m_bChack = false;

		public override void Destory()
		{
			m_ListTool = null;
			m_MstTool = null;
			m_UserTool = null;
			base.Destory();
		}
	}

	/// <summary>選択からの売却リスト </summary>
	List<NataSellListData>			m_SellChackList;

	/// <summary>単品売却のデータ </summary>
	NataSellListData				m_SellChackData;


	/// <summary>売却処理が完了したか </summary>
	bool							m_bSellComp = false;
	/// <summary>売却完了したあとにさせたい処理 </summary>
	System.Action					m_ActionSellComp;


	NReq_bar_sell_topic_item		m_ReqSellTopic;
	NReq_bar_sell_topic_item.ResponseData m_ResSellTopic;


	public UIModalManager				m_ModalManager;
	public ShopModalSellNumW			m_SellNumW;					//売却させる個数を指定させるモーダル
	public ShopModalSellChkLotW			m_SellChkLotW;				//複数売却確認モーダル
	public UIModalItemDetailPack		m_ModalItemDetalPack;
	public UIToggle						m_SellTypeToggle;
	public UIButton						m_SellBtn;
	public UILabel						m_TxGoldPoint;
	public UILabel						m_TxItemInfo;
	public UILabel						m_TxEmptyMessage;

	readonly string	CTX_SELL_TOPIC_ITEM_LOCK			= "道具がロックされています。";
	readonly string CTX_SELL_TOPIC_ITEM_NONE			= "道具が存在しません。";
	readonly string CTX_SELL_TOPIC_ITEM_NUMBER_NOT_ENOUGH = "道具の個数が足りません。";
	readonly	string CTX_SELL_TOPIC_GOLD_NOT_MATCH		= "処理に失敗しました。";

	/// <summary>
	/// Upper limit on toggles that are on, checked in OnClickElement; going over it raises a
	/// caution that turns off the row that pushed the count past it.
	/// </summary>
	readonly int SELECT_MAX_NUM = 10;

	//==========================================================
	// アイテム詳細モーダル開く
	//==========================================================
	[HideInInspector]
	public void _openNetaDetail(int i_id)
	{
		// i_id is the m_ListId that SetDelegate stored as the delegate parameter, so it indexes
		// m_ListData directly.
		var detailNetaData = m_ListData[i_id] as NataSellListData;

		// In multi-select mode the detail modal only offers OK; in single-select mode it is opened
		// with the SELL kind and a result callback.
		if(m_SellTypeToggle.value)
		{
			m_ModalItemDetalPack.m_kind = ModalItemDetailBase.KIND.OK;
			m_ModalItemDetalPack.SetItemId(detailNetaData.m_MstTool.item_id, false, null);
		}
		else
		{

			m_ModalItemDetalPack.m_kind = ModalItemDetailBase.KIND.SELL;																	//リスト別にモーダル開くように変更
			//詳細モーダルで売るを押したらモーダルを開くように変更
			m_ModalItemDetalPack.SetItemId(detailNetaData.m_MstTool.item_id, false, (res)=>{
				// Any result other than 4 ends here; only 4 goes on to the quantity modal.
				if(res != 4){
					return;
				}
				// Stored because _sellProcessForNeta reads m_SellChackData when the quantity modal
				// confirms.
				m_SellChackData = detailNetaData;
				///売却数を確認するモーダルを開く
				m_ModalManager.Open<ShopModalSellNumW>(m_SellNumW)
					.Args(
						new ItemPropertyUserWrapForSell<IItemPropertyUser>(detailNetaData.m_UserTool,detailNetaData.m_UserTool.num), 
						MLConstantEnum.SHOP_TYPE.G,
						_sellProcessForNeta);
			});
		}


	}
		
	//==========================================================
	// 毎回リセットする部分はここで
	//==========================================================
	public void Initialize()
	{
		// Page size; it must be set before CreateMaterials, which builds this many pooled row
		// objects.
		m_DisplayAtPage = 30;
		m_SellBtn.isEnabled = false;
		// The list data must exist before _updatePager and UpdateList read it.
		_createListData();
		_updatePager();

		DeleteAllMaterials();
		CreateMaterials(m_DisplayAtPage);
		UpdateList();

		if(null != m_SellTypeToggle)	//TEST
		{
			// Reapplies the current mode to the fresh rows, resetting toggles and re-evaluating
			// the sell button.
			_SetToggleBtn(m_SellTypeToggle.value);
		}
		m_ScrollView.ResetPosition();
	}

	//==========================================================
	// 所持アイテム情報からリスト情報を作成する
	//==========================================================
	void _createListData()
	{

		m_ListData = new List<MLUIListTool.ListDataBase>();
		// With master data, entries come from the user's tool list, skipping counts of zero or
		// less, locked tools and any kind other than 3.
		if(Global.param.master != null)
		{
			Global.param.user.user_tool_list.Do( userTool =>{

				if(0>=userTool.Value.num)
				{
					return;
				}

				//ロックされている場合
				if(userTool.Value.is_protect == (int)ConstValue.LOCK_STATE.ON)
				{
					return;
				}

				if(userTool.Value.kind == (int)MASTER_DATA_ID.R_PARTS_USER_TOOL_KIND_3)
				{
					var lisfData = new NataSellListData();
					lisfData.m_ListTool = this;
					lisfData.m_UserTool	= userTool.Value;
					lisfData.m_MstTool	= userTool.Value.master_data;

					m_ListData.Add(lisfData);
				}
			});
		}
		else
		{
			m_ListData = new List<MLUIListTool.ListDataBase>();
			// With no master data, the list is filled with 25 dummy entries instead.
			Enumerable.Range(0,25).Do((index)=>{
				var lisfData = new NataSellListData();
				lisfData.m_ListTool = this;
				lisfData.m_MstTool	= DummyDataUtility.CreateMstTool();
				lisfData.m_UserTool	= DummyDataUtility.CreateUserTool();
				m_ListData.Add(lisfData);
			});

		}
	}

	//==========================================================
	// リスト更新
	//==========================================================
	public override void UpdateList()
	{
		if(m_ListData == null)return;

		int count = 0;

		// Rows are pooled: row index plus m_StartIndex gives the m_ListData entry, and rows at or
		// beyond _getDisplayNum() are hidden.
		m_Materials.Do((material, index)=>{

			if(index < _getDisplayNum())
			{
				material.SetActive(true);

				var listPartsManager = material.GetComponent<MLUINetaParts>();
				if(null != listPartsManager)
				{
					// This id is what _openNetaDetail and OnClickElement receive for the row.
					listPartsManager.m_ListId = index + m_StartIndex;
					var listData = m_ListData[(index + m_StartIndex)] as NetaSellList.NataSellListData;
					if(listData != null)
						listPartsManager.Setting(listData);

					// The detail handler is referred to by its name as a string, so that method's
					// name must stay in step with this literal.
					NGUIEventDelegate del = new NGUIEventDelegate(this, "_openNetaDetail");
					listPartsManager.SetDelegate(del);
					count++;
				}
			}
			else
			{
				material.SetActive(false);
			}
		});

		// count only grows for shown rows that carry an MLUINetaParts, so an empty page shows the
		// empty message.
		if(0 >= count){
			m_TxEmptyMessage.gameObject.SetActive(true);
		}else{
			m_TxEmptyMessage.gameObject.SetActive(false);
		}
		GetComponent<UIGrid>().Reposition();
	}

	//==========================================================
	// 売却
	//==========================================================
	public void OnSellClick()
	{
		// Multi-select: every entry with m_bChack set, on any page, goes into m_SellChackList for
		// the bulk confirmation modal.
		if(m_SellTypeToggle.value)
		{
			m_SellChackList = new List<NetaSellList.NataSellListData>();
			m_ListData.Do((data , index)=>{
				var listData = data as NataSellListData;
				if(listData.m_bChack)
				{
					m_SellChackList.Add( listData );
				}
			});

			if(0 >= m_SellChackList.Count)return;

			var tools = new List<NR_parts_user_tool>();
			m_SellChackList.Do((listData)=>{
				tools.Add(listData.m_UserTool);
			});

			//まとめて売却確認モーダル表示
			m_ModalManager.Open<ShopModalSellChkLotW>(m_SellChkLotW)
				.Args(
					tools.Cast<IItemPropertyUser>().SplitToWrap().ToArray(),
					MLConstantEnum.SHOP_TYPE.G,
					_sellProcessForNetaMeny);
		}
		else
		{


			//ラジオボタンで選んで一意を売却
			m_Materials.Do((mat, index)=>{
				// Material index is offset by m_StartIndex to get the m_ListData index.
				if(mat.GetComponent<MLUINetaParts>().m_Tgl.value)
				{
					// Single-select: the row whose toggle is on supplies m_SellChackData, and the
					// quantity modal starts from its full held count.
					m_SellChackData = null;
					m_SellChackData = m_ListData[index + m_StartIndex] as NataSellListData;
					//売却数を確認するモーダルを開く
					m_ModalManager.Open<ShopModalSellNumW>(m_SellNumW)
						.Args(
							new ItemPropertyUserWrapForSell<IItemPropertyUser>(m_SellChackData.m_UserTool,m_SellChackData.m_UserTool.num), 
							MLConstantEnum.SHOP_TYPE.G,
							_sellProcessForNeta);
				}
			});

		}
	}
//===================================================
// 複数売却モーダルからの売却
//===================================================
	void _sellProcessForNetaMeny(System.Action i_EndAction)
	{
		// The completion action is held until the server replies; _doApiSellNeta runs it on
		// success and then clears it.
		m_ActionSellComp = i_EndAction;
		CallApiSellNeta(m_SellChackList);
	}
//===================================================
// 売却数を確認するモーダルからの売却
//===================================================
	void _sellProcessForNeta(System.Action i_EndAction, int i_num)
	{
		m_ActionSellComp = i_EndAction;
		// i_num is the quantity picked in the modal; m_SellChackData was set before the modal
		// opened.
		CallApiSellNeta(m_SellChackData.m_MstTool, m_SellChackData.m_UserTool ,i_num);
	}

	//===========================================================
	// 単品売却のAPIコール
	//===========================================================
	[HideInInspector]
	public void CallApiSellNeta(	NR_parts_mst_tool	i_MstTool,
								NR_parts_user_tool	i_UserTool,
							 	int					i_SelectNum)
	{
		// Input blocking and the loading indicator are ended at the top of the response callback
		// in _doApiSellNeta.
		InteractionBlocker.Start();
		MLLoading.Show();
		//道具ID：購入数IDをセットするObject
		var json = new JSONObject(JSONObject.Type.OBJECT);
		// Maps the user tool id to the count as a string, e.g. id 1201 selling 3 gives
		// {"1201":"3"}.
		json.AddField(i_UserTool.user_tool_id.ToString() , i_SelectNum.ToString());

		// The expected gold total is sent with the request; a SHOP_GOLD_NOT_MATCH reply is shown
		// as a failure.
		int gold = AppUtility.CalcItemSalePriceJustOne(i_MstTool.sale_price, i_SelectNum, true);

		_doApiSellNeta(json.ToString() , gold);
	}

	//===========================================================
	// 複数売却のAPIコール
	//===========================================================
	[HideInInspector]
	public void CallApiSellNeta(List<NetaSellList.NataSellListData>	i_SellList)
	{
		//売却数が一つだけの場合はそもそもまとめて売却したことにしない
		if(i_SellList.Count == 1)
		{
			//単品売却モーダルに切り替え
			CallApiSellNeta(i_SellList[0].m_MstTool, i_SellList[0].m_UserTool ,i_SellList[0].m_UserTool.num);
			// Returns after handing the one-entry case to the single-item path, so the bulk JSON
			// below is only built for two or more entries.
			return;
		}

		//道具ID：購入数IDをセットしていくObject
		var json = new JSONObject(JSONObject.Type.OBJECT);

		var gold = 0;
		//売却リストのデータから購入ID情報、売却ゴールドを算出する
		i_SellList.Do(netaSellListData =>
			{
				// Every count in the bulk request is sent as "0", e.g. two entries give
				// {"a":"0","b":"0"}. The gold total still adds each tool's price for its full held
				// count.
				json.AddField(netaSellListData.m_UserTool.user_tool_id.ToString() , "0");
				gold += AppUtility.CalcItemSalePriceJustOne(netaSellListData.m_MstTool.sale_price, netaSellListData.m_UserTool.num, true);
			});

		_doApiSellNeta(json.ToString() , gold);
	}

	void _doApiSellNeta(string	i_Json	, int i_Gold)
	{
		m_ReqSellTopic = new NReq_bar_sell_topic_item();
			m_ReqSellTopic.start(i_Json ,i_Gold, res =>
			{
				InteractionBlocker.End();
				MLLoading.Hide();

				// Four shop error codes each get their own caution text. Any other response goes
				// to ErrorCheck.ResponceErrorCheck, and the sale is applied only when that call
				// returns false.
				if(res.header.error_code == (int)ErrorCheck.USER_ERROR.SHOP_TOOL_MISSING)
				{
					m_ModalManager.GetComponent<UIModalGeneralPurpose>().Alert(CTX_SELL_TOPIC_ITEM_NONE, null, UIModalGeneralPurposeFlags.Caution);
				}
				else if(res.header.error_code == (int)ErrorCheck.USER_ERROR.SHOP_ITEM_LOCKED){
					m_ModalManager.GetComponent<UIModalGeneralPurpose>().Alert(CTX_SELL_TOPIC_ITEM_LOCK, null, UIModalGeneralPurposeFlags.Caution);
				}
				else if(res.header.error_code == (int)ErrorCheck.USER_ERROR.SHOP_STOCK_SHORTAGE){
					m_ModalManager.GetComponent<UIModalGeneralPurpose>().Alert(CTX_SELL_TOPIC_ITEM_NUMBER_NOT_ENOUGH, null, UIModalGeneralPurposeFlags.Caution);
				}
				else if(res.header.error_code == (int)ErrorCheck.USER_ERROR.SHOP_GOLD_NOT_MATCH){
					m_ModalManager.GetComponent<UIModalGeneralPurpose>().Alert(CTX_SELL_TOPIC_GOLD_NOT_MATCH, null, UIModalGeneralPurposeFlags.Caution);
				}
				else if(!ErrorCheck.ResponceErrorCheck(res.header))
				{
					// The user params and tool list are replaced before the list is rebuilt,
					// because _createListData reads Global.param.user.
					Global.param.user.SetUserParam(res.user_param);
					Global.param.user.SetUserToolList(res.user_tool);
					_updateTxGold();
					_updateTxWh();
					RefreshListForSell();

					// Runs the stored completion action once; clearing it keeps a later sale from
					// running it again.
					if(m_ActionSellComp != null)
					{
						m_ActionSellComp();
						m_ActionSellComp = null;
						m_bSellComp = true;
					}
				}
			});
	}
		
//==============================================
// リストを複数売却対象からおなじものがあったら消す
//==============================================
	[HideInInspector]
	public void RefreshListForSetSell(List<NetaSellList.NataSellListData> i_SellList)
	{
		// Removes every entry whose user tool id matches one in i_SellList, then refreshes the
		// pager and rows.
		if(i_SellList == null)return;
		List<int> removeList = new List<int>();
		m_ListData.Do((data , index)=>{

			var master = data as NataSellListData;
			i_SellList.Do((sellData, sellIndex)=>{

				if(master.m_UserTool.user_tool_id == sellData.m_UserTool.user_tool_id)
				{
					removeList.Add(index);
				}
			});
		});

		// Indices are collected in ascending order and removed from the highest down, so earlier
		// removals do not shift the ones still to be removed.
		removeList.Reverse();

		removeList.Do((index)=>{
			m_ListData.RemoveAt(index);
		});

		_updatePager();
		UpdateList();
	}

	//=============================================
	// 売却後アイテムリスト更新
	//=============================================
	[HideInInspector]
	public void RefreshListForSell()
	{
		// Unlike Initialize, this keeps the pooled row objects and only rebinds them.
		m_SellBtn.isEnabled = false;
		_createListData();
		_updatePager();
		UpdateList();

		if(null != m_SellTypeToggle)	//TEST
		{
			_SetToggleBtn(m_SellTypeToggle.value);
		}
	}

	//=============================================
	// SetSellボタン押下
	//=============================================
	public void OnSetSellClick()
	{
		_SetToggleBtn(m_SellTypeToggle.value);
	}

	/// <summary>
	/// true is multi-select: toggles leave any group (group 0) and the selected sprite is hidden.
	/// false is single-select: toggles join the NETA_SELL radio group and every entry's m_bChack is
	/// cleared.
	/// </summary>
	void _SetToggleBtn(bool i_Bool)
	{
		if(i_Bool)
		{
			m_Materials.Do((mat, index)=>{
				mat.GetComponent<MLUINetaParts>().m_SPSlected.enabled = false;
				mat.GetComponent<MLUINetaParts>().m_Tgl.group = 0;
				mat.GetComponent<MLUINetaParts>().m_Tgl.value = false;
			});

		}
		else
		{
			m_Materials.Do((mat, index)=>{
				mat.GetComponent<MLUINetaParts>().m_SPSlected.enabled = true;
				mat.GetComponent<MLUINetaParts>().m_Tgl.group = (int)MLConstantEnum.SHOP_GROUP_TYPE.NETA_SELL;
				mat.GetComponent<MLUINetaParts>().m_Tgl.value = false;
				mat.GetComponent<MLUINetaParts>().m_Chack.enabled = false;
				m_ListData.Do(data =>{
					var Sdata = data as NataSellListData;
					Sdata.m_bChack = false;
				});
			});
		}

		UpdateSellBtn();
	}

	//=============================================
	// 選択でのチェック
	//=============================================
	[HideInInspector]
	public void OnClickElement(UIToggle i_Toggle , UISprite i_SpCheck ,int i_Index)
	{

			// i_Index is the row's m_ListId, so the mark is stored on the m_ListData entry.
			if(null != i_Toggle)
			{
				var net = m_ListData[i_Index] as NataSellListData;
				if(i_Toggle.value)
				{
					net.m_bChack = true;
				}
				else
				{
					net.m_bChack = false;
				}
			}

			//選択可能枠を超えた場合
			var selectedCount = 0;
			// The count comes from the pooled rows' toggles, that is, the current page.
			m_Materials.Do((mat , index)=>{
				if(mat.GetComponent<MLUINetaParts>().m_Tgl.value)
				{
					selectedCount++;
				}
			});

			// With SELECT_MAX_NUM at 10, an 11th toggle that is on raises the caution; when the
			// caution starts closing, that row's toggle and m_Chack sprite are turned off.
			if(SELECT_MAX_NUM < selectedCount)
			{
				m_ModalManager.GetComponent<UIModalGeneralPurpose>().Alert(TextGet.GetText(StringTableKeys.KEY.sell_modal_sell_num_over_caution),
					()=>{
						i_Toggle.value = false;
						i_SpCheck.enabled = false;
					}
					,UIModalCallbackTiming.OnCloseStarted, UIModalGeneralPurposeFlags.Caution);
			}

		UpdateSellBtn();
	}

	//=============================================
	// 売却ボタン活性切替
	//=============================================
	public void UpdateSellBtn()
	{
		bool bCheck = false;
		// Multi-select enables the button when any entry in m_ListData is marked; single-select
		// enables it when any visible row toggle is on.
		if(m_SellTypeToggle.value)
		{
			m_ListData.Do((data , index)=>{
				var wd = data as NataSellListData;
				if(wd.m_bChack)
				{
					bCheck = true;
				}
			});
		}
		else
		{
			m_Materials.Do((mat, index)=>{
				if(mat.GetComponent<MLUINetaParts>().m_Tgl.value)
				{
					bCheck = true;
				}
			});
		}

		m_SellBtn.isEnabled = bCheck;
	}

	void _updateTxGold()
	{
		if(null != m_TxGoldPoint && Global.param.master != null )
		{
			AppUtility.SetGoldToLabel(m_TxGoldPoint);
		}
	}
	void _updateTxWh()
	{
		if(Global.param.master != null )
		{
			// Shows the warehouse fill as contents/store_max, e.g. 42 of 100 shows "42/100";
			// without master data a fixed placeholder is shown.
			var max = Global.param.user.user_detail.store_max;
			var whCount = Global.param.user.GetWarehouseContentsNum ();
			m_TxItemInfo.text	= Global.param.user.GetWarehouseContentsNum ().ToString() + "/" + max;
		}
		else
		{
			m_TxItemInfo.text	= "888/888";
		}
	}
}
