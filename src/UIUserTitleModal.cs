/*
 * Lets the player pick a title from a list paged 50 at a time. Args stores the current title code,
 * recycles old rows and fetches the user's titles. The response sets the page count, fills rows
 * for the current page and marks the selected one. Tapping a row changes the returned code, and
 * Cancel restores the original. When titles were loaded, closing first reports every listed
 * user_title_id to the server.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 称号選択Modal.
/// </summary>
public class UIUserTitleModal : UIModalPassingData<string>
{
	public UIModal myModal;
	public UIToggle dummyToggle;
	public UIModal titleGetModal;
	public GameObject titleIconBase;
	public GameObject noTitleMsgObj;
	public UILabel titleComment;
	public UILabel pageLabel;
	public UIButton nextPageButton;
	public UIButton pravPageButton;
	private UIGrid grid;
	public UIScrollView scroll;

	/// <summary>
	/// リスト表示エリアのオブジェクト
	/// </summary>
	public Transform titleViewArea;
	private string myTitleCode;
	/// <summary>
	/// Title code at the time the modal opened, restored on cancel.
	/// </summary>
	private string titleChath;

	private int selectPage = 1;				// 現在開いてるページ.
	private int pageMax = 1;				// ページの上限.
	/// <summary>
	/// Float so the page math divides without truncation: 120 titles give Mathf.CeilToInt(120 / 50)
	/// = 3 pages.
	/// </summary>
	private float MAX_VIEW_DATA = 50;		// 1ページで表示する数.

	/// <summary>
	/// 初期化用ベクトル.
	/// </summary>
	private Vector3 POINT_ZERO = Vector3.zero;
	private Quaternion ROTATE_IDENTITY = Quaternion.identity;
	private Vector3 BASE_SIZE = new Vector3(1f, 1f, 1f);

	/// <summary>
	/// 画面外で待機させるデータの格納場所.
	/// </summary>
	private List<TitleDataItem> itemsStok;

	/// <summary>
	/// 表示用データの格納場所.
	/// </summary>
	private Dictionary<long, TitleDataItem> usedItems;
	private NReq_title_get_title reqTitel;
	private List<string> checkedList;
	private NR_parts_user_title[] titleList;

	public UIUserTitleModal Args(string value)
	{
		myTitleCode = value;
		titleChath = value;
		if (null == grid) {
			grid = titleViewArea.GetComponent<UIGrid>();
		}
		if (itemsStok == null) {
			itemsStok = new List<TitleDataItem>();
			usedItems = new Dictionary<long, TitleDataItem>();
		}
		ResetViewArea();
		MakeItemList();
		return this;
	}

	/// <summary>
	/// 称号一覧を取得して指定ページ分を表示する.
	/// </summary>
	private void MakeItemList(int page = 1)
	{
		// Index of the first title on the page. Page 2 gives FloorToInt(1 * 50) = 50, so indices
		// 50 to 99 are shown; page 3 of 120 titles shows 100 to 119.
		int listInitNo = 0;
		if (1 < page) {
			listInitNo = Mathf.FloorToInt((page - 1) * MAX_VIEW_DATA);
		}
		if (reqTitel == null) {
			reqTitel = new NReq_title_get_title();
		}
		InteractionBlocker.Start();
		MLLoading.Show();
		// The full list is fetched again for every page change, and only that page's slice is
		// turned into rows.
		reqTitel.start((NReq_title_get_title.ResponseData req) => {
			MLLoading.Hide();
			InteractionBlocker.End();
			// On an error the rows stay empty, since ResetViewArea already ran, and both page
			// buttons are disabled.
			if (ErrorCheck.ResponceErrorCheck(req.header)) {
				nextPageButton.isEnabled = false;
				pravPageButton.isEnabled = false;
				return;
			}
			if (req.user_title == null || 0 >= req.user_title.Length) {
				noTitleMsgObj.SetActive(true);
				pageLabel.text = "0/0";
				nextPageButton.isEnabled = false;
				pravPageButton.isEnabled = false;
			} else {
				Global.param.user.SetUserTitleList(req.user_title);
				titleList = req.user_title;
				noTitleMsgObj.SetActive(false);
				float listCnt = titleList.Length;
				if (0 < listCnt) {
					pageMax = Mathf.CeilToInt(listCnt / MAX_VIEW_DATA);
					selectPage = page;
				} else {
					pageMax = 0;
					selectPage = 0;
				}
				// Next is enabled only below the last page and previous only above the first.
				if (selectPage >= pageMax) nextPageButton.isEnabled = false;
				else nextPageButton.isEnabled = true;
				if (selectPage <= 1) pravPageButton.isEnabled = false;
				else pravPageButton.isEnabled = true;
				pageLabel.text = selectPage.ToString() + "/" + pageMax.ToString();

				for (int i = 0; i < listCnt; i++)
				{
					if (i < listInitNo) continue;
					if (i - listInitNo >= MAX_VIEW_DATA) break;
					TitleDataItem data;
					if (0 < itemsStok.Count)
					{
						data = itemsStok[0];
						data.VisibleItem(true);
						itemsStok.RemoveAt(0);
					}
					else
					{
						// Only new rows are parented and placed here; pooled rows keep the parent
						// they already had.
						GameObject titleIcon = (GameObject)Instantiate(titleIconBase, POINT_ZERO, ROTATE_IDENTITY);
						data = titleIcon.GetComponent<TitleDataItem>();
						data.transform.parent = titleViewArea;
						data.transform.position = titleViewArea.position;
						data.transform.localScale = BASE_SIZE;
					}
					long userTitleId = titleList[i].user_title_id;
					// Rows are keyed by user_title_id, which ResetViewArea later uses to move them
					// back into the pool.
					usedItems[userTitleId] = data;
					// Tapping a row makes its title the value Return gives and shows its
					// description.
					data.SetData(titleList[i], (TitleDataItem e) => {
						myTitleCode = e.myData.title_id;
						titleComment.text = e.myDeteil.description;
					});
					// Compared with myTitleCode, which a tap may already have changed, so the
					// highlighted row follows the latest selection across pages.
					if (!string.IsNullOrEmpty(myTitleCode) && myTitleCode.Equals(titleList[i].title_id)) {
						// 現在選択中の称号.
						data.SetToggleSelection(true);
						if (Global.param.master.mst_title_list != null && Global.param.master.mst_title_list.ContainsKey(myTitleCode)) {
							titleComment.text = Global.param.master.mst_title_list[myTitleCode].description;
						}
					}
				}
				grid.Reposition();
				scroll.ResetPosition();

				/* 新着かどうかのチェックを行う. */
				checkedList = new List<string>();
				listCnt = titleList.Length;
				for (int i = 0; i < listCnt; i++)
				{
					// Every user_title_id is collected, not only this page's, and duplicates are
					// skipped; Close sends them as a comma-joined list.
					string idStr = titleList[i].user_title_id.ToString();
					if (!checkedList.Contains(idStr)) {
						checkedList.Add(idStr);
					}
				}

				/* ゲームセンター */
				if (GameCenterUtil.CheckLoginStatus()) {
					GameCenterUtil.ConfirmAchievement(false);
				}
			}
		});
	}

	/// <summary>
	/// 表示エリアを掃除する.
	/// </summary>
	private void ResetViewArea()
	{
		if (null != usedItems && 0 < usedItems.Count)
		{
			List<long> keyList = new List<long>(usedItems.Keys);
			int keyCnt = keyList.Count;
			for (int i = 0; i < keyCnt; i++)
			{
				itemsStok.Add(usedItems[keyList[i]]);
				usedItems[keyList[i]].VisibleItem(false);
				usedItems.Remove(keyList[i]);
			}
		}
		// The description is cleared too, so it stays empty until a selected row or a tap fills
		// it.
		titleComment.text = string.Empty;
	}


	/// <summary>
	/// 次のページへ.
	/// </summary>
	public void NextPage()
	{
		// The counter is clamped to pageMax and the label and buttons updated before the reload,
		// so they show the new page at once. MakeItemList sets them again when the response
		// arrives.
		selectPage++;
		if (pageMax <= selectPage) {
			selectPage = pageMax;
			nextPageButton.isEnabled = false;
		}
		pravPageButton.isEnabled = true;
		pageLabel.text = selectPage.ToString() + "/" + pageMax.ToString();
		dummyToggle.value = true;
		ResetViewArea();
		MakeItemList(selectPage);
	}


	/// <summary>
	/// 前のページへ.
	/// </summary>
	public void PrevPage()
	{
		// Mirror of NextPage, clamped at page 1.
		selectPage--;
		if (selectPage <= 1) {
			selectPage = 1;
			pravPageButton.isEnabled = false;
		}
		nextPageButton.isEnabled = true;
		pageLabel.text = selectPage.ToString() + "/" + pageMax.ToString();
		dummyToggle.value = true;
		ResetViewArea();
		MakeItemList(selectPage);
	}


	public override string Return()
	{
		return myTitleCode;
	}


	public void OnClickCancel()
	{
		myTitleCode = titleChath;
		Close();
	}


	public void OnClickOK()
	{
		Close();
	}


	/// <summary>
	/// Modalを閉じる.
	/// </summary>
	private void Close()
	{
		// Without loaded titles the modal closes at once; otherwise it closes only after the check
		// request answers.
		if (checkedList == null || 0 >= checkedList.Count) {
			myModal.Close();
		} else {
			string inJStr = string.Join(",", checkedList.ToArray());
			NReq_user_check user_check = new NReq_user_check();
			InteractionBlocker.Start();
			MLLoading.Show();
			// Only the seventh argument carries data; the other fields are sent empty.
			user_check.start(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, inJStr, string.Empty, string.Empty, (NReq_user_check.ResponseData e) => {
				InteractionBlocker.End();
				MLLoading.Hide();
				myModal.Close();
			});
		}
	}
}
