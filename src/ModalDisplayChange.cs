/*
 * A filter dialog with one toggle per display kind. Its coroutine waits until the passing data's
 * m_bWait is cleared by Args, then checks the requested index and turns on the matching toggle.
 * GetReturnValue reports the index of the toggle left on, or -1 when the dialog was closed without
 * confirming. That -1 is the same value as Disp_Kind.None.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

using Linq = UniLinq.Enumerable;

public class ModalDisplayChange : WaitOpenUIModal
{
	public enum Disp_Kind
	{
		None = -1,	//!< 取得失敗
		All = 0,	//!< 全表示
		Hunter,		//!< ハンターのみ
		Soldier,	//!< ソルジャーのみ
		Mechanic,	//!< メカのみ
		Trader,		//!< トレーダーのみ
		Animal,		//!< アニマルのみ
		MAX,
	}

	public UIModalPassingDataForDisplayChange m_PassingData;

	public List<UIButton>	m_SortBtn	= new List<UIButton>();

	private UIModalManager	m_ModalManager;

	private bool	m_bEnable = true;

	protected override IEnumerator Processing ()
	{
		// シグナル変更待ち
		bool	wait = true;
		// Polls once per frame until Args clears m_bWait. The flag is checked before the yield, so
		// there is always at least one frame of delay.
		while( wait ){
			if( !m_PassingData.m_bWait ){
				wait = false;
			}
			yield return( null );
		}

		m_bEnable = true;

		m_ModalManager = GameObject.Find ("Modal Manager").GetComponent<UIModalManager> ();

		// Any index below 0 or at or above Disp_Kind.MAX (7) falls back to 0, which is All. For
		// example, 9 becomes 0.
		if( 0 > m_PassingData.m_BtnFlag ){
			m_PassingData.m_BtnFlag = 0;
		}else if( (int)Disp_Kind.MAX <= m_PassingData.m_BtnFlag ){
			m_PassingData.m_BtnFlag = 0;
		}

		m_SortBtn.Do ((UIButton btn, int index) => {
			if( index == m_PassingData.m_BtnFlag ){
				btn.GetComponent<UIToggle>().value = true;
			}else{
				btn.GetComponent<UIToggle>().value = false;
			}
		});
	}

	public int GetReturnValue()
	{
		int nReturn = 0;

		// Every toggle is scanned, so if more than one is on, the highest index wins. If none is
		// on, the result stays 0.
		m_SortBtn.Do ((UIButton btn, int index) => {
			if( btn.GetComponent<UIToggle>().value ){
				nReturn = index;
			}
		});

		// Closing takes priority over the selection and reports -1.
		if( !m_bEnable ){
			nReturn = -1;
		}

		return( nReturn );
	}

	public void	OnDispClick()
	{
		m_bEnable = true;
		GetComponent<UIModal>().Close();
	}

	public void	OnCloseClick()
	{
		m_bEnable = false;
		GetComponent<UIModal>().Close();
	}

}
