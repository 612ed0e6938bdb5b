/*
 * Builds the credits list once: staff roll master entries are sorted by staff_roll_id and turned
 * into rows under memberViewArea. A header row is inserted whenever the first or second post
 * changes. Showing the panel goes through the state machine, so Init runs on the next Update after
 * StartPanel. Later shows leave the built rows as they are, and Back returns to the menu top
 * panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.CompilerServices;

public class CreditUi : ML_UIPanelBase
{
	public ML_PanelManager m_PanelManager;
	protected SimpleStateMachine m_StateMachine;
	public GameObject class1Prefab;
	public GameObject class2Prefab;
	public GameObject staffPrefab;
	public UIScrollView scroll;
	/// <summary>
	/// リスト表示エリアのオブジェクト
	/// </summary>
	public Transform memberViewArea;
	UIGrid grid;
	/// <summary>
	/// Set by the first Init so the rows are built only once per panel instance.
	/// </summary>
	private bool initFlg;


	private void Awake()
	{
		if( m_StateMachine == null )
		{
			m_StateMachine = new SimpleStateMachine();
		}
		
		m_StateMachine.Goto( _wait );
	}


	private void Update()
	{
		if( m_StateMachine != null )
		{
			m_StateMachine.Update();
		}
	}


	[HideInInspector]
	public override void StartPanel()
	{
		m_StateMachine.Goto( _beforeShowPanel );
		
		base.StartPanel();
	}


	[HideInInspector]
	public override void ShutPanel()
	{
		m_StateMachine.Goto( _beforeShutPanel );
		
		base.ShutPanel();
	}


	protected void _beforeShowPanel( bool i_bFirst )
	{
		Init();
		_endRady();
		m_StateMachine.Goto( _wait );
	}


	protected void _beforeShutPanel( bool i_bFirst )
	{
		_endRady();
		m_StateMachine.Goto( _wait );
	}


	/// <summary>
	/// 初期表示.
	/// </summary>
	public void Init()
	{
		// 初回のみ取得.
		if (initFlg) return;
		initFlg = true;
		// The master values are copied into a list so they can be ordered by staff_roll_id,
		// ascending, before any row is built.
		List<NR_parts_mst_staff_roll> lis = new List<NR_parts_mst_staff_roll>(Global.param.master.mst_staff_roll_list.Values);
		lis.Sort((NR_parts_mst_staff_roll a, NR_parts_mst_staff_roll b) => {
			return a.staff_roll_id -b.staff_roll_id;
		});
		ViewPartyMemberItems(lis);
	}


	/// <summary>
	/// スクロールビューに表示する内容を入れる.
	/// </summary>
	/// <param name="inData"></param>
	private void ViewPartyMemberItems(List<NR_parts_mst_staff_roll> inData)
	{
		grid = memberViewArea.GetComponent<UIGrid>();
		// Holds the last header text emitted at each level; a header is added only when an entry's
		// non-empty post differs from it. For posts A/x, A/y, B/y the rows are A, x, staff, staff,
		// B, staff, because class2 still holds x after A ends only if unchanged, and here y
		// becomes its value after the second entry, so B/y adds no second-level header.
		string class1 = string.Empty;
		string class2 = string.Empty;
		Vector3 baseSize = new Vector3(1f, 1f, 1f);
		foreach(NR_parts_mst_staff_roll item in inData)
		{
			if (!string.IsNullOrEmpty(item.post1)) {
				if (!class1.Equals(item.post1)) {
					GameObject classObj = (GameObject)Instantiate(class1Prefab);
					StaffDataItem data = classObj.GetComponent<StaffDataItem>();
					data.SetData(item.post1);
					classObj.name = item.post1;
					classObj.transform.parent = memberViewArea;
					classObj.transform.localScale = baseSize;
					class1 = item.post1;
				}
			}
			if (!string.IsNullOrEmpty(item.post2)) {
				if (!class2.Equals(item.post2)) {
					GameObject classObj = (GameObject)Instantiate(class2Prefab);
					StaffDataItem data = classObj.GetComponent<StaffDataItem>();
					data.SetData(item.post2);
					classObj.name = item.post2;
					classObj.transform.parent = memberViewArea;
					classObj.transform.localScale = baseSize;
					class2 = item.post2;
				}
			}
			GameObject staff = (GameObject)Instantiate(staffPrefab);
			StaffDataItem staffData = staff.GetComponent<StaffDataItem>();
			string name = item.name;
			// For this placeholder entry the player's name is shown instead, while the GameObject
			// keeps the raw name.
			if (!string.IsNullOrEmpty(name) && name.Equals("...and YOU")) {
				name = "...and " + Global.param.user.user.name;
			}
			staffData.SetData(string.Empty, name);
			staff.name = item.name;
			staff.transform.parent = memberViewArea;
			staff.transform.localScale = baseSize;
		}
		// Arranges the new children and returns the scroll view to its start once all rows exist.
		grid.Reposition();
		scroll.ResetPosition();
	}


	public void Back()
	{
		m_PanelManager.PanelChangeByIndex((int)MLMenuPanelManager.Panel_Kind.MenuTopUi, false);
	}
}
