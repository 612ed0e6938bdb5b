/*
 * Shows one UI panel at a time from a list of panels under a root panel, and switches between them
 * through a small state machine that Update drives. A switch request stores the target index and
 * the sub-panel lists, then enters _changePanel or _changeSubPanel. On its first call that state
 * starts or shuts each panel involved. On later calls it polls their busy flags, and once all are
 * idle it issues Show and Hide (or the quick forms), drops the loading marker and moves to a wait
 * state. The wait state releases the blocker, commits the indices and returns to idle. The direct
 * Show and Hide helpers skip the state machine and queue panels in lists that coroutines drain,
 * and every path shares m_bForceQuick and resets it after use.
 */
using UnityEngine;
using UniLinq;
using System; 
using System.Collections;
using System.Collections.Generic; 

/// <summary>
/// Attached to a scene object; m_Panels is filled in the inspector or through SetPanelBase, and
/// every index argument refers to positions in that list.
/// </summary>
public class ML_PanelManager : MonoBehaviour
{
	/*<summary>状態機械</summary>*/
	protected SimpleStateMachine m_StateMachine = null;
	/*<summary>起動オーダー</summary>*/
	protected Action m_BootAction		= null;
	
	/*<summary>強制クイックフラグ</summary>*/
	protected bool m_bForceQuick		= false;

	/*<summary>UIルートパネル (Anchor:Top-Right)</summary>*/
	public UIPanel m_RootPanel			= null;
	
	/*<summary>パネルリスト</summary>*/
	public List<ML_UIPanelBase> m_Panels = new List<ML_UIPanelBase>();
	/*<summary>直前に表示していたパネルインデックス</summary>*/
	public int		m_PreviousIndex { get; private set; }
	/*<summary>現在表示しているパネルインデックス</summary>*/
	public int		m_CurrentIndex	{ get; private set; }
	/*<summary>次に表示するパネルインデックス</summary>*/
	public int 		m_NextIndex		{ get; private set; }
	
	/*<summary>エディットモードON/OFF</summary>*/
	public bool 	m_EditMode		= true;
	/*<summary>ブートインデックス</summary>*/
	public int		m_BootNumber	= 0;
	
	/*<summary>次に表示するサブパネルリスト</summary>*/
	protected List<ML_UIPanelBase> m_NextSubPanels			= new List<ML_UIPanelBase>();
	/*<summary>直前に表示していたサブパネルリスト</summary>*/
	protected List<ML_UIPanelBase> m_CurrentSubPanels		= new List<ML_UIPanelBase>();

	/*<summary>アクションを終了待ちのパネル</summary>*/
	protected List<ML_UIPanelBase> m_ActionWaitPanels		= new List<ML_UIPanelBase>();
	/*<summary>非表示アクションを終了待ちのパネル</summary>*/
	protected List<ML_UIPanelBase> m_ActionHidePanels		= new List<ML_UIPanelBase>();

	/// <summary>
	/// True while this manager holds its nested interaction blocker, so repeated switch requests
	/// during one transition take it only once; it is cleared by _waitPanelChange or
	/// _waitSubPanelChange.
	/// </summary>
	private bool m_bBlockerHeld = false;
	/// <summary>
	/// True while the nested loading marker is held; it is cleared as soon as a change state flips
	/// the panels, which is earlier than the blocker.
	/// </summary>
	private bool m_bLoadingHeld = false;

	/// <summary>
	/// Editor preview that Unity runs when inspector values change: with edit mode on, only the
	/// panel at m_BootNumber is made opaque. For example, with four panels and m_BootNumber 2,
	/// panel 2 gets alpha 1 and panels 0, 1 and 3 get alpha 0.
	/// </summary>
	void OnValidate()
	{
		if( !m_EditMode )	return;
		
		//透明度を起動番号のパネルを表示にして他を非表示にする
		m_Panels.NotNull().Do((ML_UIPanelBase panel, int index) =>
		{
			if( index == m_BootNumber )
			{
				panel.gameObject.GetComponent<UIPanel>().alpha = 1;
			}
			else
			{
				panel.gameObject.GetComponent<UIPanel>().alpha = 0;
			}
		});
	}

	void Awake()
	{
		m_PreviousIndex = 0;
		// The boot panel counts as current before any switch, and previous starts at 0, so the
		// first switch hides m_BootNumber.
		m_CurrentIndex = m_BootNumber;

		m_StateMachine	= new SimpleStateMachine();
		// The machine starts idle; the _wait state does nothing until a change request moves it
		// on.
		m_StateMachine.Goto(_wait);

		// Every listed panel is made transparent here, so on the first frame even the boot panel
		// is invisible until something shows it.
		SceneInitialize();
	}
	
	void Start() 
	{

	}

	void Update()
	{
		// All switch progress happens through this call, so a transition only advances on frames
		// where this component is enabled and updating.
		m_StateMachine.Update();
	}

	void OnDestroy()
	{
		
	}
	
	/*<summary>表示コンプコールバック</summary>*/
	protected void _showOderComp( GameObject i_PanelGo )
	{
		// Used as a panel's m_compAction: given the panel's GameObject, it calls Show on its
		// ML_UIPanelControler if one exists and otherwise does nothing.
		ML_UIPanelControler panelControler = i_PanelGo.GetComponent<ML_UIPanelControler>();

		if( null != panelControler )
		{
			panelControler.Show();
		}
	}
	
	/*<summary>クイック表示コンプコールバック</summary>*/
	protected void _showQuickOderComp( GameObject i_PanelGo )
	{
		// Same as _showOderComp but calls QuickShow, used by ShowQuickPanel.
		ML_UIPanelControler panelControler = i_PanelGo.GetComponent<ML_UIPanelControler>();

		if( null != panelControler )
		{
			panelControler.QuickShow();
		}
	}

	/*<summary>非表示コンプコールバック</summary>*/
	protected void _hideOderComp( GameObject i_PanelGo )
	{
		// Completion action given to HidePanel and HidePanels; it calls Hide on the controller
		// when one is present.
		ML_UIPanelControler panelControler = i_PanelGo.GetComponent<ML_UIPanelControler>();
	
		if( null != panelControler )
		{
			panelControler.Hide();
		}
	}
	
	protected void _hideQuickOderComp( GameObject i_PanelGo )
	{
		// Completion action given to HideQuickPanel and HideQuickPanels; it calls QuickHide on the
		// controller when one is present.
		ML_UIPanelControler panelControler = i_PanelGo.GetComponent<ML_UIPanelControler>();
	
		if( null != panelControler )
		{
			panelControler.QuickHide();
		}
	}
	
	/*<summary>表示遷移可能状態か返す</summary>*/
	protected bool _getPanelMoveComp( int i_Index )
	{
		// A panel counts as ready only when both its ML_UIPanelBase and its ML_UIPanelControler
		// report not busy. For example, an idle base whose controller is still busy gives false.
		ML_UIPanelControler panelController = m_Panels[i_Index].GetComponent<ML_UIPanelControler>();
		
		if( false == m_Panels[i_Index].m_bBusy
		&& false == panelController.m_bBusy
		)
		{
			return true;
		}
		
		return false;
	}

	/* <summary>バネル切替(Index:次に表示するパネルインデックス)</summary>*/
	public ML_UIPanelBase PanelChangeByIndex( int i_NextPanelIndex, bool i_bForceQuick = false )
	{
		// Negative indices give null; there is no upper bound check, so the index must be below
		// m_Panels.Count or the lookup at the return fails.
		if( 0 > i_NextPanelIndex )		return null;
		
		// A new request overwrites the pending target and quick flag. This overload keeps whatever
		// sub-panel lists are stored, which are emptied when a switch completes.
		m_bForceQuick = i_bForceQuick;
		
		m_NextIndex = i_NextPanelIndex;
		
		m_StateMachine.Goto(_changePanel);

		// A switch that starts here takes one nested blocker and one nested loading marker, unless
		// they are already held.
		// The loading marker is released once the panels are ready to flip, and the blocker only
		// when _waitPanelChange sees everything idle.
		if( false == m_bBlockerHeld )	InteractionBlocker.StartForNested(InteractionBlocker.Type.PanelManager);
		if( false == m_bLoadingHeld )	MLLoading.ShowForNested(MLLoading.Type.PanelManager, false);
		m_bBlockerHeld = true;
		m_bLoadingHeld = true;

		// The target panel is returned at once; the switch itself completes over later Update
		// frames.
		return m_Panels[m_NextIndex].GetComponent<ML_UIPanelBase>();
	}
	
	public ML_UIPanelBase PanelChangeByIndex( int i_NextPanelIndex, List<ML_UIPanelBase> i_NextSubPanels, List<ML_UIPanelBase> i_CurrentSubPanels, bool i_bForceQuick = false )
	{
		if( 0 > i_NextPanelIndex )		return null;
	
		// The caller's lists are stored by reference, not copied, so the Clear calls when the
		// switch completes also empty the caller's lists.
		m_NextSubPanels		= i_NextSubPanels;
		m_CurrentSubPanels	= i_CurrentSubPanels;
		
		// Null becomes an empty list, so the wait states can call Clear without null checks.
		if( null == m_NextSubPanels )		m_NextSubPanels = new List<ML_UIPanelBase>();
		if( null == m_CurrentSubPanels )	m_CurrentSubPanels = new List<ML_UIPanelBase>();
	
		m_bForceQuick = i_bForceQuick;
		
		m_NextIndex = i_NextPanelIndex;
		
		m_StateMachine.Goto(_changePanel);

		if( false == m_bBlockerHeld )	InteractionBlocker.StartForNested(InteractionBlocker.Type.PanelManager);
		if( false == m_bLoadingHeld )	MLLoading.ShowForNested(MLLoading.Type.PanelManager, false);
		m_bBlockerHeld = true;
		m_bLoadingHeld = true;

		return m_Panels[m_NextIndex].GetComponent<ML_UIPanelBase>();
	}
	
	/*<summary>パネル切替 (GameObject:次に表示するパネルのGameObject)</summary>*/
	public ML_UIPanelBase PanelChangeByGameObject( GameObject i_PanelBase, bool i_bForceQuick = false )
	{
		// The panel is found by GameObject name, not by reference; when no name matches, the
		// result is null and nothing changes.
		int index = GetPanelIndexByGameObject( i_PanelBase );
		
		if( 0 > index )		return null;
		
		return PanelChangeByIndex( index, i_bForceQuick );
	}

	public ML_UIPanelBase PanelChangeByGameObject( GameObject i_PanelBase, List<ML_UIPanelBase> i_NextSubPanels, List<ML_UIPanelBase> i_CurrentSubPanels, bool i_bForceQuick = false )
	{
		int index = GetPanelIndexByGameObject( i_PanelBase );
		
		if( 0 > index )		return null;
		
		return PanelChangeByIndex( index, i_NextSubPanels, i_CurrentSubPanels, i_bForceQuick  );
	}
	
	/*<summary>サブパネル切替 (NextSubPanels:次に表示するパネルリスト, CurrentSubPanels:現在表示しているパネルリスト)</summary>*/
	public void SubPanelChangeByIndex( List<ML_UIPanelBase> i_NextSubPanels, List<ML_UIPanelBase> i_CurrentSubPanels, bool i_bForceQuick = false )
	{
		// Both lists are required here; if either is null the call returns before any state change
		// or blocker.
		if( null == i_NextSubPanels || null == i_CurrentSubPanels )		return;
	
		m_NextSubPanels		= i_NextSubPanels;
		m_CurrentSubPanels	= i_CurrentSubPanels;
		
		if( null == m_NextSubPanels )		m_NextSubPanels = new List<ML_UIPanelBase>();
		if( null == m_CurrentSubPanels )	m_CurrentSubPanels = new List<ML_UIPanelBase>();
	
		m_bForceQuick = i_bForceQuick;
		
		// Only the sub-panels change; m_CurrentIndex stays as it is, and the switch finishes in
		// _waitSubPanelChange.
		m_StateMachine.Goto(_changeSubPanel);

		if( false == m_bBlockerHeld )	InteractionBlocker.StartForNested(InteractionBlocker.Type.PanelManager);
		if( false == m_bLoadingHeld )	MLLoading.ShowForNested(MLLoading.Type.PanelManager, false);
		m_bBlockerHeld = true;
		m_bLoadingHeld = true;
	}
	
	/*<summary>インデックス指定でパネルを表示</summary>*/
	public ML_UIPanelBase ShowPanel( int i_Index, bool i_bCurrent = false )
	{
		// Bypasses the state machine: the completion action is set before StartPanel, and the
		// controller's Show happens through that action rather than here.
		m_Panels[i_Index].m_compAction = _showOderComp;
		m_Panels[i_Index].StartPanel();
		
		// With i_bCurrent, the old current index moves to previous; otherwise both indices are
		// left alone.
		if( i_bCurrent )
		{
			m_PreviousIndex = m_CurrentIndex;
			m_CurrentIndex = i_Index;
		}
	
		ML_UIPanelBase panel = m_Panels[i_Index].GetComponent<ML_UIPanelBase>();
		
		return panel;
	}
	
	/*<summary>GameObject指定でパネルを表示</summary>*/
	public ML_UIPanelBase ShowPanel( GameObject i_Go, bool i_bCurrent = false )
	{
		int index = GetPanelIndexByGameObject( i_Go );
		
		if( 0 > index )		return null;
		
		return ShowPanel( index, i_bCurrent );
	}
	
	/*<summary>サブパネルを表示</summary>*/
	public void ShowSubPanels( List<ML_UIPanelBase> i_ShowPanels )
	{
		// Queued panels are shown together by _waitShowActionPanel once none is busy. Each call
		// starts another coroutine on the same shared list, and the first one to finish shows and
		// clears everything queued.
		if( null == i_ShowPanels )	return;
		
		i_ShowPanels.Do(panel =>
		{
			m_ActionWaitPanels.Add( panel );
			panel.StartPanel();
		});

		StartCoroutine( "_waitShowActionPanel" );
	}
	
	/*<summary>インデックス指定でパネルとサブパネルを表示</summary>*/
	public ML_UIPanelBase ShowPanels( int i_Index, List<ML_UIPanelBase> i_ShowPanels, bool i_bCurrent = false )
	{
		if( null == i_ShowPanels )	return null;
	
		i_ShowPanels.Do(panel =>
		{
			m_ActionWaitPanels.Add( panel );
			panel.StartPanel();
		});
		
		// The main panel joins the same wait list, so it is shown in the same pass as its
		// sub-panels, through the coroutine rather than m_compAction.
		m_ActionWaitPanels.Add( m_Panels[i_Index] );
		m_Panels[i_Index].StartPanel();
		
		if( i_bCurrent )
		{
			m_PreviousIndex = m_CurrentIndex;
			m_CurrentIndex = i_Index;
		}

		StartCoroutine( "_waitShowActionPanel" );

		ML_UIPanelBase ret = m_Panels[i_Index].GetComponent<ML_UIPanelBase>();
		
		return ret;
	}
	
	/*<summary>クイックインデックス指定でパネルを表示</summary>*/
	public ML_UIPanelBase ShowQuickPanel( int i_Index, bool i_bCurrent = false )
	{
		// Same as ShowPanel by index, but the completion action calls QuickShow.
		m_Panels[i_Index].m_compAction = _showQuickOderComp;
		m_Panels[i_Index].StartPanel();
		
		if( i_bCurrent )
		{
			m_PreviousIndex = m_CurrentIndex;
			m_CurrentIndex = i_Index;
		}
	
		ML_UIPanelBase panel = m_Panels[i_Index].GetComponent<ML_UIPanelBase>();
		
		return panel;
	}
	
	/*<summary>クイックGameObject指定でパネルを表示</summary>*/
	public ML_UIPanelBase ShowQuickPanel( GameObject i_Go, bool i_bCurrent = false )
	{
		int index = GetPanelIndexByGameObject( i_Go );
		
		if( 0 > index )		return null;
		
		return ShowQuickPanel( index, i_bCurrent );
	}
	
	/*<summary>クイックインデックス指定でパネルとサブパネルを表示</summary>*/
	public ML_UIPanelBase ShowQuickPanels( int i_Index, List<ML_UIPanelBase> i_ShowPanels, bool i_bCurrent = false )
	{
		if( null == i_ShowPanels )	return null;
	
		i_ShowPanels.Do(panel =>
		{
			m_ActionWaitPanels.Add( panel );
			panel.StartPanel();
		});
		
		m_ActionWaitPanels.Add( m_Panels[i_Index] );
		m_Panels[i_Index].StartPanel();
		
		if( i_bCurrent )
		{
			m_PreviousIndex = m_CurrentIndex;
			m_CurrentIndex = i_Index;
		}

		// Set before the coroutine starts, so it picks QuickShow; the coroutine resets the flag to
		// false when it finishes.
		m_bForceQuick = true;
		
		StartCoroutine( "_waitShowActionPanel" );

		ML_UIPanelBase ret = m_Panels[i_Index].GetComponent<ML_UIPanelBase>();
		
		return ret;
	}
	
	/*<summary>インデックス指定でパネルを非表示</summary>*/
	public void HidePanel( int i_Index )
	{
		m_Panels[i_Index].m_compAction = _hideOderComp;
		m_Panels[i_Index].ShutPanel();
	}
	
	/*<summary>GameObject指定でパネルを非表示</summary>*/
	public void HidePanel( GameObject i_Go )
	{
		int index = GetPanelIndexByGameObject( i_Go );
		
		if( 0 <= index )
		{
			HidePanel( index );
		}
	}
	
	/*<summary>インデックス指定でパネルとサブパネルを非表示</summary>*/
	public void HidePanels( int i_Index, List<ML_UIPanelBase> i_HidePanels )
	{
		if( null == i_HidePanels )	return;
		
		i_HidePanels.Do(panel =>
		{
			// Hidden panels go to a separate list from the show queue, so a pending
			// _waitShowActionPanel does not act on them.
			m_ActionHidePanels.Add( panel );
			panel.ShutPanel();
		});
		
		// The hidden sub-panels wait in their own list, apart from the panels queued to be shown,
		// and are hidden once none is busy. The main panel is hidden when its own shut ends.
		StartCoroutine( "_waitHideActionPanel" );

		// The main panel is not queued; it relies on its completion action instead.
		m_Panels[i_Index].m_compAction = _hideOderComp;
		m_Panels[i_Index].ShutPanel();
	}

	/*<summary>クイックインデックス指定でパネルを非表示</summary>*/
	public void HideQuickPanel( int i_Index )
	{
		// The flag remains set until one of the coroutines or change states that read it resets
		// it.
		m_bForceQuick = true;
	
		m_Panels[i_Index].m_compAction = _hideQuickOderComp;
		m_Panels[i_Index].ShutPanel();
	}
	
	/*<summary>クイックGameObject指定でパネルを非表示</summary>*/
	public void HideQuickPanel( GameObject i_Go )
	{
		int index = GetPanelIndexByGameObject( i_Go );
		
		if( 0 <= index )
		{
			HideQuickPanel( index );
		}
	}
	
	/*<summary>クイックでサブパネルを非表示</summary>*/
	public void HideQuickPanels( List<int> i_HidePanels )
	{
		if( null == i_HidePanels )	return;
	
		i_HidePanels.Do(ind =>
		{
			// Each index gets the quick-hide completion action. These panels are not added to
			// m_ActionHidePanels, so the coroutine started below waits only on what that list
			// already holds.
			m_Panels[ind].m_compAction = _hideQuickOderComp;
			m_Panels[ind].ShutPanel();
		});
		
		m_bForceQuick = true;

		StartCoroutine( "_waitHideActionPanel" );
	}

	/* <summary>完了可能状態を返す</summary>*/
	public bool IsOderCompByIndex( int i_Index )
	{
		// Public wrapper so callers can poll whether a panel has finished its transition.
		return _getPanelMoveComp( i_Index );
	}
	
	public ML_UIPanelBase GetPanel( int i_Index )
	{
		return m_Panels[i_Index];
	}

	/*<summary>パネルのベースを登録</summary>*/
	public int SetPanelBase( ML_UIPanelBase i_PanelBase )
	{
		// Stays -1 only if no enumerated panel has the new panel's name.
		int reInd = -1;
	
		// Reparents under the root panel and resets the scale to 1, so the panel follows the
		// root's anchoring and its alpha set through ShowRoot.
		i_PanelBase.gameObject.transform.parent = m_RootPanel.transform;
		i_PanelBase.gameObject.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		
		m_Panels.Add( i_PanelBase );
		
		// Matching is by name and the last match wins, so a name shared with an earlier panel
		// still gives the later position.
		m_Panels.NotNull().Do((ML_UIPanelBase panel, int index) => 
		{
			if( panel.gameObject.name == i_PanelBase.gameObject.name )
			{
				reInd = index;
			}
		});

		return reInd;
	}
	
	/*<summary>オブジェクト初期化</summary>*/
	public void SceneInitialize()
	{
		//全てのパネルを初期化時は非表示にする
		m_Panels.NotNull().Do( panel =>
		{
			// Panels stay active GameObjects but are transparent, so their components keep running
			// while they are invisible.
			panel.gameObject.SetActive( true );
			panel.gameObject.GetComponent<UIPanel>().alpha = 0;
		});
	}

	/*<summary>UIの表示のオン/オフ(親オブジェクトの透明度に伝達)</summary>*/
	public void ShowRoot( bool i_Bool )
	{
		if( i_Bool )
		{
			// Only the root's alpha changes; each child panel keeps its own alpha.
			m_RootPanel.alpha = 1;
		}
		else
		{
			m_RootPanel.alpha = 0;
		}
	}

	/// <summary>
	/// Helper for building the argument to HideQuickPanels; for example, IntList(1, 3) gives a list
	/// holding 1 and 3.
	/// </summary>
	public List<int> IntList( params int[] i_Args )
	{
		return i_Args.ToList();
	}

	/*<summary>表示の終了待ち用コルーチン</summary>*/
	IEnumerator _waitShowActionPanel()
	{
		bool bLoop = true;
	
		while( bLoop )
		{
			// The flag is reset, the list is scanned, and then one frame is yielded, so even an
			// all-idle list waits one frame before panels are shown.
			bLoop = false;
			
			m_ActionWaitPanels.Do(panel =>
			{
				if( panel.m_bBusy )	bLoop = true;
			});
			
			yield return null;
		}
		
		m_ActionWaitPanels.Do(panel =>
		{
			ML_UIPanelControler panelControler = panel.gameObject.GetComponent<ML_UIPanelControler>();
			
			if( null != panelControler )
			{
				// Whatever the flag holds when the loop ends decides the mode, so a quick request
				// made meanwhile by any path also applies here.
				if( m_bForceQuick )	panelControler.QuickShow();
				else 				panelControler.Show();
			}
		});
		
		// Clearing and resetting the flag after the pass means the next Show call starts with an
		// empty queue in normal mode.
		m_ActionWaitPanels.Clear();
		m_bForceQuick = false;
	}
	
	/*<summary>非表示の終了待ち用コルーチン</summary>*/
	IEnumerator _waitHideActionPanel()
	{
		bool bLoop = true;
	
		while( bLoop )
		{
			// Same polling pattern as the show coroutine, one frame per check, over the hide list
			// only.
			bLoop = false;
			
			m_ActionHidePanels.Do(panel =>
			{
				if( panel.m_bBusy )	bLoop = true;
			});
			
			yield return null;
		}
		
		m_ActionHidePanels.Do(panel =>
		{
			ML_UIPanelControler panelControler = panel.gameObject.GetComponent<ML_UIPanelControler>();
			
			if( null != panelControler )
			{
				if( m_bForceQuick )		panelControler.QuickHide();
				else 					panelControler.Hide();
			}
		});
		
		// Clears the hide list and resets the shared quick flag.
		m_ActionHidePanels.Clear();
		m_bForceQuick = false;
	}
	
	IEnumerator _waitActionPanelForQuickShow()
	{
		// Same wait as _waitShowActionPanel, but it always uses QuickShow and leaves m_bForceQuick
		// untouched.
		bool bLoop = true;
	
		while( bLoop )
		{
			bLoop = false;
			
			m_ActionWaitPanels.Do(panel =>
			{
				if( panel.m_bBusy )	bLoop = true;
			});
			
			yield return null;
		}
		
		m_ActionWaitPanels.Do(panel =>
		{
			ML_UIPanelControler panelControler = panel.gameObject.GetComponent<ML_UIPanelControler>();
			
			if( null != panelControler )
			{
				panelControler.QuickShow();
			}
		});
		
		m_ActionWaitPanels.Clear();
	}
	
	/*<summary>パネルリストを表示</summary>*/
	void _showPanelList( List<ML_UIPanelBase> i_Panels )
	{
		if( null != i_Panels )
		{
			i_Panels.Do(panel =>
			{
				ML_UIPanelControler panelControler = panel.gameObject.GetComponent<ML_UIPanelControler>();
				
				// The mode is read per panel from the shared flag, which is reset after the whole
				// list, so one call applies one mode to every panel.
				if( m_bForceQuick )		panelControler.QuickShow();
				else 					panelControler.Show();
				
			});
			
			// The flag is only reset when the list is non-null.
			m_bForceQuick = false;
		}
	}
	
	/*<summary>パネルリストを非表示</summary>*/
	void _hidePanelList( List<ML_UIPanelBase> i_Panels )
	{
		if( null != i_Panels )
		{
			i_Panels.Do(panel =>
			{
				ML_UIPanelControler panelControler = panel.gameObject.GetComponent<ML_UIPanelControler>();
			
					if( m_bForceQuick )		panelControler.QuickHide();
					else 					panelControler.Hide();
			});
			
			m_bForceQuick = false;
		}
	}
	
	/*<summary>パネルリストがビジー状態を取得</summary>*/
	bool _isBusyPanelList( List<ML_UIPanelBase> i_Panels )
	{
		// Gives true if any panel is busy; a null or empty list gives false.
		bool bBusy = false;
		
		if( null != i_Panels )
		{
			i_Panels.Do(panel =>
			{
				if( panel.m_bBusy )		bBusy = true;
			});
		}
		
		return bBusy;
	}

	/*<summary>GameObjectからインデックスを取得</summary>*/
	protected int GetPanelIndexByGameObject( GameObject i_PanelGo )
	{
		int retIndex = -1;
	
		//リストから名前を検出してインデックスでリターン
		m_Panels.Do((ML_UIPanelBase panel, int index) => 
		{
			// Null entries are skipped; for duplicate names the last index wins, because later
			// matches overwrite retIndex.
			if( null == panel )	return;
		
			if( panel.gameObject.name == i_PanelGo.name )
			{
				retIndex = index;
			}
		});
		
		return retIndex;
	}
	
	/*<summary>待機状態</summary>*/
	protected void _wait( bool i_First )
	{

	}
	
	/*<summary>切替状態</summary>*/
	void _changePanel( bool i_First )
	{
		// i_First marks the first run after Goto: the start and shut orders are issued once here,
		// and every later call only polls.
		if( i_First )
		{
			//次表示/現在表示の解除指示を出す
			m_Panels[m_CurrentIndex].ShutPanel();
			m_Panels[m_NextIndex].StartPanel();
			
			//次表示のサブリストを表示指示、現在表示のサブリストを解除指示
			if( null != m_CurrentSubPanels )
			{
				m_CurrentSubPanels.Do(panel =>
				{
					panel.ShutPanel();
				});
			}
			
			if( null != m_NextSubPanels )
			{
				m_NextSubPanels.Do(panel =>
				{
					panel.StartPanel();
				});
			}
		}
		else
		{
			// The flip waits until the current panel, the next panel and both sub-lists are all
			// idle.
			bool bNextSubPanelBusy	= _isBusyPanelList( m_NextSubPanels );
			bool bCurSubPanelBusy	= _isBusyPanelList( m_CurrentSubPanels );
			
			//現在表示/次表示/サブパネルがビジーでないとき表示切り替え
			if( false == m_Panels[m_CurrentIndex].m_bBusy
			&&  false == m_Panels[m_NextIndex].m_bBusy 
			&&  false == bCurSubPanelBusy 
			&&  false == bNextSubPanelBusy 
			)
			{
				//解除オーダー
				ML_UIPanelControler panelControler;
				
				// The old panel's Hide is issued before the new panel's Show; a panel without a
				// controller is skipped.
				panelControler = m_Panels[m_CurrentIndex].gameObject.GetComponent<ML_UIPanelControler>();
				
				if( null != panelControler )
				{
					if( m_bForceQuick )		panelControler.QuickHide();
					else 					panelControler.Hide();
				}
				
				//表示切替
				panelControler = m_Panels[m_NextIndex].gameObject.GetComponent<ML_UIPanelControler>();
				
				if( null != panelControler )
				{
					if( m_bForceQuick )		panelControler.QuickShow();
					else 					panelControler.Show();
				}
				
				//サブリストの解除と表示
				_hidePanelList( m_CurrentSubPanels );
				_showPanelList( m_NextSubPanels );

				// Reset here as well, so the request's quick mode ends with this flip.
				m_bForceQuick = false;
				
				//切替完了状態へ
				m_StateMachine.Goto(_waitPanelChange);
				MLLoading.HideForNested(MLLoading.Type.PanelManager, false);
				// Cleared so the next request takes a fresh loading marker while this transition's
				// blocker is still held.
				m_bLoadingHeld = false;
			}
		}
	}

	/*<summary>サブパネル切替状態</summary>*/
	void _changeSubPanel( bool i_First )
	{
		if( i_First )
		{
			//現在表示のサブリストを解除指示
			if( null != m_CurrentSubPanels )
			{
				m_CurrentSubPanels.Do(panel =>
				{
					panel.ShutPanel();
				});
			}
			
			//次表示のサブリストを表示指示
			if( null != m_NextSubPanels )
			{
				m_NextSubPanels.Do(panel =>
				{
					panel.StartPanel();
				});
			}
		}
		else
		{			
			bool bNextSubPanelBusy	= _isBusyPanelList( m_NextSubPanels );
			bool bCurSubPanelBusy	= _isBusyPanelList( m_CurrentSubPanels );

			//現在表示/次表示/サブパネルがビジーでないとき表示切り替え
			if( false == bCurSubPanelBusy && false == bNextSubPanelBusy )
			{
				//解除
				_hidePanelList( m_CurrentSubPanels );
				
				//次表示のサブリストを表示
				_showPanelList( m_NextSubPanels );
				
				//クイック処理は行わないので解除
				m_bForceQuick = false;
				
				m_StateMachine.Goto(_waitSubPanelChange);
				MLLoading.HideForNested(MLLoading.Type.PanelManager, false);
				m_bLoadingHeld = false;
			}
		}
	}

	void _waitPanelChange( bool i_First )
	{
		// Unlike _changePanel, completion here depends on the controllers' m_bBusy flags for the
		// two main panels.
		ML_UIPanelControler curPanelControler = m_Panels[m_CurrentIndex].gameObject.GetComponent<ML_UIPanelControler>();
		ML_UIPanelControler nextPanelControler = m_Panels[m_NextIndex].gameObject.GetComponent<ML_UIPanelControler>();
		
		
		//次表示のサブパネルがビジーじゃない
		bool bNextSubPanelBusy	= _isBusyPanelList( m_NextSubPanels );
		//現在表示のサブパネルがビジーじゃない
		bool bCurSubPanelBusy	= _isBusyPanelList( m_CurrentSubPanels );
		
		//現在表示/次表示がビジーじゃなくて、現在表示/次表示のサブパネルがビジーじゃないとき切り替え完了
		if(			false == curPanelControler.m_bBusy
		&&	false == nextPanelControler.m_bBusy 
		&&	false == bNextSubPanelBusy 
		&&	false == bCurSubPanelBusy )
		{
			InteractionBlocker.EndForNested(InteractionBlocker.Type.PanelManager);
			m_bBlockerHeld = false;
			
			//インデックスを更新
			m_PreviousIndex = m_CurrentIndex;
			// The index is committed only here, so m_CurrentIndex names the old panel for the
			// whole transition. For example, switching from 0 to 3 leaves current at 0 until this
			// point, then sets previous to 0 and current to 3.
			m_CurrentIndex = m_NextIndex;
			
			//リストを初期化
			m_CurrentSubPanels.Clear();
			// These may be the caller's own lists, which are emptied too.
			m_NextSubPanels.Clear();
			
			//待機状態へ
			m_StateMachine.Goto(_wait);
		}
	}

	/// <summary>
	/// Completion for sub-panel switches: once both lists are idle, it releases the blocker,
	/// empties the lists and returns to idle, leaving the main indices unchanged.
	/// </summary>
	void _waitSubPanelChange( bool i_First )
	{
		bool bNextSubPanelBusy	= _isBusyPanelList( m_NextSubPanels );
		bool bCurSubPanelBusy	= _isBusyPanelList( m_CurrentSubPanels );

		//次表示/現在表示のサブパネルが完了していれば切り替え完了
		if( false == bNextSubPanelBusy && false == bCurSubPanelBusy )
		{
			InteractionBlocker.EndForNested(InteractionBlocker.Type.PanelManager);
			m_bBlockerHeld = false;
		
			//リストを初期化
			m_CurrentSubPanels.Clear();
			m_NextSubPanels.Clear();
			
			//待機状態へ
			m_StateMachine.Goto(_wait);
		}
	}

	/// <summary>
	/// Editor context-menu toggle between two layouts. For example, with three active panels and
	/// m_BootNumber 1, only panel 1 stays active and opaque; running it again activates all panels
	/// with alpha 1.
	/// </summary>
	[ContextMenu("BootOnlyActive")]
	public void _bootOnlyActive()
	{
		ML_UIPanelBase[] panels = m_Panels.NotNull().ToArray();
		
		//全部activeだったら
		if( panels.Select( e => e.gameObject.activeSelf ).All( e => e ) )
		{
			panels.Do(( panel, i ) =>
			{
				// Each panel's active flag and alpha are set together, so the boot panel is both
				// active and opaque while the others are inactive and transparent.
				var activeBool = i == m_BootNumber;

				panel.gameObject.SetActive( activeBool );
				panel.gameObject.GetComponent<UIPanel>().alpha = activeBool ? 1 : 0;
			});
			
			return;
		}
		//全パネルをActiveにする
		panels.Do( panel =>
		{
			panel.gameObject.SetActive( true );
			panel.gameObject.GetComponent<UIPanel>().alpha = 1;
		});
	}

}
