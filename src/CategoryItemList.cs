/*
 * Abstract base for a category-tabbed item list backed by CategoryItemData. The Initialize
 * coroutine wires the tabs once, waits for master and user data, and selects the Chara tab. It
 * then runs the subclass loader, forwarding its yields, and draws everything. Tab and pager
 * changes reset the page and clear selection in single-select mode, then redraw through the
 * subclass's RefleshList. Tab changes in the shop scenes also play a category voice.
 */
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

/// <summary>
/// カテゴリと複数選択対策
/// </summary>
public abstract class CategoryItemList<T> : MonoBehaviour where T : CategoryItemElementData
{
	// ========================================== Base data ==========================================
	[Header("ItemList - Base")]
	protected int category;
	public UIScrollView scroll;
	public UIGrid container;
	/// <summary>
	/// 「運ぶ」等、何らかのアクションの発火元ボタン
	/// </summary>
	public UIButton doButton;
	public UIButton tryOnButton;
	public ML_UIPageChange pager;
	public UIModalManager modalManager; // Unity上で射るのは「Canvas」オブジェクト上でアタッチされている物
	public UIModalGeneralPurpose modalManagerForGeneral;
	public UIModalItemDetailPack modalManagerForItemDetail;
	public UILabel noElementMessage;
	/// <summary>
	/// Becomes true after the first InitializeOnce and never resets.
	/// </summary>
	protected bool completeInitializeOnce
	{
		get; 
		private set;
	}
	// ========================================== Category data ==========================================
	[Header("ItemList - Tab buttons")]
	public UIToggle imater;
	public UIToggle itItem;
	public UIToggle ihItem;
	public UIToggle iaEquip;
	public UIToggle itEquip;
	public UIToggle ihEquip;
	/// <summary>
	/// Maps each tab toggle to its category int. Its null check also guards InitializeOnce.
	/// </summary>
	Dictionary<UIToggle, int> categoryPair;

	// ========================================== Item Data ==========================================
	public CategoryItemData<T> data;

	/// <summary>
	/// onResponse時に一度だけ処理するやつ
	/// </summary>
	/// <returns></returns>
	public abstract System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> InitializeItemDataFromResponce();

	/// <summary>
	/// リストの更新用
	/// </summary>
	public abstract void RefleshList();

	/// <summary>
	/// 一度だけ実行される『Awake』的なもの
	/// </summary>
	private void InitializeOnce()
	{
		// Guard so that repeated Initialize calls neither add handlers again nor replace data and
		// its selections.
		if (null == this.categoryPair)
		{
			// === ここに初期化クソコード
			this.data = new CategoryItemData<T>(this);
			// All six toggles must be assigned and distinct, since the Dictionary throws on a null
			// or duplicate key.
			this.categoryPair = new Dictionary<UIToggle, int>()
			{
				{ this.imater, (int)ItemCategory.Material },
				{ this.itItem, (int)ItemCategory.TankItem },
				{ this.ihItem, (int)ItemCategory.CharaItem },
				{ this.iaEquip, (int)ItemCategory.Animal },
				{ this.itEquip, (int)ItemCategory.Tank },
				{ this.ihEquip, (int)ItemCategory.Chara },
			};

			// Every tab shares one handler, which uses UIToggle.current to tell them apart.
			this.categoryPair.Keys.Do(e => e.onChange.Add(this.ClickCategoryToggle));

			if (this.pager != null)
			{
				this.pager.onChange.Add(this.ClickPagerChangeButton);
			}

			if (this.doButton != null)
			{
				this.doButton.onClick.Add(this.OnClickDo);
			}

			if (this.tryOnButton != null)
			{
				this.tryOnButton.onClick.Add(this.OnClickTryOn);
			}

			//　完了フラグを立てる
			this.completeInitializeOnce = true;
		}
	}

	/// <summary>
	/// 初期化用
	/// </summary>
	/// <returns></returns>
	public virtual System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> Initialize()
	{
		// Runs before the wait, so data exists from the first frame.
		InitializeOnce();

		// 各種データが存在しない場合は待機
		while (Global.param.master.mst_tool_list == null || Global.param.user.user_param == null)
		{
			// Yields once per frame until both the tool master and the user params are loaded.
			yield return null;
		}

		// Every initialization opens on the Chara (human equipment) tab.
		category = (int)ItemCategory.Chara;
		this.categoryPair.FirstOrDefault(e => e.Value == category).Key.value = true;

		// 初回リスト作成
		var itr = this.InitializeItemDataFromResponce();
		// Steps the subclass coroutine by hand so the caller waits on each instruction it yields.
		while (itr.MoveNext())
		{
			yield return itr.Current;
		}

		// List and buttons are drawn only after the item data has loaded.
		this.RefleshAll();

		scroll.ResetPosition();
	}

	public virtual System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> Finalizer()
	{
		yield break;
	}

	/// <summary>
	/// カテゴリボタンをクリック時の処理
	/// </summary>
	private void ClickCategoryToggle()
	{
		// Ignores the event of a toggle turning off, so only the newly active tab runs the rest.
		if (!UIToggle.current.value)
			return;

		category = this.categoryPair[UIToggle.current];

		if (this.pager != null)
		{
			// Returns to the first page on every tab change.
			this.pager.now = 0;
		}

		// シングル選択時
		if (data.singleSelect)
		{
			// In multi-select mode selections carry across tabs; in single mode they are cleared
			// first.
			data.AllNonSelected();
			RefleshButton();
		}

		this.RefleshList();

		// ショップボイス（ショップ）
		if (!ShopScene.isTraderShop &&
		    "ShopScene" == Application.loadedLevelName)
			{
			// Plays voices only in ShopScene and not in trader shop mode; the next block does the
			// same for MetalShopScene.
			switch (this.category)
			{
			case (int)ItemCategory.Chara:
				VoiceUtility.PlayShopEquipHumanVoice();
				break;
			case (int)ItemCategory.Tank:
				VoiceUtility.PlayShopEquipTankVoice();
				break;
			case (int)ItemCategory.Animal:
				VoiceUtility.PlayShopEquipAnimalVoice();
				break;
			case (int)ItemCategory.CharaItem:
				VoiceUtility.PlayShopHumanToolVoice();
				break;
			case (int)ItemCategory.TankItem:
				VoiceUtility.PlayShopTankToolVoice();
				break;
			case (int)ItemCategory.Material:
				VoiceUtility.PlayShopMaterialVoice();
				break;
			}
		}

		// ショップボイス（メタルショップ）
		if (!ShopScene.isTraderShop &&
		    "MetalShopScene" == Application.loadedLevelName)
		{
			switch (this.category)
			{
			case (int)ItemCategory.Chara:
				VoiceUtility.PlayMetalShopEquipHumanVoice();
				break;
			case (int)ItemCategory.Tank:
				VoiceUtility.PlayMetalShopEquipTankVoice();
				break;
			case (int)ItemCategory.Animal:
				VoiceUtility.PlayMetalShopEquipAnimalVoice();
				break;
			case (int)ItemCategory.CharaItem:
				VoiceUtility.PlayMetalShopHumanToolVoice();
				break;
			case (int)ItemCategory.TankItem:
				VoiceUtility.PlayMetalShopTankToolVoice();
				break;
			case (int)ItemCategory.Material:
				VoiceUtility.PlayMetalShopMaterialVoice();
				break;
			}
		}

		scroll.ResetPosition();
	}

	/// <summary>
	/// ページ変更時の処理
	/// </summary>
	private void ClickPagerChangeButton()
	{
		// シングル選択時
		if (data.singleSelect)
		{
			// Same selection rule as a tab change: only single mode clears selections.
			data.AllNonSelected();
			RefleshButton();
		}

		RefleshList();
		scroll.ResetPosition();
	}

	protected virtual void OnClickDo()
	{
	}

	protected virtual void OnClickTryOn()
	{
	}

	/// <summary>
	/// リストから削除する
	/// </summary>
	/// <param name="removeList"></param>
	public void Remove(IEnumerable<T> removeList)
	{
		// The lists change first, then RefleshAll redraws the list and buttons to match.
		data.Remove(removeList);
		RefleshAll();
	}

	/// <summary>
	/// ボタンを再描画
	/// </summary>
	public virtual void RefleshButton()
	{

	}

	/// <summary>
	/// 全てを再描画
	/// </summary>
	public virtual void RefleshAll()
	{
		// The list is redrawn before the buttons.
		RefleshList();
		RefleshButton();
	}

}
