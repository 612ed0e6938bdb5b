/*
 * Opens the metal ticket purchase modal when the panel starts and yields frames until the modal
 * signals through its Args action. On close, it returns the panel manager to its top.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelManagerConnectorOfBuyMT : PanelManagerConnectorForCoroutine
{
	public UIModalManager manager;

	[Header("Prefab")]
	public MetalShopModalBuyMTTop modal;

	protected override IEnumerator<YieldInstruction> UIPanelControlerStart()
	{
		// The action passed to Args clears the gate, so the start coroutine waits each frame until
		// the modal calls it.
		bool gate = true;
		this.manager.Open(this.modal).Args(this.manager, () => gate = false).Callback(this.BuyTopCloseCallback);
		while(gate)
			yield return new WaitForEndOfFrame();
	}

	public void BuyTopCloseCallback(bool isBuy)
	{
		MetalShopScene.instance.panelManager.Top();
	}
}
