/*
 * Shows one page of helper user summaries that the player can select, inspect or employ, and sends
 * a new search whenever the filter, sort, level range or page changes. Initialize loads the search
 * terms and an optional first response, builds the list data, rebuilds the row objects and fills
 * them through UpdateList. Every later change goes through _reqSearchHelper, whose callback
 * replaces the total, the list data and the pager before filling the rows again. Start hands
 * _settingBtnEnable to the state machine, which Update drives, so the Status and Employ buttons
 * follow whether any row toggle is on. Employing runs a confirmation modal, then a completion
 * modal, then either a scene change or a fresh first-page search.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class HelperList : MLUIListTool
{
	/// <summary>
	/// If left unset in the scene, Start looks up the first MLPanelManagerWithHF it can find.
	/// </summary>
	public MLPanelManagerWithHF m_PanelManager;
	public UIButton m_BtnStatus;
	public UIButton m_BtnEmploy;
	public UILabel m_TxDisplayKind;
	public UILabel m_TxSortOder;
	public UILabel m_TxNoElement;
	public UIModalPassingDataForDetailSearch m_DetailSearchModal;
	public UIModalPassingDataForDisplayChange m_DispChanegModal;
	public UIModalPassingDataForEmploySort m_EmploySortModal;
	public UIModalPassingDataForEmployCheck m_EmployCheckModal;
	public UIModalPassingDataForECheckSimple m_EmployCheckSimpleModal;
	public UIModalPassingDataForEmployComp m_EmployCompModal;
	public UIModalManager m_ModalManager;
	public MLReqCompSearchHelper m_ReqSearchHelper;
	private NReq_friend_get_user m_ReqGetUser;
	private NReq_friend_get_user.ResponseData m_ResGetUser;
	/// <summary>
	/// Total hit count from the last search response, which _getMaxPage divides by the page size.
	/// </summary>
	private int m_HelperTotalNum;
	/// <summary>
	/// Sort code sent with every search; _settingSortOderTx shows a label only for codes 1 to 12.
	/// </summary>
	private int m_SortSelect;
	/// <summary>
	/// Filter code sent with every search; _settingDisplayOderTx labels codes 0 to 5, and the
	/// detail search overwrites it with its job value.
	/// </summary>
	private int m_DisplaySelect;
	private int m_AlignmentOder = 1;
	/// <summary>
	/// Level range and target of the detail search; _resetDetailSortData puts them back to 1, 99
	/// and 0.
	/// </summary>
	private int m_DetailSortMinLv = 1;
	private int m_DetailSortMaxLv = 0x63;
	private int m_DetailSortTarget;
	private SimpleStateMachine m_StateMashine = new SimpleStateMachine();

	private void Start()
	{
		if (null == this.m_PanelManager)
		{
			this.m_PanelManager = UnityEngine.Object.FindObjectOfType<MLPanelManagerWithHF>();
		}
		this.m_StateMashine.Goto(new Action<bool>(this._settingBtnEnable));
	}

	private void Update()
	{
		this.m_StateMashine.Update();
	}

	public void _wait(bool i_bFirst)
	{
	}

	/// <summary>
	/// Takes the page index, page size and all search terms, so a list can be rebuilt with the same
	/// terms it had before.
	/// </summary>
	public void Initialize(int i_ParPage, int i_DisplaySelect, int i_SortOder, int i_AlignmentOder, int i_SortMaxLv, int i_SortMinLv, int i_SortTarget, int i_Page, NReq_salon_search_helper.ResponseData i_ResSearchHelper = null)
	{
		this.m_DisplaySelect = i_DisplaySelect;
		this.m_SortSelect = i_SortOder;
		this.m_AlignmentOder = i_AlignmentOder;
		this.m_DetailSortMinLv = i_SortMinLv;
		this.m_DetailSortMaxLv = i_SortMaxLv;
		this.m_DetailSortTarget = i_SortTarget;
		this.m_Pager.now = i_Page;
		// Labels are updated from the fields just set, so they show the restored terms.
		this._updateSearchTermsTx();
		// The page size sets how many row objects CreateMaterials makes and is the divisor in
		// _getMaxPage.
		this.m_DisplayAtPage = i_ParPage;
		// Without a response the total keeps its earlier value, which starts at 0 and makes
		// _getMaxPage return 1.
		if (i_ResSearchHelper != null)
		{
			this.m_HelperTotalNum = i_ResSearchHelper.total;
		}
		this._createListData(i_ResSearchHelper != null ? i_ResSearchHelper.user_summary : null);
		// Old rows are destroyed and new ones made so the row count matches the page size.
		base.DeleteAllMaterials();
		base.CreateMaterials(this.m_DisplayAtPage);
		this._updatePager();
		this.UpdateList();
		this.m_ScrollView.ResetPosition();
	}

	/// <summary>
	/// Wraps each summary in a HelperListData in response order; with null it adds 25 summaries
	/// from DummyDataUtility.CreateUserSummary instead.
	/// </summary>
	private void _createListData(NR_parts_user_summary[] i_UserSummaryes = null)
	{
		this.m_ListData = new List<MLUIListTool.ListDataBase>();
		if (i_UserSummaryes != null)
		{
			this.m_ListData = new List<MLUIListTool.ListDataBase>();
			i_UserSummaryes.Do(delegate(NR_parts_user_summary summary)
			{
				HelperList.HelperListData item = new HelperList.HelperListData
				{
					m_UserSummary = summary
				};
				this.m_ListData.Add(item);
			});
		}
		else
		{
			Enumerable.Range(0, 0x19).Do(delegate(int index)
			{
				HelperList.HelperListData item = new HelperList.HelperListData
				{
					m_UserSummary = DummyDataUtility.CreateUserSummary()
				};
				this.m_ListData.Add(item);
			});
		}
	}

	/// <summary>
	/// Pairs row i with list item i and hides rows past the end of the data.
	/// </summary>
	public override void UpdateList()
	{
		if (this.m_Materials == null)
		{
			return;
		}
		int count = 0;
		this.m_Materials.Do(delegate(GameObject material, int index)
		{
			MLUIHelperParts mLUIHelperParts = material.GetComponent<MLUIHelperParts>();
			if (null != mLUIHelperParts)
			{
				// Each row's toggle is cleared on every refresh, so no selection survives a page
				// or search change.
				AppUtility.SetToggleValue(mLUIHelperParts.m_Btn.GetComponent<UIToggle>(), false);
			}
			MLUIHelperParts component = material.GetComponent<MLUIHelperParts>();
			if (index < this.m_ListData.Count)
			{
				material.gameObject.SetActive(true);
				HelperList.HelperListData helperListData = this.m_ListData[index] as HelperList.HelperListData;
				if (null != component)
				{
					// Putting all rows in NGUI toggle group 2 lets only one row be on at a time.
					component.m_Btn.GetComponent<UIToggle>().group = 2;
					// The row keeps its index so _getActiveListId can map a selected toggle back
					// to m_ListData.
					component.m_ListId = index;
					component.Setting(helperListData.m_UserSummary, false);
					// Counts only rows that got an MLUIHelperParts; zero shows the no-element
					// label.
					count++;
				}
			}
			else
			{
				material.gameObject.SetActive(false);
			}
		});
		if (0 >= count)
		{
			this.m_TxNoElement.gameObject.SetActive(true);
		}
		else
		{
			this.m_TxNoElement.gameObject.SetActive(false);
		}
		this.m_ScrollView.ResetPosition();
		// Since every toggle was just cleared, this disables the Status and Employ buttons until a
		// row is picked again.
		this._settingBtnEnable(false);
	}

	/// <summary>
	/// Sends a search for the page index now in m_Pager.now, keeping all current terms.
	/// </summary>
	public void ChangePage()
	{
		this._reqSearchHelper(this.m_Pager.now);
	}

	/// <summary>
	/// Rounds the page count up and never returns less than 1: total 53 with 10 per page gives 5
	/// remainder 3, so 6; total 0 gives 0, raised to 1.
	/// </summary>
	protected override int _getMaxPage()
	{
		int num = this.m_HelperTotalNum / this.m_DisplayAtPage;
		int num2 = this.m_HelperTotalNum % this.m_DisplayAtPage;
		if (0 < num2)
		{
			num++;
		}
		if (0 >= num)
		{
			num = 1;
		}
		return num;
	}

	/// <summary>
	/// A helper id of zero or less opens the single-summary confirmation directly; otherwise the
	/// user with that id is fetched first.
	/// </summary>
	public void OnEmployClick()
	{
		HelperList.HelperListData nowListData = this.m_ListData[this._getActiveListId()] as HelperList.HelperListData;
		long helperId = AppUtility.GetHelperId();
		if (0L >= helperId)
		{
			this._openEmployModal(nowListData.m_UserSummary, null);
		}
		else
		{
			this.m_ReqGetUser = new NReq_friend_get_user();
			this.m_ReqGetUser.start(AppUtility.GetHelperId(), delegate(NReq_friend_get_user.ResponseData res)
			{
				// The comparison modal opens only when ErrorCheck reports no error in the response
				// header.
				if (!ErrorCheck.ResponceErrorCheck(res.header, true))
				{
					this._openEmployModal(nowListData.m_UserSummary, res.user_summary);
				}
			});
		}
	}

	/// <summary>
	/// With an old helper the two-summary confirmation is shown, otherwise the single one; either
	/// calls _doEmploy only when its callback gets true.
	/// </summary>
	private void _openEmployModal(NR_parts_user_summary i_newHelper, NR_parts_user_summary i_oldHelper)
	{
		HelperList.HelperListData activeListData = this.m_ListData[this._getActiveListId()] as HelperList.HelperListData;
		if (i_oldHelper != null)
		{
			this.m_ModalManager.Open<UIModalPassingDataForEmployCheck>(this.m_EmployCheckModal).Args(i_newHelper, i_oldHelper).Callback(delegate(bool b)
			{
				if (b)
				{
					this._doEmploy();
				}
			});
		}
		else
		{
			this.m_ModalManager.Open<UIModalPassingDataForECheckSimple>(this.m_EmployCheckSimpleModal).Args(i_newHelper).Callback(delegate(bool b)
			{
				if (b)
				{
					this._doEmploy();
				}
			});
		}
	}

	/// <summary>
	/// A false result sets the shortcut order to Party_Formation and changes scene; a true result
	/// stays here and reloads the first page of results.
	/// </summary>
	private void _doEmploy()
	{
		this.m_ModalManager.Open<UIModalPassingDataForEmployComp>(this.m_EmployCompModal).Args().Callback(delegate(bool b)
		{
			if (!b)
			{
				Global.commParam.ShotCutOrder = ShotCutKind.Party_Formation;
				MLSceneManager.ChangeScene("Atavar_Tank_Make", null);
			}
			else
			{
				this._reqSearchHelper(0);
			}
		});
	}

	/// <summary>
	/// Saves the current terms and paging so the status panel can hand them back. With page 2 and
	/// 10 per page the offset is 20.
	/// </summary>
	public void OnStatusClick()
	{
		int activeListId = this._getActiveListId();
		HelperList.HelperListData helperListData = this.m_ListData[activeListId] as HelperList.HelperListData;
		HelperList.HelperListTakeOverData modelData = new HelperList.HelperListTakeOverData
		{
			m_FilterType = this.m_DisplaySelect,
			m_SortType = this.m_SortSelect,
			m_OrderType = this.m_AlignmentOder,
			m_MinLevel = this.m_DetailSortMinLv,
			m_MaxLevel = this.m_DetailSortMaxLv,
			m_TargetType = this.m_DetailSortTarget,
			m_Offset = this.m_Pager.now * this.m_DisplayAtPage,
			m_Limit = this.m_DisplayAtPage,
			m_nowPage = this.m_Pager.now
		};
		Panel_HumanStatus panel_HumanStatus = this.m_PanelManager.GetPanel(ePanelID.PlayerStatus_1) as Panel_HumanStatus;
		panel_HumanStatus.m_UserSummary = helperListData.m_UserSummary;
		// Salon state is set on the status panel before the switch, along with the selected
		// summary and the saved data.
		panel_HumanStatus.m_State = ML_UIStatusPanelBase.SceneState.Salon;
		panel_HumanStatus.m_ExData = modelData;
		this.m_PanelManager.PanelChangeByIndex(ePanelID.PlayerStatus_1, false);
	}

	public void OnSortClick()
	{
		// On confirm the level range and target go back to defaults before the new sort is
		// applied, and the search restarts at page 0; the filter is kept.
		this.m_ModalManager.Open<UIModalPassingDataForEmploySort>(this.m_EmploySortModal).Args(this.m_SortSelect, this.m_AlignmentOder).Callback(delegate(ModalEmploySort.EmploySoetData data)
		{
			if (data.m_bEnable)
			{
				this._resetDetailSortData();
				this.m_SortSelect = data.m_SortSelect;
				this.m_AlignmentOder = data.m_AlignmentOder;
				this._updateSearchTermsTx();
				this._reqSearchHelper(0);
			}
		});
	}

	public void OnDispChangeClick()
	{
		this.m_ModalManager.Open<UIModalPassingDataForDisplayChange>(this.m_DispChanegModal).Args(this.m_DisplaySelect).Callback(delegate(int index)
		{
			// A negative index from the modal means nothing was chosen, and the terms stay as they
			// were.
			if (0 <= index)
			{
				this._resetDetailSortData();
				this.m_DisplaySelect = index;
				this._updateSearchTermsTx();
				this._reqSearchHelper(0);
			}
		});
	}

	public void OnDetailSortClick()
	{
		// Unlike sort and filter changes, the detail search replaces the level range and target
		// rather than resetting them, and its job value becomes the filter.
		this.m_ModalManager.Open<UIModalPassingDataForDetailSearch>(this.m_DetailSearchModal).Args(this.m_DisplaySelect, this.m_DetailSortMinLv, this.m_DetailSortMaxLv, this.m_DetailSortTarget).Callback(delegate(ModalDetailSearch.DetailSearchData d)
		{
			if (d.m_bEnable)
			{
				this.m_DisplaySelect = d.m_Job;
				this.m_DetailSortMinLv = d.m_MinLv;
				this.m_DetailSortMaxLv = d.m_MaxLv;
				this.m_DetailSortTarget = d.m_Target;
				this._updateSearchTermsTx();
				this._reqSearchHelper(0);
			}
		});
	}

	/// <summary>
	/// Forces sort code 1, filter 0 and the default level range; the order value is left unchanged.
	/// </summary>
	public void OnEntrustClick()
	{
		this.m_SortSelect = 1;
		this.m_DisplaySelect = 0;
		this._resetDetailSortData();
		this._updateSearchTermsTx();
		this._reqSearchHelper(0);
	}

	/// <summary>
	/// Enables both buttons if any row toggle is on and disables both otherwise.
	/// </summary>
	private void _settingBtnEnable(bool i_bFiest)
	{
		if (this.m_Materials == null)
		{
			return;
		}
		bool bSelected = false;
		this.m_Materials.Do(delegate(GameObject listMat)
		{
			MLUIHelperParts component = listMat.GetComponent<MLUIHelperParts>();
			if (null != component && component.m_Btn.GetComponent<UIToggle>().value)
			{
				bSelected = true;
			}
		});
		if (bSelected)
		{
			this.m_BtnStatus.isEnabled = true;
			this.m_BtnEmploy.isEnabled = true;
		}
		else
		{
			this.m_BtnStatus.isEnabled = false;
			this.m_BtnEmploy.isEnabled = false;
		}
	}

	private void _updateSearchTermsTx()
	{
		this._settingSortOderTx(this.m_SortSelect);
		this._settingDisplayOderTx(this.m_DisplaySelect);
	}

	/// <summary>
	/// Sort codes 1 to 12 each map to a fixed label; any other code leaves the label empty.
	/// </summary>
	private void _settingSortOderTx(int i_SortOder)
	{
		string empty = string.Empty;
		switch (i_SortOder)
		{
		case 1:
			empty = "ログイン順";
			break;
		case 2:
			empty = "レベル順";
			break;
		case 3:
			empty = "HP順";
			break;
		case 4:
			empty = "攻撃力順";
			break;
		case 5:
			empty = "防御力順";
			break;
		case 6:
			empty = "命中順";
			break;
		case 7:
			empty = "行動順";
			break;
		case 8:
			empty = "回避順";
			break;
		case 9:
			empty = "白兵順";
			break;
		case 10:
			empty = "運転順";
			break;
		case 11:
			empty = "感知順";
			break;
		case 12:
			empty = "幸運順";
			break;
		}
		this.m_TxSortOder.text = empty;
	}

	/// <summary>
	/// Filter codes 0 to 5 each map to a fixed label; any other code leaves the label empty.
	/// </summary>
	private void _settingDisplayOderTx(int i_DisplayOder)
	{
		string empty = string.Empty;
		switch (i_DisplayOder)
		{
		case 0:
			empty = "ALL";
			break;
		case 1:
			empty = "ハンター";
			break;
		case 2:
			empty = "ソルジャー";
			break;
		case 3:
			empty = "メカニック";
			break;
		case 4:
			empty = "トレーダー";
			break;
		case 5:
			empty = "アニマル";
			break;
		}
		this.m_TxDisplayKind.text = empty;
	}

	/// <summary>
	/// The page index is zero-based and stored before the request, so page 0 asks from offset 0 and
	/// page 3 with 10 per page from offset 30.
	/// </summary>
	private void _reqSearchHelper(int i_NowPage)
	{
		this.m_Pager.now = i_NowPage;
		int offset = this.m_Pager.now * this.m_DisplayAtPage;
		// The callback replaces the data but does not rebuild rows, so the number of row objects
		// stays at the page size set in Initialize.
		this.m_ReqSearchHelper.Request(this.m_DisplaySelect, this.m_SortSelect, this.m_AlignmentOder, this.m_DetailSortMinLv, this.m_DetailSortMaxLv, this.m_DetailSortTarget, offset, this.m_DisplayAtPage, delegate(MLReqCompSearchHelper res)
		{
			this.m_HelperTotalNum = res.m_ResSearchHelper.total;
			this._createListData(res.m_ResSearchHelper.user_summary);
			this._updatePager();
			this.UpdateList();
		});
	}

	private void _resetDetailSortData()
	{
		this.m_DetailSortMinLv = 1;
		this.m_DetailSortMaxLv = 0x63;
		this.m_DetailSortTarget = 0;
	}

	/// <summary>
	/// Returns the m_ListId of the last row whose toggle is on, or -1 if none is on.
	/// </summary>
	private int _getActiveListId()
	{
		int id = -1;
		int count = 0;
		this.m_Materials.Do(delegate(GameObject listMat)
		{
			MLUIHelperParts component = listMat.GetComponent<MLUIHelperParts>();
			UIToggle component2 = component.m_Btn.GetComponent<UIToggle>();
			if (null != component && null != component2 && component2.value)
			{
				count++;
				id = component.m_ListId;
			}
		});
		return id;
	}

	public class HelperListData : MLUIListTool.ListDataBase
	{
		public NR_parts_user_summary m_UserSummary;

		/// <summary>
		/// Drops the summary reference before running the base cleanup.
		/// </summary>
		public override void Destory()
		{
			this.m_UserSummary = null;
            base.Destory();
		}
	}

	/// <summary>
	/// Snapshot of search terms and paging handed to the status panel; sort, order and limit
	/// default to 1.
	/// </summary>
	public class HelperListTakeOverData : MLUIListTool.ListTakeOverData
	{
		public int m_FilterType;

		public int m_SortType = 1;

		public int m_OrderType = 1;

		public int m_MinLevel;

		public int m_MaxLevel;

		public int m_TargetType;

		public int m_Offset;

		public int m_Limit = 1;
	}
}
