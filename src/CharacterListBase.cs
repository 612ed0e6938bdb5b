/*
 * Backs a paged character list panel. Init prepares the shared view data, the utility instance and
 * the modals, and disables every menu button. MemberClick turns those buttons back on at the first
 * pick after a reset and records the chosen id. NextPage, PrevPage and ResetPage keep selectPage
 * inside 0..pageMax-1, switch the arrow buttons on or off at the ends, and write a one-based
 * "page/total" label. Both page moves clear the picked id, so the next pick enables the buttons
 * again.
 */
using UnityEngine;

public class CharacterListBase : ML_UIPanelBase {
	public MLPartyPanelManager.ViewMode viewScene;									//どの画面に遷移するか
	public UIModalManager myModal;													//モーダル管理ブロック
	public UIModalGeneralPurpose generalModal;										//一般モーダル
	public PartyPanalViewData myViewData;											//見せるキャラクター
	public UIToggle dummyToggle;													//ダミートグル
	public ML_PanelManager m_PanelManager;											//ビューマネージャ
	public UILabel pageLabel;														//ページ表示用ラベル
	public UIButton nextPageButton;													//次へ
	public UIButton pravPageButton;													//前へ
	public UIButton[] buttons;														//メニューボタン
	protected PartyDataUtil partyUtil;												//関数郡
	protected SimpleStateMachine m_StateMachine;
	protected int selectPage = 0;													//今いるページ番号
	protected int pageMax = 0;														//ページ最大値
	protected float MAX_VIEW_DATA = 50.0f;											//ページごとの表示数

	/// <summary>
	/// 初期化
	/// </summary>
	public virtual void Init() {
		//炊き出し用データがなければ生成
		if(myViewData == null) {
			// A reused view data only has its id cleared, so MemberClick treats the next pick as
			// the first one.
			myViewData = new PartyPanalViewData(string.Empty, this.gameObject, viewScene);
		} else {
			myViewData.id = string.Empty;
		}

		//関数郡がなければ生成
		if(partyUtil == null) {
			partyUtil = PartyDataUtil.Instance;
		}

		//モーダルがなければ生成
		if(null == myModal) {
			myModal = partyUtil.ModalInstance;
		}
		//モーダルがなければ生成
		if(null == generalModal) {
			generalModal = partyUtil.GetGeneralModalInstance;
		}

		//サムネボタンを全部非表示
		foreach(UIButton btn in buttons){
			btn.isEnabled = false;
		}
		dummyToggle.value = true;
	}

	/// <summary>
	/// アローボタン系
	/// </summary>
	public virtual void MemberClick(PartyDataItem item) {
		// An empty id means nothing is picked since Init or the last page move, so this is the
		// only place the buttons are turned back on.
		if(string.IsNullOrEmpty(myViewData.id)) {
			foreach(UIButton btn in buttons){
				btn.isEnabled = true;
			}
		}
		myViewData.id = item.myId;
	}

	//労い-あんまり必要性を感じないけど・・・
	public virtual void DestroyPartyChange() {
		partyUtil = null;
	}

//<ページ送り>
	//<次へ>
	public virtual void NextPage() {
		selectPage++;
		// With pageMax 3 and selectPage 2, the increment gives 3, which is clamped back to 2. The
		// next check then disables the next button.
		if ( (pageMax - 1 )< selectPage) {
			selectPage = pageMax - 1;
		}
		if((pageMax - 1 ) <= selectPage) {
			nextPageButton.isEnabled = false;
		} else {
			nextPageButton.isEnabled = true;
		}
		pravPageButton.isEnabled = true;
		// The label is one-based. Index 1 of 3 shows "2/3".
		pageLabel.text = (1 + selectPage).ToString() + "/" + pageMax.ToString();
		dummyToggle.value = true;
		myViewData.id = string.Empty;
	}
	//<前へ>
	public virtual void PrevPage() {
		selectPage--;
		// A press on page 0 clamps back to 0, and the check below keeps the previous button
		// disabled.
		if(0 > selectPage) {
			selectPage = 0;
		}
		if(0 < selectPage) {
			pravPageButton.isEnabled = true;
		} else {
			pravPageButton.isEnabled = false;
		}
		nextPageButton.isEnabled = true;
		pageLabel.text = (1 + selectPage).ToString() + "/" + pageMax.ToString();
		dummyToggle.value = true;
		myViewData.id = string.Empty;
	}
	//<ページ初期化>
	protected void ResetPage() {
		selectPage = 0;
		// A single page, or none, disables both arrows. Otherwise only the next arrow starts
		// enabled, because selectPage is reset to the first page.
		if(1 >= pageMax) {
			nextPageButton.isEnabled = false;
			pravPageButton.isEnabled = false;
		} else {
			pravPageButton.isEnabled = false;
			nextPageButton.isEnabled = true;
		}
		pageLabel.text = (1 + selectPage).ToString() + "/" + pageMax.ToString();
	}

}
