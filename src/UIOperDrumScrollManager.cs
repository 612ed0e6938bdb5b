/*
 * Builds the operator selection drum. It instantiates one character-clip element per entry, waits
 * for every clip to load, and then lets swipes rotate the drum. Initialize starts the loading
 * coroutine. bEndInit turns true only after the drum is laid out and the center operator has been
 * handed to the adventure manager and the decide button. Each swipe moves the drum and then
 * refreshes both from the new center element, which Next and Prev have already stored by then.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UniLinq;

/// <summary>
/// オペレーター一覧ドラムスクロールマネージャ
/// </summary>
public class UIOperDrumScrollManager : MonoBehaviour
{
	public MLAdvManager             m_AdvManager;
	public GameObject    			m_UICharaMovieClicpBehaviour;
	public UIOperDrumScroll			m_DrumScroll;
	public OperSelectInputChecker   m_OperSelectInputChecker;
	public DecideBtnActiveController m_DecideBtnCont;
	public UIRoot m_UIRoot;
	
	private readonly string CHARA_SWF_PATH = "99_resouse";

	private bool m_bEndInit;
	public bool bEndInit{ get { return m_bEndInit; } }

	public void Initialize(Dictionary<string, NR_parts_mst_operator> i_Oper, string i_CenterOperId="")
	{
		m_bEndInit = false;
		m_OperSelectInputChecker.LeftCallBack  = _onLeftSwipe;
		m_OperSelectInputChecker.RightCallBack = _onRightSwipe;
		StartCoroutine(_initialize(i_Oper, i_CenterOperId));
	}

	public void Destroy()
	{
		m_DrumScroll.Destory();
	}

	//! 真ん中にあるオペレーターIDを取得
	public string GetCenterOperId()
	{
		return m_DrumScroll.GetCenterGo().GetComponent<OperaterListTag>().OperatorId;
	}

	//! 真ん中にあるオペレータマスタ情報を取得
	public NR_parts_mst_operator GetCenterMstOper()
	{
		return Global.param.master.GetMstOperatorData(m_DrumScroll.GetCenterGo().GetComponent<OperaterListTag>().OperatorId, true);
	}

	private IEnumerator _initialize(Dictionary<string, NR_parts_mst_operator> i_Oper, string i_CenterOperId="")
	{
		List<NR_parts_mst_operator> mstList = new List<NR_parts_mst_operator>();
		// The drum gets six entries, the three operators twice each; each key must exist in
		// i_Oper, or the indexer throws.
		mstList.Add(i_Oper["oprid_00000"]);
		mstList.Add(i_Oper["oprid_00001"]);
		mstList.Add(i_Oper["oprid_00002"]);
		mstList.Add(i_Oper["oprid_00000"]);
		mstList.Add(i_Oper["oprid_00001"]);
		mstList.Add(i_Oper["oprid_00002"]);

		if(string.Empty != i_CenterOperId)
		{
			// Every match overwrites CenterIndex, so the later duplicate wins; for example,
			// "oprid_00001" matches indexes 1 and 4 and leaves CenterIndex at 4.
			mstList.Do((mstOper, index) => {
				if(i_CenterOperId == mstOper.operator_id)
				{
					m_DrumScroll.CenterIndex = index;
				}
			});
		}
		
		mstList.Do((mstOper, index) => {
			GameObject operGo = Instantiate(m_UICharaMovieClicpBehaviour) as GameObject;
			operGo.transform.parent = this.gameObject.transform;
			operGo.GetComponent<UIRect>().ParentHasChanged();
			operGo.layer    = 5;
			operGo.transform.localPosition = Vector3.zero;
			operGo.transform.localRotation = Quaternion.identity;
			operGo.transform.localScale    = Vector3.one;
			operGo.GetComponent<UIWidget>().depth  = 2;
			operGo.GetComponent<OperaterListTag>().OperatorId = mstOper.operator_id;
			operGo.GetComponent<OperaterListTag>().Index      = index;
			// Appended in mstList order, so the drum slots follow that order.
			m_DrumScroll.m_ElementList.Add(operGo.gameObject);

			operGo.GetComponent<UICharaMovieClipBehaviour>().LoadFromAssetBundle(CHARA_SWF_PATH, mstOper.file_name, () => {
				// IsLoad is the flag the wait loop below polls.
				operGo.GetComponent<OperaterListTag>().IsLoad = true;
				operGo.GetComponent<UICharaMovieClipBehaviour>().LoadEndInit(MLAdvManager.CharaKind.Operator);
				operGo.GetComponent<UICharaMovieClipBehaviour>().Play();
			});
		});

		// ロード完了待ち
		bool bWait = true;
		// Polls once per frame until every element reports IsLoad; if a load never calls back,
		// bEndInit stays false.
		while(bWait)
		{
			bWait = false;
			m_DrumScroll.m_ElementList.Do(go => {
				if(go.GetComponent<OperaterListTag>().IsLoad == false)
				{
					bWait = true;
				}	
			});
			yield return null;
		}
		
		// Applies the CenterIndex chosen above to the element positions and colors.
		m_DrumScroll.Initialize();
		_changeAdvManagerMC();
		_updateDecideBtn();

		m_bEndInit = true;
		yield break;
	}

	private void _onLeftSwipe()
	{
		// If the drum is still moving, Next returns without change, and the calls below refresh
		// for the unchanged center.
		m_DrumScroll.Next();
		this._updateDecideBtn();
		_changeAdvManagerMC();
		
		// なぜかインタラクション制限時間がチュートリアル中に過ぎるので抑止
		m_AdvManager.SendLines(MLConstantEnum.SERIF.SELECT_OPR, m_DrumScroll.GetCenterGo().GetComponent<OperaterListTag>().OperatorId,null, true, false, false, true);
	}

	private void _onRightSwipe()
	{
		// Rotates the other way through Prev; the rest matches _onLeftSwipe.
		m_DrumScroll.Prev();
		this._updateDecideBtn();
		_changeAdvManagerMC();
		
		// なぜかインタラクション制限時間がチュートリアル中に過ぎるので抑止
		m_AdvManager.SendLines(MLConstantEnum.SERIF.SELECT_OPR, m_DrumScroll.GetCenterGo().GetComponent<OperaterListTag>().OperatorId,null, true, false, false, true);
	}

	private void _updateDecideBtn()
	{
		// 決定ボタンの更新
		this.m_DecideBtnCont.StateSetting(this.m_DrumScroll.GetCenterGo().GetComponent<OperaterListTag>().OperatorId);
	}
	
	private void _changeAdvManagerMC()
	{
		this.m_AdvManager.m_CharaMc = m_DrumScroll.GetCenterGo().GetComponent<UICharaMovieClipBehaviour>();	
	}
}
