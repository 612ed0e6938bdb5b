/*
 * Lists the user's employ history and opens the status panel for an entry's user summary when that
 * row's detail delegate fires. Initialize makes one HistoryListData per history entry and sets the
 * row count to the entry count. UpdateList then binds each row to its item and points its delegate
 * at _onDetailClick.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class HistoryList : MLUIListTool
{
	/// <summary>
	/// If left unset in the scene, Start looks up the first MLPanelManagerWithHF it can find.
	/// </summary>
	public MLPanelManagerWithHF m_PanelManager;
	public UIModalManager m_ModalManager;
	public UILabel m_TxNoDisp;
	private SimpleStateMachine m_StateMashine = new SimpleStateMachine();

	private void Start()
	{
		if (null == this.m_PanelManager)
		{
			this.m_PanelManager = UnityEngine.Object.FindObjectOfType<MLPanelManagerWithHF>();
		}
		this.m_StateMashine.Goto(new Action<bool>(this._wait));
	}

	private void Update()
	{
		this.m_StateMashine.Update();
	}

	public void _wait(bool i_bFirst)
	{
	}

	[HideInInspector]
	public void _onDetailClick(int i_id)
	{
		HistoryList.HistoryListData historyListData = this.m_ListData[i_id] as HistoryList.HistoryListData;
		Panel_HumanStatus panel_HumanStatus = this.m_PanelManager.GetPanel(ePanelID.PlayerStatus_1) as Panel_HumanStatus;
		panel_HumanStatus.m_UserSummary = historyListData.m_UserHistoryEx.user_summary;
		panel_HumanStatus.m_State = ML_UIStatusPanelBase.SceneState.Salon;
		this.m_PanelManager.PanelChangeByIndex(ePanelID.PlayerStatus_1, false);
	}

	/// <summary>
	/// With null, 25 empty items are made and the page size keeps its earlier value.
	/// </summary>
	public void Initialize(NReq_salon_get_employ_history.ResponseData i_ResEmployHisroty = null)
	{
		if (i_ResEmployHisroty != null)
		{
			this.m_ListData = new List<MLUIListTool.ListDataBase>();
			i_ResEmployHisroty.user_employed_history_extended.Do(delegate(NR_parts_user_employed_history_extended history_ex)
			{
				HistoryList.HistoryListData item = new HistoryList.HistoryListData
				{
					m_UserHistoryEx = history_ex
				};
				this.m_ListData.Add(item);
			});
			this.m_DisplayAtPage = i_ResEmployHisroty.user_employed_history_extended.Length;
		}
		else
		{
			this.m_ListData = new List<MLUIListTool.ListDataBase>();
			Enumerable.Range(0, 0x19).Do(delegate(int index)
			{
				HistoryList.HistoryListData item = new HistoryList.HistoryListData();
				this.m_ListData.Add(item);
			});
		}
		base.DeleteAllMaterials();
		base.CreateMaterials(this.m_DisplayAtPage);
		this.UpdateList();
		this.m_ScrollView.ResetPosition();
	}

	/// <summary>
	/// Row i reads list item i; with a response, Initialize makes one row per entry so the two line
	/// up.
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
			MLUIHistoryParts component = material.GetComponent<MLUIHistoryParts>();
			HistoryList.HistoryListData helperListData = this.m_ListData[index] as HistoryList.HistoryListData;
			if (null != component && helperListData != null)
			{
				component.m_ListId = index;
				// The delegate names the method by string, so _onDetailClick must keep that exact
				// name.
				NGUIEventDelegate ev = new NGUIEventDelegate(this, "_onDetailClick");
				component.SetDelegate(ev);
				component.Setting(helperListData);
				count++;
			}
		});
		// The empty-list label is shown or hidden through alpha, not by turning its object off.
		if (0 < count)
		{
			this.m_TxNoDisp.alpha = 0f;
		}
		else
		{
			this.m_TxNoDisp.alpha = 1f;
		}
	}

	public class HistoryListData : MLUIListTool.ListDataBase
	{
		public NR_parts_user_employed_history_extended m_UserHistoryEx;

		public override void Destory()
		{
			this.m_UserHistoryEx = null;
            base.Destory();
		}
	}
}
