/*
 * Prepares the shop top menu's title and drum-scroll buttons once; later calls to Initialize end
 * at once because of the initialized flag. The title sprite follows the shop type. Under
 * TGSManager.IsTGS the listed off buttons are disabled, and in a trader shop the rental tank
 * buttons are first taken out of that list and out of the drum scroll's off list. In a trader shop
 * the rental tank buttons are then destroyed and the grid, wrap, scroll view and centering are
 * rebuilt, with one frame waited afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

public class PanelManagerConnectorOfShopTopChild : MonoBehaviour
{
	[SerializeField]
	[Header( "title" )]
	private UISprite defaultTitle;							//	タイトルのスプライト

	[SerializeField]
	private UISprite traderTitle;							//	交易品店舗のタイトルのスプライト

	[SerializeField]
	[Header( "dramscroll" )]
	private UIButton rentalTankButton01;					// 貸し出し戦車ボタン01

	[SerializeField]
	private UIButton rentalTankButton02;					// 貸し出し戦車ボタン02

	[SerializeField]
	[Header( "scroll" )]
	private UIGrid container;

	[SerializeField]
	private UIScrollView scr;

	public ML_UIDrumScrollUtil m_DrumScrollUtil;
	public UIToggle m_BtnBuy2;
	public UIWidget m_SpriteBtnBuyNormal;

	public List<UIButton> m_OffBtnList = new List<UIButton>();
	private bool initialized = false;

	public IEnumerator<YieldInstruction> Initialize()
	{
		if (initialized)
		{
			yield break;
		}
		initialized = true;

		bool isDefault = ! ShopScene.isTraderShop;	//	通常ショップ化
		// タイトル表示切替
		defaultTitle.enabled = isDefault;
		traderTitle.enabled = ! isDefault;

		if( TGSManager.IsTGS() )
		{
			if( isDefault == false)
			{
			//	交易品ショップの時は貸し出し戦車のボタンはドラムスクロールのサイクルに加えない
				List<int> indexList = new List< int >();
				// Matches by GameObject instance id, collecting the list index of each rental tank
				// button.
				m_OffBtnList.Do(( UIButton btn, int index ) =>
				{
					if( btn.gameObject.GetInstanceID() == rentalTankButton01.gameObject.GetInstanceID() )
					{
						indexList.Add( index );
					}
					if( btn.gameObject.GetInstanceID() == rentalTankButton02.gameObject.GetInstanceID() )
					{
						indexList.Add( index );
					}
				});
				// Removing from the highest index first keeps the lower indices valid; for indices
				// 1 and 4, index 4 is removed before index 1.
				indexList.Reverse();
				indexList.Do( ( int index ) => 
				{
					m_OffBtnList.RemoveAt( index );
				});
				m_DrumScrollUtil.RemoveBtnFromOffFinctionList( rentalTankButton01 );
				m_DrumScrollUtil.RemoveBtnFromOffFinctionList( rentalTankButton02 );
			}

			// BUY ボタンのグラフィック描画順が変わっていて不具合になるので修正
			if( null != m_SpriteBtnBuyNormal )
			{
				m_SpriteBtnBuyNormal.depth = 2;
			}

		//	MLDrumScrollBtnList などのドラムスクロール系関数が呼ばれた時は  UIBUtton – enabled = true に設定される。
		//	その影響を受けない様に UIToggle を使用。
		//	UIToggle – isEnabled、enabled は残して UIToggle を無効にする。
			if( null != m_OffBtnList )
			{
				m_OffBtnList.Do((btn) =>
				{
					btn.GetComponent<UIToggle>().value = false;
					// The toggle value is cleared now, but the toggle component itself is disabled
					// one frame later through MLDelayFunc.
					MLDelayFunc.RunAfterFrame(() => { btn.GetComponent<UIToggle>().enabled = false; }, 1);
					btn.enabled = false;
					btn.isEnabled = false;
				});
			}
		}

		// 交易品ショップであれば貸戦車の移
		if (! isDefault)
		{

			// 引数に対してだけ行なっていますが、childはMonoBehaviourであり、終了時に自身は破棄されるので、
			// 子であれば消えると考えます。

			DestroyImmediate (rentalTankButton01.gameObject);
			DestroyImmediate (rentalTankButton02.gameObject);

			DestroyImmediate (rentalTankButton01);
			DestroyImmediate (rentalTankButton02);

			UICenterOnChild centerOnChild = container.GetComponent<UICenterOnChild>();
			UIWrapContent wrap = container.GetComponent<UIWrapContent>();
			// With the two buttons gone, the wrap content is re-sorted and the grid repositioned
			// so the remaining buttons close the gap, then the scroll view is reset and
			// recentered.
			wrap.SortBasedOnScrollMovement();
			container.Reposition();

			scr.ResetPosition ();
			centerOnChild.Recenter();
			yield return new WaitForEndOfFrame();	// 1フレームだけ待ち
		}
	}
}
