/*
 * Switches the metal shop between its top, item purchase, lottery, MT purchase and fitting panels.
 * It does this through the ML_PanelManager that RequireComponent keeps on the same object, and
 * each call selects the target panel by its GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(ML_PanelManager))]
public class PanelManagerOfMetalShop : MonoBehaviour
{
	private ML_PanelManager manager;

	public ML_UIPanelControler top;

	public ML_UIPanelControler buyItem;

	public ML_UIPanelControler lottery;

	public ML_UIPanelControler buyMT;

	public ML_UIPanelControler fitting;

	private void Awake()
	{
		this.manager = base.gameObject.GetComponent<ML_PanelManager>();
		AppUtility.Assert(this.manager != null, "ショップのパネルマネージャーの初期参照不足", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
	}

	public void Top()
	{
		this.manager.PanelChangeByGameObject(this.top.gameObject, false);
	}

	public void BuyItem()
	{
		this.manager.PanelChangeByGameObject(this.buyItem.gameObject, false);
	}

	public void Lottery()
	{
		this.manager.PanelChangeByGameObject(this.lottery.gameObject, false);
	}

	public void BuyMT()
	{
		this.manager.PanelChangeByGameObject(this.buyMT.gameObject, false);
	}

	/// <summary>
	/// The fitting data is handed over through the panel's m_ExData before the switch. If the
	/// fitting panel has no ML_UIPanelBase, an alert is shown in the general-purpose modal and no
	/// switch happens.
	/// </summary>
	public void Fitting(FittingData data)
	{
		ML_UIPanelBase component = this.fitting.GetComponent<ML_UIPanelBase>();
		if (component != null)
		{
			component.m_ExData = data;
			this.manager.PanelChangeByGameObject(this.fitting.gameObject, false);
		}
		else
		{
			MetalShopScene.instance.modalManager.GetComponent<UIModalGeneralPurpose>().Alert("現在試着へ遷移出来ません。", null, UIModalCallbackTiming.Default, UIModalGeneralPurposeFlags.Default, null);
		}
	}
}
