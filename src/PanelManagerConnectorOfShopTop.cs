/*
 * Runs the shop's top menu. Panel start first brings up the shop character when advManager is set,
 * waits for its creation callback, then schedules its greeting 0.3 seconds later without waiting
 * for it, before starting header and footer and initializing the child menu. Each menu button
 * switches panel only when its UIToggle is on: in a trader shop the switch happens at once, while
 * in the normal shop the character speaks first and the switch runs in the line's completion
 * callback. The mode comes from ShopScene.isTraderShop, and trader lines are keyed by
 * ShopScene.campId.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PanelManagerConnectorOfShopTop : PanelManagerConnectorForCoroutine
{

    #region フィールド

    /// <summary>
    /// キャラ見切れ関数
    /// </summary>
    public MLAdvManager advManager;


    /// <summary>
    /// 子パネル
    /// </summary>
    [SerializeField]
    private PanelManagerConnectorOfShopTopChild child;


    /// <summary>
    /// ヘッダ
    /// </summary>
    [SerializeField]
    private Panel_Header panelHeader;


    /// <summary>
    /// フッタ
    /// </summary>
    [SerializeField]
    private Panel_Footer panelFooter;

    #endregion


    #region メソッド

    private void Awake()
    {

    }
    protected override IEnumerator<YieldInstruction> UIPanelControlerStart()
    {
        if (advManager != null)
        {
            // The serif depends on the shop type, and the same value is reused for the delayed
            // greeting.
            MLConstantEnum.SERIF reChara = ShopScene.isTraderShop ? MLConstantEnum.SERIF.TCAMP_INTO_TOP : MLConstantEnum.SERIF.PX_INTO_TOP;
            bool flag = true;
            advManager.Initialize();
            // The callback clears flag, and the loop below polls it once per frame until the
            // character has been created.
            advManager.CreateChara(reChara, ShopScene.campId, () =>
            {
                flag = false;
            });
            while (flag)
            {
                yield return new WaitForEndOfFrame();
            }

            // Scheduled rather than awaited, so the header, footer and child setup below run while
            // the delay counts down.
            MLDelayFunc.RunAfterSec(() =>
            {
                advManager.SendLines(reChara, ShopScene.campId, null, true, false, false, true);
            }, 0.3f);
        }
        panelHeader.StartPanel();
        panelFooter.StartPanel();
        panelHeader.UpdateDisplay();

        // Trader shops get the trader footer layout; the normal shop resets the footer scene state
        // to None.
        if (ShopScene.isTraderShop)
        {
            panelFooter.TraderShopLayout();
        }
        else
        {
            panelFooter.SetSceneState(Panel_Footer.SCENE.None);
        }

        // The child's initialization steps are yielded on, so this panel finishes starting only
        // after the child does.
        IEnumerator<YieldInstruction> itr = child.Initialize();
        while (itr.MoveNext())
            yield return itr.Current;

        yield break;
    }
    /// <summary>
    /// 戻る動作
    /// </summary>
    public void ButtonActionOfBack()
    {
        if (ShopScene.isTraderShop)
        {
            // Trader shops leave for the map after the line finishes; the normal shop sets
            // bGoFacilities and goes to the my page scene.
            advManager.SendLines(MLConstantEnum.SERIF.TCAMP_GO_MAP, ShopScene.campId, () =>
            {
                MLSceneManager.ChangeScene("MapScene", null);
            }, true, false, true, true);
        }
        else
        {
            advManager.SendLines(MLConstantEnum.SERIF.PX_GO_MYPAGE_BTN, string.Empty, () =>
            {
                Global.commParam.bGoFacilities = true;                              // 戻るを表示するか否か
                MLSceneManager.ChangeScene("MyPageScene", null);                    // マイページへ
            }, true, false, true, true);
        }
    }

    /// <summary>
    /// 買う動作
    /// </summary>
    public void ButtonActionOfBuy()
    {
        if (ShopScene.isTraderShop)
        {
            TrueAction(UIButton.current.GetComponent<UIToggle>().value, () =>
            {
                ShopScene.instance.panelManager.Buy();
            });
        }
        else
        {
            // UIButton.current is read while the click is handled; the local copy keeps the button
            // for the callback that runs after the line is spoken.
            UIButton btn = UIButton.current;
            // Stops before any line is played when the button has no UIToggle or the toggle is
            // off.
            if (!_chackBtnValue(btn))
            {
                return;
            }
            advManager.SendLines(MLConstantEnum.SERIF.PX_MENU_BUY_BTN, string.Empty, () =>
            {
                // The toggle is read again when the line finishes, so the panel opens only if it
                // is still on at that point.
                TrueAction(btn.GetComponent<UIToggle>().value, () =>
                {
                    ShopScene.instance.panelManager.Buy();
                });
            }, true, false, true, true);
        }
    }

    /// <summary>
    /// 売る動作
    /// </summary>
    public void ButtonActionOfSell()
    {
        if (ShopScene.isTraderShop)
        {
            TrueAction(UIButton.current.GetComponent<UIToggle>().value, () =>
            {
                ShopScene.instance.panelManager.Sell();
            });
        }
        else
        {
            UIButton btn = UIButton.current;
            if (!_chackBtnValue(btn))
            {
                return;
            }
            advManager.SendLines(MLConstantEnum.SERIF.PX_MENU_SELL_BTN, string.Empty, () =>
            {
                TrueAction(btn.GetComponent<UIToggle>().value, () =>
                {
                    ShopScene.instance.panelManager.Sell();
                });
            }, true, false, true, true);
        }
    }

    /// <summary>
    /// レンタル動作
    /// </summary>
    public void ButtonActionOfRental()
    {
        if (ShopScene.isTraderShop)
        {
            TrueAction(UIButton.current.GetComponent<UIToggle>().value, () =>
            {
                ShopScene.instance.panelManager.Rental();
            });
        }
        else
        {
            UIButton btn = UIButton.current;
            if(!_chackBtnValue(btn))
            {
                return;
            }
            advManager.SendLines(MLConstantEnum.SERIF.PX_MENU_RENTALTANK_BTN, string.Empty, () =>
            {
                TrueAction(btn.GetComponent<UIToggle>().value, () =>
                {
                    ShopScene.instance.panelManager.Rental();
                });
            }, true, false, true, true);
        }
    }

    /// <summary>
    /// 補給動作
    /// </summary>
    public void ButtonActionOfFull()
    {
        if (ShopScene.isTraderShop)
        {
            TrueAction(UIButton.current.GetComponent<UIToggle>().value, () =>
            {
                ShopScene.instance.panelManager.Full();
            });
        }
        else
        {
            UIButton btn = UIButton.current;
            if (!_chackBtnValue(btn))
            {
                return;
            }
            advManager.SendLines(MLConstantEnum.SERIF.PX_MENU_SUPPLY_BTN, string.Empty, () =>
            {
                TrueAction(btn.GetComponent<UIToggle>().value, () =>
                {
                    ShopScene.instance.panelManager.Full();
                });
            }, true, false, true, true);
        }
    }

    /// <summary>
    /// Runs action only when flag is true; false does nothing.
    /// </summary>
    private void TrueAction(bool flag, Action action)
    {
        if (flag)
        {
            action();
        }
    }
    /// <summary>
    /// 話し掛ける動作
    /// </summary>
    public void ButtonActionOfTalk()
    {
        TrueAction(UIButton.current.GetComponent<UIToggle>().value, () =>
        {
            // Talking picks the trader or normal serif and, unlike the other buttons, plays the
            // same way in both shop types.
            MLConstantEnum.SERIF serif = ShopScene.isTraderShop ? MLConstantEnum.SERIF.TCAMP_MENU_TALKING : MLConstantEnum.SERIF.PX_MENU_TALKING;
            advManager.SendLines(serif, ShopScene.campId, null, true, false, false, true);
        });
    }

    /// <summary>
    /// 展示
    /// </summary>
    public void TestButton()
    {
    }

	#endregion

    /// <summary>
    /// Null-aware toggle check: false when the button has no UIToggle or the toggle is off.
    /// </summary>
    private bool _chackBtnValue(UIButton i_Btn)
    {
        UIToggle toggle = i_Btn.GetComponent<UIToggle>();
        return (null != toggle && toggle.value);
    }

}
