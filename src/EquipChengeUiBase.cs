/*
 * Base for equipment-change panels: holds inspector references for the model viewer, its two
 * toggle buttons and an item-detail modal, plus a ModelViewUi fetched on first use; the view and
 * hide methods have empty bodies here.
 */
using UnityEngine;

public class EquipChengeUiBase : PartyViewUiBase {

	public GameObject modelViewButton;
	public GameObject deteileViewButton;
	public GameObject modelViewersObject;
	public UIModalItemDetailPack modalManagerForItemDetail;
	protected ModelViewData modelViewData;
	protected ML_UIPanelBase modelView;
	private ModelViewUi _modelViewUi;
	public ML_PanelManager fittingPanelManager;
	protected int MAX_VIEW_DATA = 50;

	protected ModelViewUi modelViewUi
	{
		get
		{
			if(null == _modelViewUi)
			{
				_modelViewUi = modelViewersObject.GetComponent<ModelViewUi>();
			}
			return _modelViewUi;
		}
	}
	
	public void ViewBodyUi(bool flg = false)
	{
	}
	
	protected void ViewEndModelView()
	{
	}
	public virtual void ViewModel()
	{
	}
	public virtual void HideModel()
	{
	}
}
