/*
 * Shows the long-term login bonus list. Each time the panel opens, rows from the previous show are
 * hidden into a pool, the bonus list is fetched from the server, and rows are reused or
 * instantiated for entries of type 2. A row gets its end mark when its day is at or below the
 * highest day in the user's bonus history. Input is blocked and a loading indicator shown until
 * the response arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.CompilerServices;

public class LoginbBonusUi : ML_UIPanelBase
{
	public ML_PanelManager m_PanelManager;
	/// <summary>
	/// ログインボーナスリスト　生成対象オブジェクト.
	/// </summary>
	public GameObject listIconObj;
	public UILabel bounsTimeLabel;
	public UIScrollView scroll;
	/// <summary>
	/// リスト表示エリアのオブジェクト
	/// </summary>
	public Transform itemViewArea;
	UIGrid grid;
	protected SimpleStateMachine m_StateMachine;

	/// <summary>
	/// 初期化用ベクトル.
	/// </summary>
	private Vector3 POINT_ZERO = Vector3.zero;
	private Quaternion ROTATE_IDENTITY = Quaternion.identity;
	private Vector3 BASE_SIZE = new Vector3(1f, 1f, 1f);
	private NReq_loginbonus_get_login_bonus _NReq_loginbonus_get_login_bonus;
	/// <summary>
	/// 画面外で待機させるデータの格納場所.
	/// </summary>
	private List<LoginBonusDataItem> itemsStok;
	/// <summary>
	/// 表示用データの格納場所.
	/// </summary>
	private Dictionary<int, LoginBonusDataItem> usedItems;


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


	public void Init()
	{
		// The pools and grid are set up on the first show only; ResetViewArea relies on itemsStok
		// existing whenever usedItems has entries.
		if (itemsStok == null) {
			itemsStok = new List<LoginBonusDataItem>();
			usedItems = new Dictionary<int, LoginBonusDataItem>();
			grid = itemViewArea.GetComponent<UIGrid>();
		}
		ResetViewArea();
		MakeList();
	}



	private void MakeList()
	{
		if (_NReq_loginbonus_get_login_bonus == null) {
			_NReq_loginbonus_get_login_bonus = new NReq_loginbonus_get_login_bonus();
		}
		InteractionBlocker.Start();
		MLLoading.Show();
		_NReq_loginbonus_get_login_bonus.start((NReq_loginbonus_get_login_bonus.ResponseData e) => {
			InteractionBlocker.End();
			MLLoading.Hide();
			NR_parts_user_login_bonus_history[] history = e.user_login_bonus_history;
			int cnt = history.Length;
			// Highest claimed day, left at 0 when the history is empty so no row is marked;
			// history days 1 and 3 give 3.
			int maxDay = 0;
			for (int i = 0; i < cnt; i++) {
				if (maxDay < history[i].days) {
					maxDay = history[i].days;
				}
			}
			NR_parts_mst_login_bonus[] login_bonus = e.login_bonus;
			cnt = login_bonus.Length;
			for(int i = 0; i < cnt; i ++) {
				// 長期キャンペーンのみ.
				if (!2.Equals(login_bonus[i].type)) continue;
				LoginBonusDataItem data;
				if (0 < itemsStok.Count)
				{
					data = itemsStok[0];
					data.VisibleItem(true);
					itemsStok.RemoveAt(0);
				}
				else
				{
					GameObject returnIcon = (GameObject)Instantiate(listIconObj, POINT_ZERO, ROTATE_IDENTITY);
					data = returnIcon.GetComponent<LoginBonusDataItem>();
				}
				// Keyed by the index in login_bonus, not the display position, so skipped types
				// leave gaps in the keys.
				usedItems[i] = data;
				data.SetData(login_bonus[i]);
				data.transform.parent = itemViewArea;
				data.transform.localScale = BASE_SIZE;
				// With maxDay 3, a bonus for day 3 is marked and one for day 4 is not.
				if (login_bonus[i].days <= maxDay) {
					data.SetEndMark(true);
				} else {
					data.SetEndMark(false);
				}
			}
			grid.Reposition();
			scroll.ResetPosition();
		});
	}


	/// <summary>
	/// 表示エリアを掃除する.
	/// </summary>
	private void ResetViewArea()
	{
		if (null != usedItems && 0 < usedItems.Count)
		{
			// Keys are copied first because entries are removed while looping; each row is hidden
			// and parked in the pool for the next MakeList.
			List<int> keyList = new List<int>(usedItems.Keys);
			int keyCnt = keyList.Count;
			for (int i = 0; i < keyCnt; i++)
			{
				itemsStok.Add(usedItems[keyList[i]]);
				usedItems[keyList[i]].VisibleItem(false);
				usedItems.Remove(keyList[i]);
			}
		}
	}



	public void Back()
	{
		m_PanelManager.PanelChangeByIndex((int)MLMenuPanelManager.Panel_Kind.MenuTopUi, false);
	}
}
