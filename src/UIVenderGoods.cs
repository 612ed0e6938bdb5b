/*
 * One goods slot of the vending modal. Setting binds a master item, or none for an empty slot,
 * shows the item's icon and prices the button against the player's gold. A tap on the price button
 * calls the buy callback given to Setting. The tap is guarded by the static m_bBuying flag, which
 * all slots share and which BuyComp or the next Setting call clears.
 */
using UnityEngine;

public class UIVenderGoods : MonoBehaviour
{
    public enum GoodsState
    {
        onSell,
        empty,
    }

    /* member フィールド*/
    private NR_parts_mst_machine_item m_MstMachineItem;
    public NR_parts_mst_machine_item MstMachineItem { get { return m_MstMachineItem; } }

    private GoodsState m_Stata;
    public GoodsState state { get { return m_Stata; } }

    readonly string SELECTED_GOODS = "On";

    public UIToggle m_BtnSpGoods;
    public UISprite m_SpGoods;
    public UISprite m_SpGoodsOn;
    public UIVenderButton m_VenderButton;

	/// <summary>
	/// Static, so one buy in progress blocks buying, goods selection and closing across the whole
	/// modal.
	/// </summary>
	static public bool m_bBuying { get; private set; }

    System.Action m_UpdateInfoBoard;

    System.Action<UIVenderGoods> m_BuyGoods;

    public int m_MyIndex { get; set; }

    /* methods はメソッド */
    public void Setting(System.Action<UIVenderGoods> i_ACBuyGoods, NR_parts_mst_machine_item i_MstMachineItem = null)
    {
        m_BuyGoods = i_ACBuyGoods;
		m_bBuying = false;

        if (null == i_MstMachineItem)
        {
            m_MstMachineItem = null;
            _emptyGoods();
            return;
        }

        // The stored item is what UpdateVenderButton shows again; an empty slot clears it
        // above.
        m_MstMachineItem = i_MstMachineItem;

        _onSellGoods(i_MstMachineItem);
    }

    private void _onSellGoods(NR_parts_mst_machine_item i_MstMachineItem)
    {
        m_BtnSpGoods.gameObject.SetActive(true);
        // Reads the stored m_MstMachineItem, so Setting must assign it before calling this method.
        // The selected sprite name is the icon name with "On" appended.
        m_BtnSpGoods.GetComponent<UIButton>().normalSprite = m_MstMachineItem.icon_file;
        m_SpGoodsOn.spriteName = m_MstMachineItem.icon_file + SELECTED_GOODS;

        // Gold is read on every call, so UpdateVenderButton re-prices the button after a buy
        // changes it.
        m_VenderButton.Setting(i_MstMachineItem.price, Global.param.user.user_param.gold);
    }

    private void _emptyGoods()
    {
        //真っ黒くろすけの深淵へ
        m_BtnSpGoods.gameObject.SetActive(false);

        //ボタン表示をUnavailableに変えよう。-1で渡しても0で渡しても結果変わらんけど分かりやすいから-1。
        m_VenderButton.Setting(-1, 0);
    }

    //ほんとはnullチェックなんて要さないけど、一般化してンダなぁ。
    /* Onclick系 */
    public void onClickVenderButton()
    {
		if( m_bBuying ) { return; }
		// Set before the callback, so a second tap during the request is ignored.
		m_bBuying = true;

        if (null != m_BuyGoods)
        {
            m_BuyGoods(this);
        }
    }

    public void BuyComp()
    {
		m_bBuying = false;
    }

    /* methods はメソッド */
    public void UpdateVenderButton()
    {
        // Empty slots keep their unavailable look.
        if (null == m_MstMachineItem) { return; }
        
        _onSellGoods(m_MstMachineItem);
    }

    public void SetEnableBtn(bool i_bEnable)
    {
        //なんか、このUIToggle端不具合あるな
        m_BtnSpGoods.value = false;
        // The toggle's value was cleared just above, so enabling or disabling the buttons also
        // drops any current goods selection.
        m_BtnSpGoods.enabled = i_bEnable;
        m_VenderButton.SetBtnEnable(i_bEnable);
    }
}
