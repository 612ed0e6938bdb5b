/*
 * Develop-finished panel that plays the completion effect, shows the developed item and lets the
 * player receive it. StartPanel and ShutPanel reset the receive button and message before the base
 * runs; ShowWait takes the item id from m_ExData and enters _effect, which, once the clip has
 * stopped, builds the model and changes to this panel. AfterShow moves to _talk, which shows the
 * closing line and enables the button, and onClick tears everything down and returns to the
 * develop line panel.
 */
using UnityEngine;

public class Panel_GarageDevelopFinish : Panel_GarageBase
{
	public UIModalManager m_ModalManager;
	public MLAdvManager mlAdvManager;

	public MLUIMovieClipGarage m_MovieClip;
	public GarageItemViewer m_item_viewer;

	[Space(5)]
	public GaragePartsItem m_item;
	public UIButton m_bt_receive;
	
	private string m_develop_item_id;

	void Start()
	{
		mlAdvManager.Initialize ();
		m_item_viewer.CameraType (GarageItemViewer.CAMERA.DEVELOP);
	}

	protected void _beforeShowPanel(bool i_bFirst)
	{
		m_bt_receive.isEnabled = false;

		mlAdvManager.m_AdvWindowController.ClearMessage ();
		_endRady ();

		m_StateMachine.Goto (_wait);
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		_endRady ();

		m_StateMachine.Goto (_wait);
	}

	[HideInInspector]
	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);
		base.StartPanel();
	}

	[HideInInspector]
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);
		base.ShutPanel();
	}

	public void AfterShow()
	{
		m_StateMachine.Goto (_talk);
	}
	
	[HideInInspector]
	public override void ShowWait()
	{
		if (m_ExData != null) {
			// m_ExData is read once and cleared, so a later ShowWait without new data reuses the
			// previous id.
			m_develop_item_id = (string)m_ExData;
			m_item.SetItemId(m_develop_item_id, -1, true);
			m_ExData = null;
		}

		m_StateMachine.Goto (_effect);
	}
	
	
	private void _effect (bool i_bFirst)
	{
		if (i_bFirst) {
			// A clip already on screen jumps to its end label; otherwise the develop clip loads
			// and starts from that label.
			if (m_MovieClip.IsShow ()) {
				m_MovieClip.GotoAndPlay (MLUIMovieClipGarage.LB_END);
			} else {
				m_MovieClip.Play (
					MLUIMovieClipGarage.DEVELOP,
					MLUIMovieClipGarage.LB_END, () => {
				});
			}
		} else if (m_MovieClip.IsShow () && !m_MovieClip.IsPlay ()) {
			// Checked on each later tick: once the clip is visible and stopped, the model is
			// built, the panel changes and the state goes back to waiting.
			m_item_viewer.CreateModel (m_develop_item_id);
			m_scene.panelManager.PanelChangeByGameObject (gameObject);

			m_StateMachine.Goto (_wait);	
		}
	}

	private void _talk(bool i_bFirst)
	{
		mlAdvManager.SendLines(
			MLConstantEnum.SERIF.GARAGE_DEVELOP_END, 
			string.Empty);

		m_bt_receive.isEnabled = true;

		m_StateMachine.Goto (_wait);
	}

	public void onClick()
	{
		// The button stays disabled until _talk enables it again.
		m_bt_receive.isEnabled = false;

		m_MovieClip.Hide ();

		m_item_viewer.DestroyModel ();
		m_scene.panelManager.PanelChangeByIndex ((int)MLGaragePanelManager.Panel_Kind.DevelopLine);
	}

	public void onClickItem()
	{
		UIModalItemDetailPack ui = GameObject.FindObjectOfType<UIModalItemDetailPack>();
		ui.SetItemId(m_develop_item_id, false, null);
	}
}
