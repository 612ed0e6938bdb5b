/*
 * Drives the metal shop top panel: on start it shows the header and footer and, when an adventure
 * manager is set, creates the shop character and plays its greeting. The menu buttons each play a
 * dialogue line first and switch the shop panel only when that line finishes, through
 * MetalShopScene's static instance. Buttons act only while their UIToggle is on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PanelManagerConnectorOfMetalShopTop : PanelManagerConnectorForCoroutine
{
	[SerializeField]
	private Panel_Header panelHeader;

	[SerializeField]
	private Panel_Footer panelFooter;

	[SerializeField]
	private MLAdvManager advManager;

	protected override IEnumerator<YieldInstruction> UIPanelControlerStart()
	{
		this.panelHeader.StartPanel();
		this.panelFooter.StartPanel();
		this.panelHeader.UpdateDisplay();
		if (this.advManager != null)
		{
			bool gate = true;
			// Trader shops use the trader talk line for both the character setup and the greeting.
			MLConstantEnum.SERIF serif = (!ShopScene.isTraderShop) ? MLConstantEnum.SERIF.METALSHOP_INTO_TOP : MLConstantEnum.SERIF.TALK_METALSHOPPER;
			this.advManager.Initialize();
			this.advManager.CreateChara(serif, string.Empty, delegate
			{
				gate = false;
			});
			// gate is cleared by the CreateChara callback, so the greeting waits until the
			// character exists.
			while (gate)
			{
				yield return new WaitForEndOfFrame();
			}
			MLDelayFunc.RunAfterSec(delegate
			{
				this.advManager.SendLines(serif, string.Empty, null, true, false, false, true);
			}, 0.3f);
		}
		yield break;
	}

	public void ButtonActionOfBack()
	{
		this.advManager.SendLines(MLConstantEnum.SERIF.METALSHOP_GO_MYPAGE_BTN, string.Empty, delegate
		{
			MLSceneManager.ChangeScene("MyPageScene", null);
		}, true, false, true, true);
	}

	public void ButtonActionOfBuyItem()
	{
		// UIButton.current is only set while NGUI dispatches the click, so it is captured here for
		// the callback that runs after the line finishes.
		UIButton btn = UIButton.current;
		if (!this._chackBtnValue(btn))
		{
			return;
		}
		this.advManager.SendLines(MLConstantEnum.SERIF.METALSHOP_MENU_BUY_BTN, string.Empty, delegate
		{
			// The toggle is read again when the line ends, so the panel changes only if the toggle
			// is still on at that moment.
			this.TrueAction(btn.GetComponent<UIToggle>().value, delegate
			{
				MetalShopScene.instance.panelManager.BuyItem();
			});
		}, true, false, true, true);
	}

	public void ButtonActionOfBuyMT()
	{
		UIButton btn = UIButton.current;
		if (!this._chackBtnValue(btn))
		{
			return;
		}
		this.advManager.SendLines(MLConstantEnum.SERIF.METALSHOP_MENU_CHARGE_MT_BTN, string.Empty, delegate
		{
			this.TrueAction(btn.GetComponent<UIToggle>().value, delegate
			{
				MetalShopScene.instance.panelManager.BuyMT();
			});
		}, true, false, true, true);
	}

	public void ButtonActionOfLottery()
	{
		UIButton btn = UIButton.current;
		if (!this._chackBtnValue(btn))
		{
			return;
		}
		this.advManager.SendLines(MLConstantEnum.SERIF.METALSHOP_MENU_METAL_LOTTERY_BTN, string.Empty, delegate
		{
			this.TrueAction(btn.GetComponent<UIToggle>().value, delegate
			{
				MetalShopScene.instance.panelManager.Lottery();
			});
		}, true, false, true, true);
	}

	private void TrueAction(bool flag, Action action)
	{
		if (flag)
		{
			action();
		}
	}

	public void ButtonActionOfTalk()
	{
		this.TrueAction(UIButton.current.GetComponent<UIToggle>().value, delegate
		{
			this.advManager.SendLines((!ShopScene.isTraderShop) ? MLConstantEnum.SERIF.METALSHOP_MENU_TALKING : MLConstantEnum.SERIF.TALK_METALSHOPPER_TOP_TALK, string.Empty, null, true, false, false, true);
		});
	}

	/// <summary>
	/// False when the button has no UIToggle or the toggle is off.
	/// </summary>
	private bool _chackBtnValue(UIButton i_Btn)
	{
		UIToggle component = i_Btn.GetComponent<UIToggle>();
		return null != component && component.value;
	}
}
