/*
 * Shows employ ranking entries sorted by rank and lets one selected row open the status panel for
 * that user. Start hands _settingBtnEnable to the state machine, which Update drives, so the
 * Status button follows whether any row toggle is on. _scrollBarInputWait and _addScroll form a
 * state pair that adds five rows when the scroll bar reaches its end and waits again once it moves
 * back. CreateMaterials gives the first three rows m_Prefab2, and AddMaterials gives its first
 * three added rows m_Prefab and later ones m_SubPrefab.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class RankingList : MLUIListTool
{
	public MLPanelManagerWithHF m_PanelManager;
	public UIButton m_BtnStatus;
	public int m_ListMaxNumber = 30;
	public GameObject m_Prefab2;
	public GameObject m_ScrollParent;
	public UIScrollBar m_ScrollBar;
	public UIModalManager m_ModalManager;
	public GameObject m_SubPrefab;
	/// <summary>
	/// Only AddMaterials raises this counter, and each added row takes it as its rank number.
	/// </summary>
	private int m_TotalRankingNumber;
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

	private void _wait(bool i_bFirst)
	{
	}

	/// <summary>
	/// Switches to _addScroll once the bar is at its end and the threshold is larger than the bar
	/// size.
	/// </summary>
	private void _scrollBarInputWait(bool i_bFirst)
	{
		float num = this._getListUpdateValue();
		if (1f <= this.m_ScrollBar.value && num > this.m_ScrollBar.barSize)
		{
			this.m_StateMashine.Goto(new Action<bool>(this._addScroll));
		}
	}

	/// <summary>
	/// On its first frame it saves the panel position and clip offset, adds five rows and puts both
	/// back, so the view does not jump when the grid grows.
	/// </summary>
	private void _addScroll(bool i_bFirst)
	{
		if (i_bFirst)
		{
			float y = this.m_ScrollParent.transform.localPosition.y;
			float y2 = this.m_ScrollParent.GetComponent<UIPanel>().clipOffset.y;
			base.AddMaterials(5);
			this.m_ScrollParent.transform.localPosition = new Vector3(this.m_ScrollParent.transform.localPosition.x, y, this.m_ScrollParent.transform.localPosition.z);
			this.m_ScrollParent.GetComponent<UIPanel>().clipOffset = new Vector2(0f, y2);
		}
		else
		{
			// On later frames it returns to waiting once the bar has moved off its end and the
			// threshold is smaller than the bar size.
			float num = this._getListUpdateValue();
			if (1f > this.m_ScrollBar.value && num < this.m_ScrollBar.barSize)
			{
				this.m_StateMashine.Goto(new Action<bool>(this._scrollBarInputWait));
			}
		}
	}

	private float _getListUpdateValue()
	{
		// The threshold shrinks as rows are added: 10 rows give 0.15 and 30 rows give 0.05.
		float result = 1.5f / (float)this.m_Materials.Count;
		return result;
	}

	/// <summary>
	/// Each row gets toggle group 2, its index within i_Materials and the given rank number, and
	/// Setting is called with null.
	/// </summary>
	private void _settingMaterial(List<GameObject> i_Materials, int i_RankingNum)
	{
		i_Materials.Do(delegate(GameObject material, int index)
		{
			MLUIRankingParts component = material.GetComponent<MLUIRankingParts>();
			if (null != component)
			{
				component.m_Btn.GetComponent<UIToggle>().group = 2;
				component.m_ListId = index;
				component.m_RankingNum = i_RankingNum;
				component.Setting(null);
			}
		});
	}

	/// <summary>
	/// Sorts a copy of the response entries by rank and wraps each; with null, 25 empty items are
	/// made.
	/// </summary>
	public void Initialize(int i_DisplayAtPage, NReq_salon_get_employ_ranking.ResponseData i_ResRanking = null)
	{
		this.m_DisplayAtPage = i_DisplayAtPage;
		this.m_ListData = new List<MLUIListTool.ListDataBase>();
		if (i_ResRanking != null)
		{
			List<NR_parts_ranking_employ_extended> list = i_ResRanking.ranking_employ_extended.ToList<NR_parts_ranking_employ_extended>();
			list.Sort(new Comparison<NR_parts_ranking_employ_extended>(this._sortEmployRanking));
			list.Do(delegate(NR_parts_ranking_employ_extended rankingEx)
			{
				RankingList.RankingListData item = new RankingList.RankingListData
				{
					m_RankingEmployEx = rankingEx
				};
				this.m_ListData.Add(item);
			});
		}
		else
		{
			Enumerable.Range(0, 0x19).Do(delegate(int index)
			{
				RankingList.RankingListData item = new RankingList.RankingListData();
				this.m_ListData.Add(item);
			});
		}
		base.DeleteAllMaterials();
		base.CreateMaterials(this.m_DisplayAtPage);
		this.UpdateList();
		this.m_ScrollView.ResetPosition();
	}

	/// <summary>
	/// Sorts by ascending rank, so rank 1 comes before rank 3; equal ranks return 0, and List.Sort
	/// may reorder ties.
	/// </summary>
	private int _sortEmployRanking(NR_parts_ranking_employ_extended i_A, NR_parts_ranking_employ_extended i_B)
	{
		if (i_A.ranking_employ.rank > i_B.ranking_employ.rank)
		{
			return 1;
		}
		if (i_A.ranking_employ.rank < i_B.ranking_employ.rank)
		{
			return -1;
		}
		return 0;
	}

	public override void UpdateList()
	{
		if (this.m_Materials == null)
		{
			return;
		}
		this.m_Materials.Do(delegate(GameObject material, int index)
		{
			if (this.m_ListData.Count > index)
			{
				material.gameObject.SetActive(true);
				MLUIRankingParts component = material.GetComponent<MLUIRankingParts>();
				RankingList.RankingListData rankingListData = this.m_ListData[index] as RankingList.RankingListData;
				if (null != component)
				{
					component.m_Btn.GetComponent<UIToggle>().group = 2;
					component.m_ListId = index;
					// The rank number here is the zero-based position in the sorted list.
					component.m_RankingNum = index;
					component.Setting(rankingListData);
				}
			}
			else
			{
				material.gameObject.SetActive(false);
			}
		});
	}

	public override void AddMaterials(int i_Range)
	{
		for (int i = 0; i < i_Range; i++)
		{
			// The counter goes up before the check, so added rows 1 to 3 use m_Prefab and later
			// rows m_SubPrefab.
			this.m_TotalRankingNumber++;
			List<GameObject> list;
			if (3 >= this.m_TotalRankingNumber)
			{
				list = ML_NguiUtility.CreateScrollItem(base.gameObject.GetComponent<UIGrid>(), this.m_Prefab, 1).ToList<GameObject>();
			}
			else
			{
				list = ML_NguiUtility.CreateScrollItem(base.gameObject.GetComponent<UIGrid>(), this.m_SubPrefab, 1).ToList<GameObject>();
			}
			this._settingMaterial(list, this.m_TotalRankingNumber);
			this.m_Materials.Add(list[0]);
		}
		// The completion callback runs once after all rows in this call are added.
		if (this.m_UpdateCompCB != null)
		{
			this.m_UpdateCompCB();
		}
	}

	/// <summary>
	/// Replaces the base row creation: indexes 0 to 2 use m_Prefab2 and the rest m_Prefab, then the
	/// grid is repositioned and the parent scroll view is reset if there is one.
	/// </summary>
	public override void CreateMaterials(int i_Range)
	{
		base.DeleteAllMaterials();
		this.m_Materials = new List<GameObject>();
		UIGrid parent = base.gameObject.GetComponent<UIGrid>();
		Enumerable.Range(0, i_Range).Do(delegate(int index)
		{
			if (3 > index)
			{
				this.m_Materials.Add(NGUITools.AddChild(parent.gameObject, this.m_Prefab2));
			}
			else
			{
				this.m_Materials.Add(NGUITools.AddChild(parent.gameObject, this.m_Prefab));
			}
		});
		parent.Reposition();
		UIScrollView component = parent.transform.parent.GetComponent<UIScrollView>();
		if (component != null)
		{
			component.ResetPosition();
		}
		if (this.m_UpdateCompCB != null)
		{
			this.m_UpdateCompCB();
		}
	}

	/// <summary>
	/// Takes the last row whose toggle is on; if none is on, index 0 is used.
	/// </summary>
	public void OnStatusClick()
	{
		int num = 0;
		this.m_Materials.Do(delegate(GameObject go, int index)
		{
			MLUIRankingParts component = go.GetComponent<MLUIRankingParts>();
			if (component.m_Btn.GetComponent<UIToggle>().value)
			{
				num = index;
			}
		});
		RankingList.RankingListData rankingListData = this.m_ListData[num] as RankingList.RankingListData;
		Panel_HumanStatus panel_HumanStatus = this.m_PanelManager.GetPanel(ePanelID.PlayerStatus_1) as Panel_HumanStatus;
		panel_HumanStatus.m_UserSummary = rankingListData.m_RankingEmployEx.user_summary;
		// A row for the player's own user id opens the status panel in NoButton state; other users
		// open in Salon state.
		if (Global.param.user_id == rankingListData.m_RankingEmployEx.ranking_employ.user_id)
		{
			panel_HumanStatus.m_State = ML_UIStatusPanelBase.SceneState.NoButton;
		}
		else
		{
			panel_HumanStatus.m_State = ML_UIStatusPanelBase.SceneState.Salon;
		}
		this.m_PanelManager.PanelChangeByIndex(ePanelID.PlayerStatus_1, false);
	}

	/// <summary>
	/// Enables the Status button only while some row toggle is on.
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
			MLUIRankingParts component = listMat.GetComponent<MLUIRankingParts>();
			if (null != component && component.m_Btn.GetComponent<UIToggle>().value)
			{
				bSelected = true;
			}
		});
		if (bSelected)
		{
			this.m_BtnStatus.isEnabled = true;
		}
		else
		{
			this.m_BtnStatus.isEnabled = false;
		}
	}

	public class RankingListData : MLUIListTool.ListDataBase
	{
		public NR_parts_ranking_employ_extended m_RankingEmployEx;

		/// <summary>
		/// Drops the ranking reference before running the base cleanup.
		/// </summary>
		public override void Destory()
		{
			this.m_RankingEmployEx = null;
            base.Destory();
		}
	}
}
