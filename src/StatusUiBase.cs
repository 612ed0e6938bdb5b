/*
 * Status panel base that returns to myViewData.endViewPanel on Back, passing myViewData along, and
 * switches between the status body and a 3D model viewer.
 */
using UnityEngine;
using System;

public class StatusUiBase : PartyViewUiBase {
	public PartyPanalViewData myViewData;

	public GameObject modelViewButton;
	public GameObject deteileViewButton;

	public GameObject bodyObject;
	public GameObject modelViewersObject;
	public ModelViewUi modelViewUi;
	
	protected ModelViewData modelViewData;
	protected ML_UIPanelBase modelView;
	[NonSerialized]
	public GameObject myModel;

	public virtual void Back()
	{
		ML_UIPanelBase panel = m_PanelManager.PanelChangeByGameObject(myViewData.endViewPanel, false);
		panel.m_ExData = myViewData;
	}

	/// <summary>
	/// ViewModel and HideModel mirror each other: the viewer's UI is turned on or off, bodyObject
	/// takes the opposite state, and exactly one of the model and detail buttons is shown, the one
	/// that switches back.
	/// </summary>
	public virtual void ViewModel()
	{
		if(modelViewUi == null)
		{
			modelViewUi = modelViewersObject.GetComponent<ModelViewUi>();
		}
		modelViewUi.UiUse(true);
		bodyObject.SetActive(false);
		modelViewButton.SetActive(false);
		deteileViewButton.SetActive(true);
	}

	public virtual void HideModel()
	{
		if(modelViewUi == null)
		{
			modelViewUi = modelViewersObject.GetComponent<ModelViewUi>();
		}
		modelViewUi.UiUse(false);
		bodyObject.SetActive(true);
		modelViewButton.SetActive(true);
		deteileViewButton.SetActive(false);
	}

	public virtual void ViewEquip()
	{
	}
	public virtual void ViewSkils()
	{
	}
}
