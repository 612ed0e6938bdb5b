/*
 * A level and job filter dialog that keeps one DetailSearchData object and steps its four values
 * with left and right buttons. SetInitData creates that object, so it must run before any button
 * handler, which reads it directly. Each click computes the next value with _incrementData or
 * _decrementData, clamps it through a _set method, and redraws its one label through an _update
 * method. Search and close both close the modal; m_bEnable records which one was pressed.
 */
using System.Collections;
using UnityEngine;

public class ModalDetailSearch : WaitOpenUIModal
{
	/// <summary>
	/// The filter result that the passing data returns to the caller. m_bEnable is true after
	/// Search and false after Close.
	/// </summary>
	public class DetailSearchData
	{
		/// <summary>
		/// A 1-based job number from 1 to CLASS_KIND_NUMBER. Label index 0 is shown for m_Job 1.
		/// </summary>
		public int m_Job;
		public int m_MinLv = 1;
		public int m_MaxLv = 99;
		/// <summary>
		/// An index into m_TargetArray, so 0 or 1.
		/// </summary>
		public int m_Target = 1;
		public bool m_bEnable = true;
	}

	/// <summary>
	/// 詳細検索情報
	/// </summary>
	public DetailSearchData m_DetailSearchData
	{
		get;
		private set;
	}

	public UIModalPassingDataForDetailSearch m_PassingData;
	public UILabel m_TxJob;
	public UILabel m_TxMinLv;
	public UILabel m_TxMaxLv;
	public UILabel m_TxTarget;

	private UIModalManager	m_ModalManager;

	/// <summary>
	/// The number of job names. It must match the length of m_JobNameArray, or _updateJob indexes
	/// past the array.
	/// </summary>
	private readonly int 					CLASS_KIND_NUMBER = 5;
	private string[] m_JobNameArray = {
		"ハンター", "ソルジャー", "メカニック",	"トレーダー", "アニマル"
	};
	private string[] m_TargetArray = {
		"全て", "戦友"
	};
	private readonly int 					MAX_LV = 99;
	private readonly int 					MIN_LV = 1;

	/// <summary>
	/// This dialog only looks up the modal manager here. It does not wait for a signal as the other
	/// modals do.
	/// </summary>
	protected override IEnumerator Processing ()
	{
		m_ModalManager = GameObject.Find ("Modal Manager").GetComponent<UIModalManager> ();
		yield break;
	}

	/// <summary>
	/// Values are clamped as they are stored. For example, SetInitData(9, 50, 30, 5) gives job 5,
	/// min 50, max 50 and target 1, because max is clamped up to the min that was just set.
	/// </summary>
	public void SetInitData( int i_Job, int i_MinLv, int i_MaxLv, int i_Target )
	{
		m_DetailSearchData = new DetailSearchData();
		
		// Min is set before max, so min is checked only against the default max of 99, and max is
		// then raised to at least that min.
		_setJob( i_Job );
		_setMinLv( i_MinLv );
		_setMaxLv( i_MaxLv );
		_setTarget( i_Target );
		
		_updateJob();
		_updateMinLv();
		_updateMaxLv();
		_updateTarget();
	}

	/// <summary>
	/// ボタン処理
	/// </summary>
	public void	OnJobLeftClick()
	{
		// Job and target wrap around: job 1 steps left to 5, and job 5 steps right to 1.
		_setJob( _decrementData(1,CLASS_KIND_NUMBER,m_DetailSearchData.m_Job,true) );
		_updateJob();
	}

	public void	OnJobRightClick()
	{
		_setJob( _incrementData( 1,CLASS_KIND_NUMBER,m_DetailSearchData.m_Job,true ) );
		_updateJob();
	}

	public void OnMinLvLeftClick()
	{
		// Levels stop at the ends instead of wrapping. _setMinLv also holds min at or below the
		// current max, so pressing right when min equals max leaves min unchanged.
		_setMinLv( _decrementData(MIN_LV,MAX_LV,m_DetailSearchData.m_MinLv,false) );
		_updateMinLv();
	}

	public void OnMinLvRightClick()
	{
		_setMinLv( _incrementData(MIN_LV,MAX_LV,m_DetailSearchData.m_MinLv,false) );
		_updateMinLv();
	}

	public void OnMaxLvLeftClick()
	{
		// Pressing left when max equals min leaves max unchanged, because _setMaxLv keeps max at
		// or above min.
		_setMaxLv( _decrementData(MIN_LV,MAX_LV,m_DetailSearchData.m_MaxLv,false) );
		_updateMaxLv();
	}

	public void OnMaxLvRightClick()
	{
		_setMaxLv( _incrementData(MIN_LV,MAX_LV,m_DetailSearchData.m_MaxLv,false) );
		_updateMaxLv();
	}

	public void OnTargetLeftClick()
	{
		_setTarget( _decrementData(0,m_TargetArray.Length-1,m_DetailSearchData.m_Target,true) );
		_updateTarget();
	}

	public void OnTargetRightClick()
	{
		_setTarget( _incrementData(0,m_TargetArray.Length-1,m_DetailSearchData.m_Target,true) );
		_updateTarget();
	}

	/// <summary>
	/// 表示更新化
	/// </summary>
	void	_updateJob()
	{
		// This maps the 1-based job to a 0-based label index. A job of 0 or below still shows the
		// first name.
		int nIndex = m_DetailSearchData.m_Job-1;
		if( m_DetailSearchData.m_Job <= 0 ){
			nIndex = 0;
		}

		m_TxJob.text = m_JobNameArray[nIndex];
	}

	void	_updateMinLv()
	{
		m_TxMinLv.text = m_DetailSearchData.m_MinLv.ToString () + "～";
	}

	void	_updateMaxLv()
	{
		m_TxMaxLv.text = "～" + m_DetailSearchData.m_MaxLv.ToString ();
	}

	void	_updateTarget()
	{
		// This is not bounds-checked here; it relies on _setTarget having clamped the value.
		m_TxTarget.text = m_TargetArray[ m_DetailSearchData.m_Target ];
	}

	/// <summary>
	/// 数値の範囲計算
	/// </summary>
	int	_incrementData( int i_Min, int i_Max, int i_Now, bool i_bLoop=true ){
		// The step is one. With looping, 5 in the range 1..5 becomes 1; without looping, 99 in the
		// range 1..99 stays 99.
		i_Now++;

		if( i_Now > i_Max ){
			if( i_bLoop ){
				i_Now = i_Min;
			}else{
				i_Now = i_Max;
			}
		}

		return( i_Now );
	}

	/// <summary>
	/// This mirrors _incrementData: 1 in the range 1..5 becomes 5 with looping, and stays 1
	/// without.
	/// </summary>
	int	_decrementData( int i_Min, int i_Max, int i_Now, bool i_bLoop=true ){
		i_Now--;

		if( i_Now < i_Min ){
			if( i_bLoop ){
				i_Now = i_Max;
			}else{
				i_Now = i_Min;
			}
		}

		return( i_Now );
	}

	/// <summary>
	/// セット関連
	/// </summary>
	void	_setMinLv( int i_Lv )
	{
		// Only the upper side is clamped here. A min above the current max becomes that max.
		if( i_Lv > m_DetailSearchData.m_MaxLv ){
			m_DetailSearchData.m_MinLv = m_DetailSearchData.m_MaxLv;
		}else{
			m_DetailSearchData.m_MinLv = i_Lv;
		}
	}

	void	_setMaxLv( int i_Lv )
	{
		// A max below the current min becomes that min, so max never ends below min.
		if( i_Lv < m_DetailSearchData.m_MinLv ){
			m_DetailSearchData.m_MaxLv = m_DetailSearchData.m_MinLv;
		}else{
			m_DetailSearchData.m_MaxLv = i_Lv;
		}
	}

	void	_setJob( int i_Job )
	{
		// Values at or below 1 become 1, and values at or above CLASS_KIND_NUMBER become that
		// number.
		if( i_Job <= 1 ){
			m_DetailSearchData.m_Job = 1;
		}else if( i_Job >= CLASS_KIND_NUMBER ){
			m_DetailSearchData.m_Job = CLASS_KIND_NUMBER;
		}else{
			m_DetailSearchData.m_Job = i_Job;
		}
	}

	void	_setTarget( int i_Target )
	{
		// The target is clamped into 0 to m_TargetArray.Length - 1.
		if( i_Target < 0 ){
			m_DetailSearchData.m_Target = 0;
		}else if( i_Target >= m_TargetArray.Length ){
			m_DetailSearchData.m_Target = m_TargetArray.Length-1;
		}else{
			m_DetailSearchData.m_Target = i_Target;
		}
	}

	/// <summary>
	/// ボタン処理
	/// </summary>
	public void OnSearchClick()
	{
		// The caller reads this flag from the object that Return hands back, to tell a search from
		// a cancel.
		m_DetailSearchData.m_bEnable = true;
		GetComponent<UIModal>().Close();
	}

	public void OnCloseClick()
	{
		m_DetailSearchData.m_bEnable = false;
		GetComponent<UIModal>().Close();
	}
}
