/*
 * A shop-style exchange panel that builds its item list over several frames and shows the helper
 * points and storage counts. Showing the panel refreshes those labels, hooks the list's refresh
 * callback to them, and starts the InitializeList coroutine. The state machine then sits in
 * _waitInitList, polling m_bInitList each Update. When the list is done it hides the header and
 * footer and marks the panel ready. The back button shows them again.
 */
using System.Collections;
using UnityEngine;

public class Panel_Exchange : ML_UIPanelBase
{
	private SimpleStateMachine 	m_StateMachine;
	public  MLPanelManagerWithHF m_PanelManager;
	public UIModalManager	m_ModalManager;

	/// <summary>
	/// 所持アイテムのテキストラベル
	/// </summary>
	public UILabel			m_TxItemInfo;
	/// <summary>
	/// 傭兵ポイントのテキストラベル
	/// </summary>
	public UILabel			m_TxHelperPoint;

	/// <summary>
	/// 独自アイテムリスト
	/// </summary>
	public CategoryItemListOfShopBuy itemList;

	/// <summary>
	/// リスト生成完了
	/// </summary>
	private bool				m_bInitList = false;

	/// <summary>
	/// The state machine starts idle. StartPanel and ShutPanel move it into the show and shut
	/// states.
	/// </summary>
	void Awake()
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto( _wait );
	}

	void Start()
	{
	}
	
	void Update()
	{
		m_StateMachine.Update();
	}

	void OnDestroy()
	{
	}

	/// <summary>
	/// 初期化キックコルーチン
	/// </summary>
	/// <returns></returns>
	private IEnumerator InitializeList()
	{
		if (itemList == null)
			yield break;

		var timer = Time.realtimeSinceStartup;
		// Each step of the wrapper built from itemList.Initialize() with 0.01f is passed on to
		// Unity. The wrapper decides when control goes back to the frame.
		var itr = itemList.Initialize().ToTimeCheckIEnumeratorYieldInstruction (0.01f);
		while (itr.MoveNext ()) {
			yield return itr.Current;
		}

		// This is only reached when the enumeration is complete. It is the signal that
		// _waitInitList polls.
		m_bInitList = true;
	}

	/// <summary>
	/// パネル表示前処理
	/// </summary>
	/// <param name="i_bFirst"></param>
	protected void _beforeShowPanel(bool i_bFirst)
	{
		_refleshHelperDisplay( string.Empty );

		if (null != itemList) {
			// Lets the item list update the point and storage labels, for example after an
			// exchange.
			itemList.refleshDisplayAC = _refleshHelperDisplay;
		}

		m_bInitList = false;
		// The coroutine is started by its method name as a string, so renaming InitializeList
		// would break this call.
		StartCoroutine ("InitializeList");

		// アイテムリストをリクエスト
		m_StateMachine.Goto(_waitInitList);
	}

	/// <summary>
	/// 出る前の処理
	/// </summary>
	/// <param name="i_bFirst"></param>
	protected void _beforeShutPanel (bool i_bFirst)
	{
		// レスポンス受ける前に捨てる可能性
		_endRady ();
		m_StateMachine.Goto( _wait );
	}

	/// <summary>
	/// リスト作成完了待ち時の処理
	/// </summary>
	/// <param name="i_bFirst"></param>
	protected void _waitInitList(bool i_bFirst)
	{
		// This is called on every Update until the flag is set, and does nothing before then.
		if( m_bInitList ){
			// This hiding is undone by OnBackClick, which shows the header and footer again.
			m_PanelManager.HideHeader();
			m_PanelManager.HideFooter();

			// リスト作成完了
			_endRady();

			m_StateMachine.Goto( _wait );
		}
	}

	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);
		
		base.StartPanel();
	}
	
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);
		
		base.ShutPanel();
	}

	/// <summary>
	/// 傭兵ポイント、ストレージ容量更新
	/// </summary>
	/// <param name="i_itemId"></param>
	private void	_refleshHelperDisplay( string i_itemId )
	{
		// Placeholder text is shown when the master data has not loaded.
		string str = "888/888";
		string pon = "88888888";
		if (Global.param.master != null) {
			// For example, 12 stored items with a capacity of 100 and 350 points show "12/100" and
			// "350P". The item id argument is not used.
			str = Global.param.user.GetWarehouseContentsNum () + "/" +
				Global.param.user.user_detail.store_max.ToString ();
			pon = Global.param.user.user_param.hpt.ToString () + "P";
		}
		
		if (m_TxItemInfo != null) {
			m_TxItemInfo.text = str;
		}
		if (m_TxHelperPoint != null) {
			m_TxHelperPoint.text = pon;
		}
	}

	public void OnBackClick()
	{
		// 戻る
		m_PanelManager.PanelChangeByIndex( (int)SalonScene.Panel_Kind.SalonTop, false );
		m_PanelManager.ShowHeader();
		m_PanelManager.ShowFooter();
	}
}
