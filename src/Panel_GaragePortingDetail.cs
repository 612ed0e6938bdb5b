/*
 * Shows the porting source and destination items side by side, each through an ItemData group of
 * widgets. SetItem switches each group between its "none" label and its item views depending on
 * whether that item is null. The destination view's SetParam also receives the source item as a
 * second argument. Showing the panel turns the tab toggle back on.
 */
using System;
using UnityEngine;

public class Panel_GaragePortingDetail : Panel_GarageBase
{
	/// <summary>
	/// Groups one side's widgets so the source and destination are filled by the same steps.
	/// </summary>
	[Serializable]
	public class ItemData
	{
		public GaragePartsItem m_parts_item;
		public GarageItemViewUI m_item_view;
		public GaragePartsItemHeader m_parts_header;
		public UILabel m_tx_none;
	}

	[Space(5f)]
	public UIToggle m_tg_tab;
	public ItemData m_from;
	public ItemData m_to;

	private void Awake()
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto(_wait);
	}

	private void Start()
	{
		string none = "アイテムが選択されていません";
		m_from.m_tx_none.text = none;
		m_to.m_tx_none.text = none;
	}

	private void Update()
	{
		m_StateMachine.Update();
	}

	private void OnDestroy()
	{
	}

	protected void _beforeShowPanel(bool i_bFirst)
	{
		// The tab toggle is set on every time the panel is shown.
		m_tg_tab.value = true;
		
		this._endRady();
		this.m_StateMachine.Goto(_wait);
	}
	
	protected void _beforeShutPanel(bool i_bFirst)
	{
		this._endRady();
		this.m_StateMachine.Goto(_wait);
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

	[HideInInspector]
	public void SetItem(UserItemParam item_from, UserItemParam item_to)
	{
		// For a null item only the "none" label stays active; the parts item, view and header are
		// still given null.
		m_from.m_tx_none.gameObject.SetActive(item_from == null);
		m_from.m_item_view.gameObject.SetActive(item_from != null);
		m_from.m_parts_header.gameObject.SetActive(item_from != null);
		m_from.m_parts_item.SetItem((item_from != null) ? item_from.item_property_user : null);
		m_from.m_item_view.SetParam((item_from != null) ? item_from.item_property_user : null, null);
		m_from.m_parts_header.SetItem((item_from != null) ? item_from.item_property_user : null);

		m_to.m_tx_none.gameObject.SetActive(item_to == null);
		m_to.m_item_view.gameObject.SetActive(item_to != null);
		m_to.m_parts_header.gameObject.SetActive(item_to != null);
		m_to.m_parts_item.SetItem((item_to != null) ? item_to.item_property_user : null);
		// The destination view gets the source item too, unlike the source view, which gets null
		// as its second argument.
		m_to.m_item_view.SetParam((item_to != null) ? item_to.item_property_user : null, 
		                          (item_from != null) ? item_from.item_property_user : null);
		m_to.m_parts_header.SetItem((item_to != null) ? item_to.item_property_user : null);
	}

	public void onBack()
	{
		// Goes back to the porting top panel without changing the header or footer.
		m_scene.panelManager.PanelChangeByIndex((int)MLGaragePanelManager.Panel_Kind.PortingTop);
	}
}
