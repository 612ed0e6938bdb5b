/*
 * Switches the shop scene between its panels through the ML_PanelManager on the same GameObject,
 * which RequireComponent keeps present. Each public method hands one assigned panel controller's
 * GameObject to PanelChangeByGameObject with false as the second argument, and GetComparePanel
 * exposes the fitting panel's ML_UIPanelBase.
 */
using UnityEngine;

[RequireComponent( typeof( ML_PanelManager ) )]
public class PanelManagerOfShop : MonoBehaviour
{
	#region フィールド

	/// <summary>
	/// シーンで使用している UIPanelControler を管理しています
	/// </summary>
	private ML_PanelManager manager;

    public ML_UIPanelControler top;
    public ML_UIPanelControler buy;
    public ML_UIPanelControler rental;
    public ML_UIPanelControler sell;
    public ML_UIPanelControler full;
    public ML_UIPanelControler fitting;

	#endregion

	#region メソッド

	private void Awake()
	{
		// Fetched once in Awake; the assert reports a client assertion error code if the component
		// is missing.
		manager = gameObject.GetComponent<ML_PanelManager>();									// マネージャーの取得
		AppUtility.Assert( manager != null, "マネージャーの初期参照不足", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION );
	}
    public void Top()
    {
        manager.PanelChangeByGameObject(top.gameObject, false);
    }

    public void Buy()
    {
        manager.PanelChangeByGameObject(buy.gameObject, false);
    }

    public void Rental()
    {
        manager.PanelChangeByGameObject(rental.gameObject, false);
    }

    public void Sell()
    {
        manager.PanelChangeByGameObject(sell.gameObject, false);
    }

    public void Full()
    {
        manager.PanelChangeByGameObject(full.gameObject, false);
    }

    public void Fitting()
    {
        manager.PanelChangeByGameObject(fitting.gameObject, false);
    }

    public ML_UIPanelBase GetComparePanel()
    {
        return fitting.GetComponent<ML_UIPanelBase>();
    }

    #endregion

}
