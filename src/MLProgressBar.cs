/*
 * Moves a slider toward a target ratio a little each frame and fires a callback once it is full.
 * StartProgress chooses one of two modes. With a task count, SetItemProgress and
 * IncrementItemProgress write m_BufItem, which Update turns into m_BarRatio. With the default -1,
 * SetRatio sets m_BarRatio directly and the item setters do nothing. FinishProgress drives either
 * mode to full, and EndDisplay stops and hides the bar without calling the callback.
 */
using UnityEngine;
using UniLinq;
using Object = System.Object;

//=========================================
/**
	プログレスバー
*/
//=========================================
public class MLProgressBar : MonoBehaviour
{ 
	// スライダー.
	public	UISlider		m_Slider;
	// 進捗割合テキスト.
	public	UILabel			m_TxProgress;
	// タスク数テキスト.
	public	UILabel			m_TxTask;

	private readonly string	CTX_PERCENT		= "%";
	private readonly string	CTX_TASK		= "({0}/{1})";

	// 完了直後に実行する処理.
	private System.Action	m_FinishCallBack;

	// スライダー最大値(タスク数),初期-1,演出時に設定する.
	private int				m_MaxItem		= -1;
	// スライダー現在値(タスク消化数).
	private	int				m_CurrentItem	= 0;
	// 水増しした値保存(見た目が500回以上進まないようにする用).
	private	int				m_BufItem		= 0;

	// スライダー現在値(実数).
	private	float			m_BarRatio		= 0f;

	// 移動判定.
	private	bool			m_bMove			= false;
	public	bool			IsMove{ get { return m_bMove; } }


	void Awake()
	{
		// 起動時に非表示にしておく.
		this.gameObject.SetActive( false );
	}

	void Start()
	{

	}

	void Update()
	{
		if( false == m_bMove ) return;
		if( null == m_Slider ) return;

		_uodateBarRatio();

		_updateProgressBar();

		_updateItemText();

		// 完了済み.
		if( 1.0f <= m_Slider.value )
		{
			// The callback fires once, because m_bMove is cleared right after and Update returns
			// early from then on.
			if( null != m_FinishCallBack ) m_FinishCallBack();

			// 移動終了.
			m_bMove = false;
		}
	}

	// パーセンテージ.
	private int _getPercentInt(float i_Value)
	{
		float	e = i_Value;
		if		( 0f   > i_Value )							e = 0f;
		else if	( 0.01f > i_Value )							e = 0.01f;
		else if	( 0.99f < i_Value && i_Value < 1.0f )		e = 0.99f;		// 見た目もここで操作.
		// Examples: 0 shows 1%, 0.5 shows 50% and 0.995 shows 99%. Only exactly 1.0 shows 100%, so
		// the label reads 100 only when the bar is full.
		return (int)System.Math.Floor( e * 100.0f );
	}

	// スライダー制御.
	private void _updateProgressBar()
	{
		// The bar only moves forward, so lowering the target never pulls the slider back. At 0.02
		// per frame, going from 0 to full takes at least 50 frames.
		if( m_BarRatio <= m_Slider.value ) return;

		m_Slider.value += 0.02f;
		// Clamps overshoot. For example, a value of 0.74 with a target of 0.75 steps to 0.76 and
		// is set back to 0.75.
		if( m_BarRatio < m_Slider.value ) m_Slider.value = m_BarRatio;

		// パーセンテージ.
		m_TxProgress.text		= _getPercentInt(m_Slider.value).ToString() + CTX_PERCENT;
	}
	// 進捗数値.
	private void _updateItemText()
	{
		if( -1 >= m_MaxItem ) return;

		// タスク数.
		m_TxTask.text		= string.Format( CTX_TASK, m_CurrentItem.ToString(), m_MaxItem.ToString());
	}

	private void _uodateBarRatio()
	{
		// アイテム数が更新されてたら.
		if( m_CurrentItem != m_BufItem )
		{
			// Example: 4 tasks with 3 done gives 0.75. When m_MaxItem is 0 and the input is
			// non-negative, the setters keep m_BufItem at 0, so this branch is not reached and no
			// division by zero occurs.
			float ratio = (float)m_BufItem / (float)m_MaxItem;
			if( m_CurrentItem == m_MaxItem ) ratio = 1.0f;
			m_BarRatio = ratio;

			m_CurrentItem			= m_BufItem;
		}
	}

		
	/// <summary>
	/// プログレスバー表示開始.(同時に完了通知コール処理とタスク数登録)
	/// </summary>
	/// <param name="i_OnFinish">プログレスバー完了直後に実行する処理.</param>
	/// <param name="i_MaxItem">タスク数.</param>
	public void StartProgress(System.Action i_OnFinish = null, int i_MaxItem = -1 )
	{
		m_FinishCallBack 	= i_OnFinish;
		m_MaxItem			= i_MaxItem;
		m_CurrentItem		= 0;
		m_BufItem			= 0;
		m_BarRatio 			= 0.0f;
		m_Slider.value		= 0f;
		// プログレス表記.
		m_TxProgress.text		= _getPercentInt(m_Slider.value).ToString() + CTX_PERCENT;

		// タスク数.
		if( -1 == m_MaxItem )
		{
			m_TxTask.alpha 	= 0.0f;
		}
		else
		{
			m_TxTask.alpha 	= 1.0f;
			// Initial task text is "(0/max)"; it is refreshed on each Update as items progress.
			m_TxTask.text 	= string.Format( CTX_TASK, "0", m_MaxItem.ToString());
		}

		// プログレスバー移動開始.
		m_bMove				= true;
		// プログレスバー表示.
		this.gameObject.SetActive( true );
	}

	/// <summary>
	/// プログレスバーリセット.(内部的なリセットのみ、オブジェクトの表示・非表示等は上位で行う.)
	/// </summary>
	public void Reset()
	{
		m_MaxItem			= -1;
		m_CurrentItem		= 0;
		m_BufItem			= 0;
		m_BarRatio			= 0f;
		m_Slider.value		= 0f;
	}

	/// <summary>
	/// プログレスバー、実数設定.
	/// </summary>
	/// <param name="i_Ratio">Ratio.</param>
	public void SetRatio( float i_Ratio )
	{
		if( 1.0f < i_Ratio )		m_BarRatio = 1.0f;
		else if( 0.0f > i_Ratio )	m_BarRatio = 0.0f;
		else						m_BarRatio = i_Ratio;
	}

	/// <summary>
	/// プログレスバー、進捗数設定.
	/// </summary>
	/// <param name="i_CurrenstItem">I_ currenst item.</param>
	public void SetItemProgress( int i_CurrenstItem )
	{
		if( m_MaxItem == -1 ) return;

		// 水増し対策.
		if( m_MaxItem <= i_CurrenstItem )
		{
			i_CurrenstItem = m_MaxItem;
		}

		m_BufItem = i_CurrenstItem;
	}

	/// <summary>
	/// プログレスバー、進捗数増加.
	/// </summary>
	public void IncrementItemProgress()
	{
		if( m_MaxItem == -1 ) return;
		// 最大値なら水増ししない.
		if( m_MaxItem <= m_BufItem ) return;

		m_BufItem++;
	}

	/// <summary>
	/// プログレスバー遅延用.進捗100%(100%までバー演出を進める場合のみ機能)
	/// </summary>
	public void FinishProgress()
	{
		if( m_MaxItem == -1 ) {
			m_BarRatio = 1.0f;
		}
		else {
			m_BufItem		= m_MaxItem;
		}
	}

	// プログレスバー非表示用
	public void EndDisplay()
	{
		m_bMove				= false;
		this.gameObject.SetActive( false );
	}
}
