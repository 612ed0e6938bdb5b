/*
 * Drives the comrade scene through a SimpleStateMachine that _update advances every frame. _start
 * enters _sceneInit, which waits for the global user parameters and then sets the background and
 * music before handing off to _startBootPanel. That state opens the footer and the boot panel.
 * Once the panel, header and footer report their orders complete, it steps through _sceneinitWait
 * and _sceneBegin into the idle _sceneUpdate.
 */
using UnityEngine;

public class ComradeScene : MLSceneBase
{
    //************************************************************
    // 定数
    //************************************************************
    
	public enum Panel_Kind : int
	{
		/// <summary>
		/// Explicit 0 anchors the numbering: the later members follow as 1 to 7 in listed order,
		/// ending at TankModelView = 7.
		/// </summary>
		ComradeTop=0,
		Search,
		ComradeList,
		ComradeNego,
		StatusHuman,
		StatusTank,
		HumanModelView,
		TankModelView,
	}; 

    //************************************************************
    // 変数 : Inspector付き
    //************************************************************
	public MLPanelManagerWithHF m_PanelManger;
	public UIBgManager m_BGManager;
    
    //************************************************************
    //  変数
    //************************************************************
	SimpleStateMachine m_StateMachine;

    //************************************************************
    //  Unity設定
    //************************************************************
	// Awake
    protected override void _awake()
    {
    }
	// Start
    protected override void _start()
    {
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto( _sceneInit );

    }
	// Update
	protected override void _update(float i_DeltaTime)
	{
		m_StateMachine.Update();
	}
    // OnDestroy
    protected override void _destroy()
    {
    }
    protected override void _post_render()
    {
    }

    //************************************************************
    //
    // ステートマシーン
    //
    //************************************************************
    void _sceneInit( bool i_IsFirst )
    {
		MLLoading.Show(false);
		// Any missing level of Global.param.user.user_param returns early with the loading
		// indicator still shown; with no Goto, the state stays _sceneInit.
		if ( Global.param == null )				{return;}
		if ( Global.param.user == null )		{return;}
		if ( Global.param.user.user_param == null )	{return;}

		MLLoading.Hide(false);

		m_BGManager.DisplayBg(UIBgManager.BgKind.bg00_common01);

		m_StateMachine.Goto( _startBootPanel );

		AudioManager.PlayMusic( "bgm_005", "" );
    }
	// 指定Index(基本はトップにする)順序番にパネル起動
	void _startBootPanel( bool i_IsFirst )
	{
		// First entry opens the footer and the panel at m_BootNumber; later calls only poll until
		// panel, header and footer have all finished their show orders.
		if( i_IsFirst )
		{
			m_PanelManger.SetFotterSceneState(Panel_Footer.SCENE.ControlRoom);
			m_PanelManger.ShowQuickFooter();
			m_PanelManger.ShowQuickPanel( m_PanelManger.m_BootNumber );
		}
		else
		{
			if( m_PanelManger.IsOderCompByIndex( m_PanelManger.m_BootNumber ) && 
				m_PanelManger.IsHeaderOderComp()&& m_PanelManger.IsFooterOderComp() )
			{
				m_StateMachine.Goto( _sceneinitWait );
			}
		}
	}
	void _sceneinitWait( bool i_IsFirst )
	{
		m_StateMachine.Goto( _sceneBegin );
	}
    void _sceneBegin(bool i_IsFirst)
    {
        m_StateMachine.Goto( _sceneUpdate );
    }
    void _sceneUpdate(bool i_IsFirst)
    {
    }
    void _sceneEndBefore(bool i_IsFirst)
    {
    }
    void _sceneChange(bool i_IsFirst)
    {
    }
}
