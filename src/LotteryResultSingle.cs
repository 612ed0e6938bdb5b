/*
 * Shows one drawn result from the response handed in by SetParamBeforeStartPanel. Start requires
 * that response, shows the first drawn item and has the character speak the result line.
 * OnClickAccept stores the returned voice packs and lets the parent close the panel with the gacha
 * type.
 */
using System;
using UniLinq;
using UnityEngine;

public class LotteryResultSingle : PanelManagerConnector
{
	public PanelManagerConnectorOfLottery parent;

	public MLAdvManager advManager;

	[Header("Prefab")]
	public LotteryResultElement element;

	[Header("NextButton")]
	public UIButton onceLotteryButton;

	private NReq_gacha_exec_gacha.ResponseData res;

	private int drawItemNumber;

	private NR_parts_drop_item[] drawItems
	{
		get
		{
			return res.draw_items;
		}
	}

	public void SetParamBeforeStartPanel(NReq_gacha_exec_gacha.ResponseData res)
	{
		this.res = res;
	}

	protected override void UIPanelControlerStart()
	{
		if (res == null)
		{
			// Thrown if start runs without a response, including a restart after
			// UIPanelControlerEnd cleared it.
			throw new Exception("表示する為の結果が引き渡されていない");
		}
		drawItemNumber = 0;
		RefleshView();
		advManager.Initialize();
		advManager.CreateChara(MLConstantEnum.SERIF.METALSHOP_RESULT_METAL_LOTTERY, string.Empty);
		advManager.SendLines(MLConstantEnum.SERIF.METALSHOP_RESULT_METAL_LOTTERY, string.Empty);
	}

	protected override void UIPanelControlerEnd()
	{
		res = null;
	}

	public void OnClickAccept()
	{
		Global.param.user.SetUserVoicePackList(res.user_voice_pack);
		parent.GotoNonePanel(res.mst_gacha.type);
	}

	private void RefleshView()
	{
		// Type 1 shows an item master entry and type 2 a voice pack master entry, both found by
		// the drawn item id; other types leave the element unchanged.
		switch (res.mst_gacha.type)
		{
		case 1:
		{
			IItemPropertyMaster iItemPropertyMaster = AppUtility.GetIItemPropertyMaster(drawItems[drawItemNumber].item_id);
			element.SetItemParam(iItemPropertyMaster, parent.detailModalManager);
			break;
		}
		case 2:
		{
			NR_parts_mst_voice_pack mstVoicePackData = Global.param.master.GetMstVoicePackData(drawItems[drawItemNumber].item_id, true);
			element.SetVoiceParam(mstVoicePackData);
			break;
		}
		}
	}
}
