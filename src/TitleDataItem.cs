/*
 * One row in the title list. SetData stores the user's title and an optional click listener, then
 * ViewData looks up the matching master condition to show its name and the New mark. ClickItem
 * forwards the tap to the listener with this row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TitleDataItem : ItemBase {
	public Action<TitleDataItem> clickListner;
	public UILabel nameLabel;
	public GameObject newMark;
	[NonSerialized]public NR_parts_user_title myData;
	[NonSerialized]public NR_parts_mst_title_condition myDeteil;


	public void NewMark(bool flg)
	{
		newMark.SetActive(flg);
	}

	/// <summary>
	/// 取得したデータをビューにわたす.
	/// </summary>
	/// <param name="inData">In data.</param>
	public void SetData(NR_parts_user_title inData, Action<TitleDataItem> inMethod = null)
	{
		myData = inData;

		// リスナーメソッドが渡ってきたら登録する.
		if (inMethod != null) { clickListner = inMethod; }

		// master 取得できてたらOKなので、表示内容をセットする.
		if (myData != null&&Global.param.master.mst_title_condition_list != null) {
			ViewData();
		}
	}

	/// <summary>
	/// ビューに表示する内容を入れる.
	/// </summary>
	public void ViewData()
	{
		// Linear search by title_id over the master conditions; without a match the row's labels
		// are left as they were.
		List<NR_parts_mst_title_condition> lis = new List<NR_parts_mst_title_condition>(Global.param.master.mst_title_condition_list.Values);
		for (int i = 0, j = lis.Count; i < j; i ++) {
			if (myData.title_id.Equals(lis[i].title_id)) {
				myDeteil = lis[i];
				break;
			}
		}
		if (myDeteil == null) {
			return;
		}
		// Setting name renames the GameObject as well as filling the label.
		name = myDeteil.name;
		// 名前を入れる.
		nameLabel.text = name;

		// 「New」マークを表示する.
		if (0 < myData.is_check) {
			// An is_check above 0 hides the mark, so 0 or below shows the row as new.
			newMark.SetActive(false);
		} else {
			newMark.SetActive(true);
		}
	}

	/// <summary>
	/// アイテムをタップした時の処理.
	/// </summary>
	public void ClickItem()
	{
		clickListner(this);
	}
}
