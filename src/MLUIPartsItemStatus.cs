/*
 * Fills a status row's UILabels, found by child id, from int arrays. Each setter writes list[i] to
 * the label with the i-th id of a fixed sequence of odd numbers. The array therefore needs at
 * least as many entries as that setter has labels (6, 8, 8, 8 or 4), or indexing throws.
 * SetAttrWeaponList and SetAttrEquipList share ids 221 to 235, and SetAbnrCharaList and
 * SetAbnrTankList share 239 to 253. All setters except SetStatusList and SetAttrWeaponList pass
 * each value through AppUtility.ToleranceViewParam first. Labels are looked up anew on every call.
 */
using UnityEngine;

//ステータスの一行分クラス
public class MLUIPartsItemStatus : MLMonoBehaviour 
{
	//ステータスセット
	public void SetStatusList(int[] list)
	{
		// Lookups search under this transform, so the row needs child labels with ids 201 to 211
		// in steps of 2.
		Transform node = this.transform;
		ML_NguiUtility.FindChildById<UILabel>(node, "201").text = list[0].ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "203").text = list[1].ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "205").text = list[2].ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "207").text = list[3].ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "209").text = list[4].ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "211").text = list[5].ToString();
	}
	
	/// <summary>
	/// Writes raw values to the same eight labels that SetAttrEquipList fills with converted
	/// values, so whichever runs last decides the text.
	/// </summary>
	public void SetAttrWeaponList(int[] list)
	{
		Transform node = this.transform;
		ML_NguiUtility.FindChildById<UILabel>(node, "221").text = list[0].ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "223").text = list[1].ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "225").text = list[2].ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "227").text = list[3].ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "229").text = list[4].ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "231").text = list[5].ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "233").text = list[6].ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "235").text = list[7].ToString();
	}
	
	/// <summary>
	/// Each value passes through ToleranceViewParam before display, so the label may differ from
	/// the raw array entry.
	/// </summary>
	public void SetAttrEquipList(int[] list)
	{
		Transform node = this.transform;
		ML_NguiUtility.FindChildById<UILabel>(node, "221").text = AppUtility.ToleranceViewParam(list[0]).ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "223").text = AppUtility.ToleranceViewParam(list[1]).ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "225").text = AppUtility.ToleranceViewParam(list[2]).ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "227").text = AppUtility.ToleranceViewParam(list[3]).ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "229").text = AppUtility.ToleranceViewParam(list[4]).ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "231").text = AppUtility.ToleranceViewParam(list[5]).ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "233").text = AppUtility.ToleranceViewParam(list[6]).ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "235").text = AppUtility.ToleranceViewParam(list[7]).ToString();
	}
	

	/// <summary>
	/// Eight converted values go to ids 239 to 253, in steps of 2.
	/// </summary>
	public void SetAbnrCharaList(int[] list)
	{
		Transform node = this.transform;
		ML_NguiUtility.FindChildById<UILabel>(node, "239").text = AppUtility.ToleranceViewParam(list[0]).ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "241").text = AppUtility.ToleranceViewParam(list[1]).ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "243").text = AppUtility.ToleranceViewParam(list[2]).ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "245").text = AppUtility.ToleranceViewParam(list[3]).ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "247").text = AppUtility.ToleranceViewParam(list[4]).ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "249").text = AppUtility.ToleranceViewParam(list[5]).ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "251").text = AppUtility.ToleranceViewParam(list[6]).ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "253").text = AppUtility.ToleranceViewParam(list[7]).ToString();
	}
	
	/// <summary>
	/// Writes only the first four ids SetAbnrCharaList uses, 239 to 245. Labels 247 to 253 keep
	/// whatever text they already had.
	/// </summary>
	public void SetAbnrTankList(int[] list)
	{
		Transform node = this.transform;
		ML_NguiUtility.FindChildById<UILabel>(node, "239").text = AppUtility.ToleranceViewParam(list[0]).ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "241").text = AppUtility.ToleranceViewParam(list[1]).ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "243").text = AppUtility.ToleranceViewParam(list[2]).ToString();
		ML_NguiUtility.FindChildById<UILabel>(node, "245").text = AppUtility.ToleranceViewParam(list[3]).ToString();
	}
}
