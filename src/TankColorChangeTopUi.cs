/*
 * Drives the screen for changing a tank's color or decal. Opening it with a tank id builds the
 * tank model through TankSetUp, shows the model in a model-viewer panel and fills the name labels.
 * It then shows the color tab or the decal tab, depending on whether the tank already has a decal.
 * Both tab panels receive this object as their extra data and report the user's choices back
 * through ColorChange and DecalChange, which keep myColor and myDecal. Decide posts these to the
 * server, photographs the model, saves it and moves to panel 4; Back moves to panel 4 without
 * saving.
 */
using UnityEngine;
using System.Collections.Generic;

/** タンク使用色変更画面のManagerクラス  tankviewer_tank_color_change  */
public class TankColorChangeTopUi : PartyViewUiBase
{
	public ModelViewUi _ModelViewUi;				// モデル観点UI用のUI

	/// <summary>CHANGE SCREEN MANAGER</summary>
	public ML_PanelManager tabManager;
	public TankDecalChangeUi tankDecalChangeUi;

	/// <summary>NAME TEXT LABEL</summary>
	public UILabel nameLabel;
	/// <summary>CHASSIS NAME LABEL</summary>
	public UILabel chassiseLabel;
	/// <summary>COLOR,DECAL CHANGE TOGGLE</summary>
	public UIToggle[] colorChangeToggles;

	/// <summary>MODEL VIEWER OBJECT</summary>
	public GameObject modelViewersObject;

	/// <summary>MODELVIEWER DATA</summary>
	private ModelViewData modelViewData;
	/// <summary>MODELVIEWER</summary>
	private ML_UIPanelBase modelView;
	/// <summary>TANK CREATE MANAGER</summary>
	private TankSetUp setUp;
	/// <summary>TANK CREATE UTIL INSTANCE</summary>
	private TankDataUtil util;

	/// <summary>SELECT TANK ID</summary>
	private string myId = string.Empty;

	/// <summary>SELECT TANK DATA</summary>
	[System.NonSerialized]
	public NR_parts_user_tank myTankData;
	/// <summary>SELECT TANK</summary>
	private GameObject myTank;

	/// <summary>SELECT COLOR</summary>
	[System.NonSerialized]
	public Color32 myColor;
	/// <summary>SELECT DECAL</summary>
	private string myDecal = string.Empty;

	private UIModalGeneralPurpose generalModal;

	/// <summary>DESIGN COLOR CHANGE API</summary>
	private NReq_organizetank_set_tank_color tank_color;

	// view tab
	private enum TabPanel {ColorChange, DecalChange}
	/// <summary>
	/// Starts as ColorChange, the enum default, so ViewColorWindow returns early until the decal
	/// tab has been shown once.
	/// </summary>
	private TabPanel nowViewTab;

	/// <summary>MODELVIEWER IMAGE ROTATE SPEED</summary>
	private float rotateSpeed = -2.0f;

	/// <summary>
	/// Tab indexes passed to HideQuickPanels; TabsHide fills the list once from the TabPanel
	/// values, so ColorChange maps to tab 0 and DecalChange to tab 1.
	/// </summary>
	private List<int> panels;

	private void Awake()
	{
		if(m_StateMachine == null)
		{
			// The state machine is created here so that StartPanel and ShutPanel can switch its
			// state; Update ticks it every frame.
			m_StateMachine = new SimpleStateMachine();
		}

		m_StateMachine.Goto(_wait);
	}
		
	// Update is called once per frame
	void Update ()
	{
		if(m_StateMachine != null)
			m_StateMachine.Update();
	}

	/*
	===========================================================================
	*/
	[HideInInspector]
	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);

		base.StartPanel();
	}

	/*
	===========================================================================
	*/
	[HideInInspector]
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);

		base.ShutPanel();
	}

	/*
	===========================================================================
	*/
	// パネルを開く場合の処理
	protected void _beforeShowPanel(bool i_bFirst)
	{
		if(m_ExData!=null && m_ExData is PartyPanalViewData)
		{
			// Init builds the model and reads the tank data that the tab choice below and both tab
			// panels depend on, so it has to run first.
			Init(((PartyPanalViewData)m_ExData).id);
		}

		_ModelViewUi.BgView (UIBgManager.BgKind.bg00_statusHuman01);

		_endRady();

		// デフォルトでデカールのデータがない場合はカラー変更の方から開始
		if(string.IsNullOrEmpty(this.myTankData.tank_decal_id))
		{
			// The tab is shown directly instead of through ViewColorWindow, because nowViewTab may
			// already be ColorChange, and that method would then return without showing anything.
			colorChangeToggles[0].value = true;
			nowViewTab = TabPanel.ColorChange;
			ML_UIPanelBase buff = tabManager.GetPanel(0);
			buff.m_ExData = this;
			tabManager.ShowPanel (0, false);
		}
		else
		{
			ViewDecalWindow();
		}

		m_StateMachine.Goto(_wait);
	}

	// パネルを閉じる場合
	protected void _beforeShutPanel(bool i_bFirst)
	{
		_endRady();

		m_StateMachine.Goto(_wait);
	}

	public void Init(string tankId)
	{
		if(util == null)
		{
			// The utility, the tank builder and the modal are fetched once and reused on later
			// openings; setUp keeps the built tank until Decide or Back destroys it.
			util = TankDataUtil.Instance;
			setUp = new TankSetUp ();
			generalModal = util.GetGeneralModalInstance;
		}

		this.myId = tankId;
		setUp.Init (this.myId);
		this.myTank = setUp.myTank;
		this.modelViewData = new ModelViewData(this.myTank.transform, true, ModelViewData.VIEW_POINT.TANK_BOT);
		// The model viewer is its own panel, shown through the parent panel manager and given the
		// view data as its extra data; Back and Decide hide it again.
		this.modelView = this.m_PanelManager.ShowPanel(this.modelViewersObject, false);
		this.modelView.m_ExData = this.modelViewData;

		// TANK NAME
		TankModelData data = TankAssemblerAPI.TankDatas.tanks[tankId];
		// The user tank record is looked up through the id cached on the model's parameters, not
		// through tankId itself.
		this.myTankData = Global.param.user.GetUserTankData(data.tankParam.userDataCache.id, true);
		this.nameLabel.text = this.myTankData.name;
		this.chassiseLabel.text = Global.param.user.GetUserTankBaseData(myTankData.user_chassis_id,true).name;

		// 使用色ゲッダ
		myColor = data.modelData.myColor;

		// Set Toggle
		if(string.IsNullOrEmpty(this.myTankData.tank_decal_id))
		{
			// Index 0 is the color toggle and index 1 the decal toggle, in the same order as
			// TabPanel.
			this.colorChangeToggles[0].value = true;
		}
		else
		{
			this.colorChangeToggles[1].value = true;
		}
	}

	/// <summary>
	/// 戻るボタンを押した時の挙動
	/// </summary>
	public void Back()
	{
		generalModal.Confirm(TextGet.GetText(StringTableKeys.KEY.tank_color_change_modal_confirm)
			, (e) =>
			{
				if(e)
				{
					// Runs only on confirmation. The viewer is hidden, the built tank is destroyed
					// and the tab is reset to color so the next opening starts from a known tab.
					// Panel 4 receives false as its extra data, where Decide passes true.
					m_PanelManager.HidePanel(modelViewersObject);
					setUp.AssemblerDestroy();
					ViewColorWindow();
					ML_UIPanelBase configPanel = m_PanelManager.GetPanel(4);
					configPanel.m_ExData = false;
					m_PanelManager.PanelChangeByIndex (4, false);
				}
			}
			,UIModalGeneralPurposeFlags.Caution
			,false);
	}
	/// <summary>
	/// 決定ボタンを押した時の挙動
	/// </summary>
	public void Decide()
	{
		NReq_organizetank_set_tank_color colorApi = new NReq_organizetank_set_tank_color();

		// The color is sent as text converted by the utility, together with myDecal, which is
		// empty unless a decal was the last choice.
		string colorText = util.ColorConvarter(myColor);

		InteractionBlocker.Start();	// ▼ブロッカーを発動

		MLLoading.Show(false);	// ▼ローデイング開始
		// Input is blocked and a loading indicator is shown until the response callback runs.
		colorApi.start(this.myTankData.user_tank_id, colorText, myDecal, (e) =>
			{
				InteractionBlocker.End();	// ▼ブロッカーを停止

				MLLoading.Hide(false);	// ▼ローデイング停止

				// The returned tank replaces the cached user tank under its id, so later screens
				// read the new color and decal.
				Global.param.user.user_tank_list[e.user_tank.user_tank_id] = e.user_tank;

				this.m_PanelManager.HidePanel(modelViewersObject);
				TabsHide();
				// SaveTankData and AssemblerDestroy run only after GetPhoto calls back, because
				// the photo is taken from setUp.myTank.
				util.GetPhoto(myId, this.setUp.myTank, () =>
					{
						setUp.SaveTankData(myId);
						setUp.AssemblerDestroy();
						ViewColorWindow();
						ML_UIPanelBase configPanel = m_PanelManager.GetPanel(4);
						configPanel.m_ExData = true;
						m_PanelManager.PanelChangeByIndex (4, false);
					});
			});
	}

	/// <summary>
	/// カラー変更ウインドウを開く処理
	/// </summary>
	public void ViewColorWindow()
	{
		// Returns early when the color tab is already current, so calling it again does not switch
		// panels.
		if(this.nowViewTab.Equals(TabPanel.ColorChange))
		{
			return;
		}

		nowViewTab = TabPanel.ColorChange;
		// The tab panel gets this object as extra data; its show handler reads the tank data and
		// the color from it.
		ML_UIPanelBase buff = tabManager.GetPanel(0);
		buff.m_ExData = this;
		tabManager.PanelChangeByIndex (0, false);
	}
	/// <summary>
	/// デカール変更ウインドウを開く処理
	/// </summary>
	public void ViewDecalWindow()
	{
		if(this.nowViewTab.Equals(TabPanel.DecalChange))
		{
			return;
		}
		nowViewTab = TabPanel.DecalChange;
		ML_UIPanelBase buff = tabManager.GetPanel(1);
		buff.m_ExData = this;
		tabManager.PanelChangeByIndex (1, false);
	}

	/// <summary>
	/// カラー変更にて色を変更した場合における変更処理
	/// </summary>
	public void ColorChange(Color32 color)
	{
		// Recolors the model and drops any decal choice, so Decide then sends an empty decal.
		setUp.SetColor (color);

		this.myColor = color;

		this.myDecal = string.Empty;
	}
	/// <summary>
	/// デカール変更にてデカールを変更した場合の処理
	/// </summary>
	public void DecalChange(NR_parts_mst_tank_decal decal)
	{
		// A null decal clears the decal choice without changing the model.
		if(decal != null)
		{
			this.setUp.SetDecal(decal);
			this.myDecal = decal.tank_decal_id;
		}
		else
		{
			this.myDecal = string.Empty;
		}
	}

	/// <summary>
	///	panel管理リストを使ってTankColorChangeで使用しているUiを非表示にする処理
	/// </summary>
	private void TabsHide()
	{
		if(panels == null)
		{
			panels = new List<int>();
			// GetValues returns boxed enum values; the foreach casts each one to int.
			System.Array values = System.Enum.GetValues (typeof(TabPanel));
			foreach(int view in values)
			{
				panels.Add (view);
			}
		}
		tabManager.HideQuickPanels (panels);
	}
}
