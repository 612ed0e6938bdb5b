/// <summary>
/// 「メタルチケット不足」モーダル.
/// </summary>
public class NotEnoughMetalTicketsModal : UIModalPassingData<bool>
{
    #region serialize members

    public UILabel haveMT;

    [UnityEngine.HeaderAttribute("Prefab")]
    public MetalShopModalBuyMTTop buyTicketPrefab;   // 「チケットを買いにいく」モーダルのプレハブ

    #endregion

    #region public methods

    /// <summary>
    /// Shows the user's current total metal tickets in haveMT and returns this for chaining.
    /// </summary>
    public NotEnoughMetalTicketsModal Args()
    {
		haveMT.text = Global.param.user.user_param.int_mt_all.ToString();
        return this;
    }

    /// <summary>
    /// 「チケットを買いに行く」ボタンのハンドラ.
    /// </summary>
    public void OnClickOK()
    {
        // Defaults the result to false, so a visit to the shop without buying still reports no
        // purchase.
        returnValue = false;

        var manager = modal.manager;
        // Opens the buy-ticket modal on the same manager. If that modal reports a purchase, the
        // result becomes true and the ticket label is refreshed. This modal then closes in either
        // case.
        manager.Open<MetalShopModalBuyMTTop>(buyTicketPrefab).Args(manager, null).Callback(isBuy =>
            {
                if (isBuy)
                {
                    returnValue = true;
					haveMT.text = Global.param.user.user_param.int_mt_all.ToString();
                }
                modal.Close();
            });
    }

    /// <summary>
    /// 「キャンセル」ボタンのハンドラ.
    /// </summary>
    public void OnClickCancel()
    {
        returnValue = false;

        modal.Close();
    }

    #endregion
}
