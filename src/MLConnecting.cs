/*
 * Drives one connecting animation that is kept across scene loads, shown either directly with
 * Show/Hide or through request cards keyed by id. Initialize must run first, and until it does
 * Show and Hide do nothing. OderShow records a card and checks it again 0.3 seconds later. It
 * shows the animation only if that card is still listed and not yet shown. OderHide removes the
 * card and, one frame later, hides the animation only if the list is empty, so a request cleared
 * within 0.3 seconds never makes the animation appear.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;
using Object = System.Object;


//=========================================
/**
	グローバルで使う通信のくるくるを管理するクラス
*/
//=========================================
public class MLConnecting
{
	public enum Type
	{
		Default,
	};

	// アニメオブジェクト.
	private static GameObject				m_ConnectingAnimGO;

	// アニメーション.
	private static ConnectingAnim			m_ConnectingAnim;

	public class RequestCard
	{
		public uint 		m_ReqestId;
		public bool			m_bShow;
	}

	// 参照カウンタ用.
	static		Dictionary<Type, int>	counter		= new Dictionary<Type, int>();

	// Show/Hideを行うときの順番管理.
	static		List<RequestCard>		m_RequestCardList		= new List<RequestCard>();


	// 初期化処理がされているか.
	static bool			mst_bInitialized			= false;

	// プレハブの生成.
	public static void Initialize()
	{
		// オブジェクトを生成.
		GameObject go = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Common/NGUI/ConnectingAnimSP"));
		
		// アニメーションを設定.
		m_ConnectingAnim = go.GetComponent<ConnectingAnim>();
		
		// ゲームオブジェクトを取得.
		m_ConnectingAnimGO = m_ConnectingAnim.gameObject;

		// シーンが切り替わっても落ちないように
		UnityEngine.Object.DontDestroyOnLoad(m_ConnectingAnimGO);

		//静的UIルートにくっつける
		UIStaticRoot.AddChildStaticUIRoot(m_ConnectingAnimGO);

		// 初期状態は非アクティブ.
		m_ConnectingAnimGO.SetActive(false);

		mst_bInitialized = true;

		// Rebuilding the collections here drops any cards still listed, so calling Initialize
		// again discards pending requests.
		counter				= new Dictionary<Type, int>();
		m_RequestCardList	= new List<RequestCard>();
	}

	 
	/// <summary>
	/// Show.
	/// </summary>
	public static void Show() 
	{
		if( !mst_bInitialized ) return;
		m_ConnectingAnimGO.SetActive(true);
	}

	/// <summary>
	/// Hide.
	/// </summary>
	public static void Hide() 
	{
		if( !mst_bInitialized ) return;
		m_ConnectingAnimGO.SetActive(false);
	}

	public static void OderShow(RequestCard i_Request)
	{
		int		reqIndex = -1;
		
		// 既に存在しているか.
		m_RequestCardList.Do((req, index)=>
		{
			if( req.m_ReqestId == i_Request.m_ReqestId )
				reqIndex = index;
		});

		// Reusing an id replaces its card in place instead of adding a second entry, so ids stay
		// unique in the list and each lookup finds at most one match.
		if( reqIndex != -1 ) m_RequestCardList[reqIndex] = i_Request;
		else 				 m_RequestCardList.Add(i_Request);

		// ちょっと後にチェックしたいため.
		MLDelayFunc.RunAfterSec( ()=>{ _executeShow(i_Request); }, 0.3f);
	}

	public static void OderHide(uint i_RequestId)
	{
		int		reqIndex = -1;
		
		// 既に存在しているか.
		m_RequestCardList.Do((req, index)=>
		{
			if( req.m_ReqestId == i_RequestId ) {
				req.m_bShow		= true;
				reqIndex		= index;
			}
		});

		if( reqIndex != -1 ) m_RequestCardList.RemoveAt(reqIndex);
		else {
			MLDebug.Action( ()=>{
				m_RequestCardList.Do((req, index)=>{
				});
			});
		}
		
		// Hides one frame later only when no other requests are still listed.
		MLDelayFunc.RunAfterFrame(()=>{ if( m_RequestCardList.Count == 0 ) Hide(); }, 1);
	}

	static void _executeShow(RequestCard i_Request)
	{
		m_RequestCardList.Do((req, index)=>
		{
			if( req.m_ReqestId == i_Request.m_ReqestId )
			{
				// m_bShow stops a repeated show for one id. For example, if OderShow is called
				// twice with the same id before the first delay ends, the first check shows the
				// animation and the second finds m_bShow already true.
				if( req.m_bShow == false ) {
					// Connectingを表示し、表示状態に切り替える.
					Show();
					req.m_bShow = true;
				}
			}
		});
	}

	// 参照カウンタ初期化.
	static void _initCounter()
	{
		counter = null;
		counter = new Dictionary<Type, int>();		
	}
}
