/*
 * Fills a before-and-after modal for a capacity change. The effect id picks which user-detail
 * limit to compare, which title sprite to show and which message template to fill with the new
 * value. CanOpen accepts exactly the four ids that Args handles.
 */
using LibUniSWF;
using UnityEngine;
using UniLinq;

public class MetalShopModalExtend : UIModalPassingData
{
	#region field

	[SerializeField]
	private	UILabel	before;

	[SerializeField]
	private	UILabel	after;

	[SerializeField]
	private	UILabel	message;

	[SerializeField, Header("Title")]
	private	UISprite	extendWarehouse;

	[SerializeField]
	private	UISprite	extendPersonnel;

	[SerializeField]
	private	UISprite	unlockDevelopLine;

	[SerializeField]
	private	UISprite	unlockDecomposeLine;

	#endregion

	//--------------------------------------------------

	#region method

	//--------------------------------------------------

	public static bool CanOpen(string effectId)
	{
		switch (effectId)
		{
		case "extend_warehouse":
		case "extend_personnel":
		case "unlock_develop_line":
		case "unlock_decompose_line":
			return true;
		default:
			return false;
		}
	}

	public	MetalShopModalExtend	Args(NR_parts_user_detail before, NR_parts_user_detail after, string effectId)
	{
		int item_before = 0;
		int item_after = 0;
		int flag_idx = 0;
		// An id outside the four cases leaves both values and flag_idx at 0, so the warehouse
		// title and text show zeros.
		switch (effectId)
		{
		case "extend_warehouse":
			item_before = before.store_max;
			item_after = after.store_max;
			flag_idx = 0;
			break;
		case "extend_personnel":
			item_before = before.character_max;
			item_after = after.character_max;
			flag_idx = 1;
			break;
		case "unlock_develop_line":
			item_before = before.develop_max;
			item_after = after.develop_max;
			flag_idx = 2;
			break;
		case "unlock_decompose_line":
			item_before = before.dismantle_max;
			item_after = after.dismantle_max;
			flag_idx = 3;
			break;
		}
		this.before.text = item_before.ToString();
		this.after.text = item_after.ToString();
		// The sprite array and the message array share the order that flag_idx indexes. For
		// example, unlock_develop_line gives 2, which enables unlockDevelopLine and fills the
		// develop-line text with after.develop_max.
		UISprite[] fsource = new UISprite[4] { extendWarehouse, extendPersonnel, unlockDevelopLine, unlockDecomposeLine };
		fsource.Do((UISprite e) => e.enabled = false);
		fsource[flag_idx].enabled = true;
		message.text = string.Format(new string[4] { "倉庫が拡張され上限が{0}になりました。", "キャラクター保有上限数が{0}に増加されました。", "開発ラインが{0}に拡張されました。", "分解ラインが{0}に拡張されました。" }[flag_idx], item_after);
		
		return	this;
	}

	#endregion			

	//--------------------------------------------------
}
