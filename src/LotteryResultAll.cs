/*
 * Shows every drawn item of a gacha result as a list. SetParamBeforeStartPanel must hand in the
 * response before the panel starts. The start coroutine builds one hidden element per drawn item,
 * then reveals them one frame apart and has the character speak a line chosen by gacha type.
 * OnClickGet stores the returned voice packs and hands the gacha type to the parent.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LotteryResultAll : PanelManagerConnectorForCoroutine
{
	public PanelManagerConnectorOfLottery parent;

	public UIGrid container;

	public MLAdvManager advManager;

	[Header("Prefab")]
	public LotteryListElement elementPrefab;

	private NReq_gacha_exec_gacha.ResponseData res;

	private List<LotteryListElement> cache = new List<LotteryListElement>();

	protected override IEnumerator<YieldInstruction> UIPanelControlerStart()
	{
		IItemPropertyMaster[] items = res.draw_items.Select((NR_parts_drop_item a) => AppUtility.GetIItemPropertyMaster(a.item_id)).ToArray();
		// Elements start hidden so that the loop below can pop them up one per frame instead of
		// all at once.
		LotteryListElement[] cachedElem = Enumerable.Range(0, items.Length).Select(delegate(int i)
		{
			LotteryListElement item = ProductListElement.CreateFromPrefab(elementPrefab, container.transform, cache);
			item.SetParam(items[i], parent.detailModalManager);
			item.gameObject.SetActive(false);
			return item;
		}).ToArray();
		parent.AddManualBackButton();
		yield return null;
		for (int j = 0; j < items.Length; j++)
		{
			cachedElem[j].gameObject.SetActive(true);
			cachedElem[j].StartPopUp();
			yield return null;
		}
		advManager.Initialize();
		MLConstantEnum.SERIF cond;
		string condVal;
		// Type 1 and type 2 get their own line; any other type has no line to speak.
		switch (res.mst_gacha.type)
		{
		case 1:
			cond = MLConstantEnum.SERIF.METALSHOP_RESULT_METAL_LOTTERY;
			condVal = string.Empty;
			break;
		case 2:
			cond = MLConstantEnum.SERIF.SCENE_608_020;
			// Only the first entry of the parent's comma-separated voice ids is used; with no
			// comma the whole string is taken.
			condVal = parent.voiceIds.Split(',')[0];
			break;
		default:
			yield break;
		}
		advManager.CreateChara(cond, condVal);
		advManager.SendLines(cond, condVal);
	}

	protected override IEnumerator<YieldInstruction> UIPanelControlerEnd()
	{
		// Cleared on end, so the response must be set again before the next start or reading
		// res.draw_items fails.
		res = null;
		yield break;
	}

	public void OnClickGet()
	{
		Global.param.user.SetUserVoicePackList(res.user_voice_pack);
		parent.GotoNonePanel(res.mst_gacha.type);
	}

	public void SetParamBeforeStartPanel(NReq_gacha_exec_gacha.ResponseData res)
	{
		this.res = res;
	}
}
