/*
 * Drives the sell panel of the shop: panel start runs the item list's initialization inside its
 * own coroutine, and RefleshInfo writes the warehouse fill count and the gold amount to the info
 * labels.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PanelManagerConnectorOfSellTop : PanelManagerConnectorForCoroutine
{

    #region オーバライドフィールド

    public CategoryItemListOfShopSell itemList;					/*!< アイテムリスト */

	public UIToggle multiSelectButton;							//  マルチセレクトボタン

	#endregion

	#region インスペクタフィールド

    // ------------------------------------- Info
	[Header("Info")]
    public UILabel whNum;
    public UILabel goldNum;

    #endregion

    #region オーバライドメソッド

    /// <summary>
    /// Each instruction from itemList.Initialize is yielded in turn, so panel start does not finish
    /// until the list is ready; a missing list skips this step.
    /// </summary>
    protected override IEnumerator<YieldInstruction> UIPanelControlerStart()
	{
        if (itemList != null)
        {
            var itr = itemList.Initialize();
            while (itr.MoveNext())
            {
                yield return itr.Current;
            }
        }
    }

    #endregion

    #region メソッド

    /// <summary>
    /// セル押下したとき
    /// </summary>
    public void ClickCell()
	{
        var array = itemList.data.GetSelected().ToArray();
	}

    /// <summary>
    /// 情報を最新化する
    /// </summary>
    public void RefleshInfo()
    {
        // 倉庫
        int num = Global.param.user.GetWarehouseContentsNum();
        int max = Global.param.user.user_detail.store_max;
        // Shown as count over capacity, for example 37 items with a store_max of 100 gives 37/100.
        whNum.text = num + "/" + max;

        // ゴールド
        AppUtility.SetGoldToLabel(goldNum);
    }

    #endregion

}
