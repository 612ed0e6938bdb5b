/*
 * Boots the metal shop scene: it publishes itself as a static instance for other shop code. It
 * then shows the loading indicator and blocks input until master tool data and user parameters are
 * present. It opens the manager's boot panel, or panel 3 for the two shop shortcut orders, and
 * waits for fades and that panel's busy state to end. Only then does it unblock input and start
 * music.
 */
using System.Collections.Generic;
using UnityEngine;

public class MetalShopScene : MLSceneBase
{
	public PanelManagerOfMetalShop panelManager;
	public UIModalManager modalManager;
	private static MetalShopScene _instance;

	public static MetalShopScene instance
	{
		get
		{
			return MetalShopScene._instance;
		}
	}

	protected override void _awake()
	{
		MetalShopScene._instance = this;
		AppUtility.Assert(this.panelManager != null, "パネルマネージャーが無い", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
	}

	protected override void _start()
	{
		base.StartCoroutine(this.Loading());
	}

	private IEnumerator<YieldInstruction> Loading()
	{
		MLLoading.Show(false);
		InteractionBlocker.Start();
		while (Global.param.master.mst_tool_list == null || Global.param.user.user_param == null)
		{
			yield return null;
		}
		ML_PanelManager manager = this.panelManager.GetComponent<ML_PanelManager>();
		int number = manager.m_BootNumber;
		if (Global.commParam.ShotCutOrder == ShotCutKind.MetalShop_Event_Gacha)
		{
			number = 3;
		}
		else if (Global.commParam.ShotCutOrder == ShotCutKind.MetalShop_Voice_Gacha)
		{
			number = 3;
		}
		manager.ShowPanel(number, true);
		while (FadeObject.IsFading() || manager.GetPanel(number).m_bBusy)
		{
			yield return null;
		}
		InteractionBlocker.End();
		MLLoading.Hide(false);
		AudioManager.PlayMusic("bgm_011", string.Empty);
		yield break;
	}

	protected override void _destroy()
	{
		MetalShopScene._instance = null;
	}
}
