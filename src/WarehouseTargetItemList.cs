/*
 * Lists characters or tanks as selectable cards in a two-column horizontal grid for a warehouse
 * action. Callers clear the list, add cards with AddChara or AddTank, then call Reposition;
 * clicking a card stores its id in select and enables the OK and status buttons, while ClearItem
 * destroys the cards and disables those buttons again. OkButtonNo shows only the OK button
 * matching the chosen action.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;

//==========================================================
/// <summary>
/// ウェアハウスターゲットアイテムリスト画面
/// </summary>
public class WarehouseTargetItemList : MLMonoBehaviour
{

	//============================================================================

	#region スクロールビュー
	/// <summary>
	/// スクロールビュー
	/// </summary>
	public UIScrollView m_scrollview;
	#endregion

	#region ボタン
	/// <summary>
	/// ボタンリスト
	/// </summary>
	public List<UIButton> m_bt_ok_list;

	/// <summary>
	/// ステータスボタン
	/// </summary>
	public UIButton m_bt_status;
	#endregion

	#region プレファブ
	[Header("Prefab")]
	/// <summary>
	/// キャラプレファブ
	/// </summary>
	public CharaStateElement m_chara_prefab;

	/// <summary>
	/// 戦車プレファブ
	/// </summary>
	public TankStateElement m_tank_prefab;
	#endregion

	#region メンバ変数
	/// <summary>
	/// 「修復」or「パーツ」どちらのリストか
	/// </summary>
	public bool is_repair { private get; set; }

	/// <summary>
	/// 選択されているID
	/// </summary>
	private long m_select;
	/// <summary>
	/// Holds a user_character_id or a user_tank_id depending on which card was clicked last;
	/// ClearItem does not reset it.
	/// </summary>
	public long select
	{
		get { return m_select; }
		set { m_select = value; }
	}

	/// <summary>
	/// 表示しているリスト
	/// </summary>
	private List<GameObject> m_list = new List<GameObject>();

	#endregion

	//============================================================================

	protected override void _Start()
	{
		UIGrid container = this.GetComponent<UIGrid>();
		container.arrangement = UIGrid.Arrangement.Horizontal;
		container.cellWidth = 302f;
		container.maxPerLine = 2;
		container.pivot = UIWidget.Pivot.TopLeft;

		// 横スクロール 座標調整 (表示2分の1の座標位置づけが-0となったため、座標補正)
		int sum_width = (int)container.cellWidth * container.maxPerLine;		// ラインの横幅の合計
		// With cellWidth 302 and maxPerLine 2 the line is 604 wide; half of that minus half a cell
		// is 151, so the grid is moved to x = -151.
		int width_half = (sum_width / 2) - (int)container.cellWidth/2;			// ラインの横幅の合計/2 - 表示幅/2
		this.transform.localPosition = new Vector3(-width_half, 0f);
	}

	/// <summary>
	/// アイテムの削除
	/// </summary>
	public void ClearItem()
	{
		m_list.Do(e => DestroyImmediate(e));
		m_list.Clear();

		setButton(false);
	}

	/// <summary>
	/// キャラの表示
	/// </summary>
	public void AddChara(NR_parts_user_character chara, bool show_lp, bool is_enable)
	{
		// Each card is created as a child of this grid and tracked in m_list so ClearItem can
		// destroy it later.
		GameObject go = NGUITools.AddChild(this.gameObject, m_chara_prefab.gameObject);

		CharaStateElement element = go.GetComponent<CharaStateElement>();
		element.SetParam(chara, show_lp);
		element.SetCallback(onClickChara);
		element.isEnable = is_enable;
		m_list.Add(go);
	}

	/// <summary>
	/// 戦車の表示
	/// </summary>
	public void AddTank(NR_parts_user_tank user_tank, bool show_lp, bool is_enable)
	{
		GameObject go = NGUITools.AddChild(this.gameObject, m_tank_prefab.gameObject);

		TankStateElement element = go.GetComponent<TankStateElement>();
		element.SetParam(user_tank, null, show_lp);
		element.SetCallback(onClickTank);
		element.isEnable = is_enable;
		m_list.Add(go);
	}

	/// <summary>
	/// リポジショニング
	/// </summary>
	public void Reposition()
	{
		UIGrid container = this.GetComponent<UIGrid>();
		// The grid is arranged before the scroll view resets, so the reset sees the new contents.
		container.Reposition();

		this.m_scrollview.ResetPosition();
	}

	[HideInInspector]
	public void onClickChara(CharaStateElement element)
	{
		m_select = element.chara.user_character_id;
		setButton(true);
	}

	/// <summary>
	/// 戦車選択
	/// </summary>
	public void onClickTank(TankStateElement element)
	{
		m_select = element.tank.user_tank_id;
		setButton(true);
	}

	/// <summary>
	/// リスト数取得
	/// </summary>
	public int GetCount()
	{
		return m_list.Count;
	}

	//============================================================================

	/// <summary>
	/// ボタンNoを指定してボタンを表示
	/// </summary>
	public enum OK_BUTTON
	{
		USE,
		REPAIR,
	}

	public void OkButtonNo(OK_BUTTON no)
	{
		for (int index = 0; index < m_bt_ok_list.Count; index++)
		{
			// Only the button whose list index equals the enum value stays active; for REPAIR (1)
			// index 1 is shown and every other button hidden, and a list shorter than the value
			// shows none.
			m_bt_ok_list[index].gameObject.SetActive(index == (int)no);
		}
	}

	/// <summary>
	/// キャラが選ばれたときのボタン表示
	/// </summary>
	/// <param name="is_select"></param>
	private void setButton(bool is_select)
	{
		// The same flag enables or disables every OK button and the status button together.
		m_bt_ok_list.Do(e => e.isEnabled = is_select);
		m_bt_status.isEnabled = is_select;
	}
}
