/*
 * Opens stock alert and confirm modals through the UIModalManager on the same object, choosing one
 * of nine inspector-assigned templates from the flags. Alert and Confirm replace a missing
 * callback with an empty one. They open the chosen template with an alert or confirm data type and
 * pass the callback timing through IFriend. They then set the message and callback and return the
 * opened modal. GetModal maps the alert kind and the Big, Caution and Header flags to a template.
 * Awake asserts every template except modal_alert_header_big.
 */
using System;
using UnityEngine;

[RequireComponent( typeof( UIModalManager ) )]
public class UIModalGeneralPurpose : MonoBehaviour
{
    /// <summary>
    /// The data objects returned by Open implement this; it is used here only to pass the callback
    /// timing.
    /// </summary>
    protected internal interface IFriend
    {
        void SetCallback( UIModalCallbackTiming callbackOnCloseStarted );
    }

    [SerializeField]
    private UIModal modal_alert;

    [SerializeField]
    private UIModal modal_alert_big;

    [SerializeField]
    private UIModal modal_alert_caution;

    [SerializeField]
    private UIModal modal_alert_caution_big;

    /// <summary>
    /// Chosen only for an alert with Big and Header but without Caution.
    /// </summary>
    [SerializeField]
    private UIModal modal_alert_header_big;

    [SerializeField]
    private UIModal modal_confirm;

    [SerializeField]
    private UIModal modal_confirm_big;

    [SerializeField]
    private UIModal modal_confirm_caution;

    [SerializeField]
    private UIModal modal_confirm_caution_big;

    private void Awake()
    {
        // One check per template, each with the same message and error code.
        AppUtility.Assert( modal_alert != null , "汎用モーダルへの参照がありません。" , MLErrorCode.ERROR_CODE_CLIENT_ASSERTION );
        AppUtility.Assert( modal_alert_big != null , "汎用モーダルへの参照がありません。" , MLErrorCode.ERROR_CODE_CLIENT_ASSERTION );
        AppUtility.Assert( modal_alert_caution != null , "汎用モーダルへの参照がありません。" , MLErrorCode.ERROR_CODE_CLIENT_ASSERTION );
        AppUtility.Assert( modal_alert_caution_big != null , "汎用モーダルへの参照がありません。" , MLErrorCode.ERROR_CODE_CLIENT_ASSERTION );
        AppUtility.Assert( modal_confirm != null , "汎用モーダルへの参照がありません。" , MLErrorCode.ERROR_CODE_CLIENT_ASSERTION );
        AppUtility.Assert( modal_confirm_big != null , "汎用モーダルへの参照がありません。" , MLErrorCode.ERROR_CODE_CLIENT_ASSERTION );
        AppUtility.Assert( modal_confirm_caution != null , "汎用モーダルへの参照がありません。" , MLErrorCode.ERROR_CODE_CLIENT_ASSERTION );
        AppUtility.Assert( modal_confirm_caution_big != null , "汎用モーダルへの参照がありません。" , MLErrorCode.ERROR_CODE_CLIENT_ASSERTION );
    }

    /// <summary>
    /// アラートモーダルを作成して表示します。
    /// </summary>
    /// <param name="message">モーダルの本文。</param>
    /// <param name="headerText">見出し。通常のモーダルには見出しがありません。</param>
    /// <param name="callback">モーダルの「OK」が押された際に呼び出されるメソッド。</param>
#pragma warning disable CS1573 // パラメーター 'flags' の XML コメント (効果的に) がありません。
    public UIModal Alert( string message , Action callback , UIModalGeneralPurposeFlags flags , string headerText = null )
#pragma warning restore CS1573 // パラメーター 'flags' の XML コメント (効果的に) がありません。
    {
        // This overload passes headerText on, so a header given here reaches
        // the modal.
        return Alert( message , callback , UIModalCallbackTiming.Default , flags , headerText );
    }

    /// <summary>
    /// アラートモーダルを作成して表示します。
    /// </summary>
    /// <param name="message">モーダルの本文。</param>
    /// <param name="callback">モーダルの「OK」が押された際に呼び出されるメソッド。</param>
    /// <param name="callbackTiming">モーダルが閉じるタイミング。</param>
    /// <param name="flags">モーダルの種類。</param>
    /// <param name="headerText">見出し。通常のモーダルには見出しがありません。</param>
    public UIModal Alert( string message , Action callback = null , UIModalCallbackTiming callbackTiming = UIModalCallbackTiming.Default ,
                              UIModalGeneralPurposeFlags flags = UIModalGeneralPurposeFlags.Default , string headerText = null )
    {
        // Replaces a null callback with one that does nothing, so Callback always receives a
        // delegate.
        if( callback == null )
        {
            callback = () =>
                {
                };
        }

        // Opens whatever GetModal returns; for flags that match no template, that is null.
        var obj = gameObject.GetComponent<UIModalManager>()
            .Open<UIModalPassingDataForGeneralAlert>( GetModal( true , flags ) );
        ( (IFriend)obj ).SetCallback( callbackTiming );
        // The timing is set before Args and Callback; Args carries both the message and the
        // header.
        return obj.Args( message , headerText ).Callback( callback ).modal;
    }

    /// <summary>
    /// 確認ダイアログを作成して表示します。
    /// </summary>
    /// <param name="message">モーダルの本文。</param>
    /// <param name="callback">モーダルの「OK」「キャンセル」が押された際に呼び出されるメソッド。</param>
#pragma warning disable CS1573 // パラメーター 'flags' の XML コメント (効果的に) がありません。
    public UIModal Confirm( string message , Action<bool> callback , UIModalGeneralPurposeFlags flags , bool i_bHorizontal = false )
#pragma warning restore CS1573 // パラメーター 'flags' の XML コメント (効果的に) がありません。
    {
        // Uses the default callback timing and forwards i_bHorizontal unchanged.
        return Confirm( message , callback , UIModalCallbackTiming.Default , flags , i_bHorizontal );
    }

    /// <summary>
    /// 確認ダイアログを作成して表示します。
    /// </summary>
    /// <param name="message">モーダルの本文。</param>
    /// <param name="callback">モーダルの「OK」「キャンセル」が押された際に呼び出されるメソッド。</param>
    /// <param name="callbackTiming">モーダルが閉じるタイミング。</param>
    /// <param name="flags">モーダルの種類。</param>
    public UIModal Confirm( string message , Action<bool> callback = null , UIModalCallbackTiming callbackTiming = UIModalCallbackTiming.Default ,
                                UIModalGeneralPurposeFlags flags = UIModalGeneralPurposeFlags.Default , bool i_bHorizontal = false )
    {
        // Same empty-callback replacement as Alert, taking a bool for the chosen answer.
        if( callback == null )
        {
            callback = f =>
                {
                };
        }

        var obj =
            gameObject.GetComponent<UIModalManager>().Open<UIModalPassingDataForGeneralConfirm>( GetModal( false , flags ) );
        ( (IFriend)obj ).SetCallback( callbackTiming );

        if( i_bHorizontal )
        {
            // Rotates the modal 90 degrees about the z axis for horizontal display.
            obj.modal.gameObject.transform.rotation = Quaternion.Euler( 0f , 0f , 90f );
        }

        // Confirm passes only the message, so its modals get no header text.
        return obj.Args( message ).Callback( callback ).modal;
    }

#pragma warning disable CS1574
    /// <summary>
    /// フラグから条件にあうモーダルを呼び出します。
    /// フラグの優先順位は次のとおりです。<seealso cref="UIModalGeneralPurposeFlags"/>
    /// </summary>
    /// <param name="alert">アラートモーダルその場合はは<c>true</c>。確認ダイアログの場合は<c>false</c>。</param>
    /// <param name="flags">どんなモーダルかを表すフラグ。</param>
    /// <returns>該当するモーダル。</returns>
    public UIModal GetModal( bool alert , UIModalGeneralPurposeFlags flags )
#pragma warning restore CS1574 // XML コメントの 'see' タグ内の型が不正です: フラグ、出典 '<cref="UIModalGeneralPurposeFlags"/>'
    {
        UIModal modal = null;

        // f is true when any bit of the given flag is set. Example: Big|Caution makes big and
        // caution true and header false.
        Func<UIModalGeneralPurposeFlags , bool> f = a => ( flags & a ) != 0;
        bool big = f( UIModalGeneralPurposeFlags.Big );
        bool caution = f( UIModalGeneralPurposeFlags.Caution );
        bool header = f( UIModalGeneralPurposeFlags.Header );

        // The eight branches cover every Big/Caution pair without Header, for both alert and
        // confirm. Example: a confirm with Big and Caution gets modal_confirm_caution_big.
        if( alert && !big && !caution && !header )
        {
            modal = modal_alert;
        }
        else if( !alert && !big && !caution && !header )
        {
            modal = modal_confirm;
        }
        else if( alert && big == true && !caution && !header )
        {
            modal = modal_alert_big;
        }
        else if( !alert && big == true && !caution && !header )
        {
            modal = modal_confirm_big;
        }
        else if( alert && !big && caution == true && !header )
        {
            modal = modal_alert_caution;
        }
        else if( !alert && !big && caution == true && !header )
        {
            modal = modal_confirm_caution;
        }
        else if( alert && big == true && caution == true && !header )
        {
            modal = modal_alert_caution_big;
        }
        else if( !alert && big == true && caution == true && !header )
        {
            modal = modal_confirm_caution_big;
        }
        else
        {
            // With Header set, only an alert with Big and without Caution gets a template. Any
            // other Header combination, including every confirm, leaves modal null.
            if( alert )
            {
                if( big && !caution )
                {
                    if( header )
                    {
                        modal = modal_alert_header_big;
                    }
                }
            }
        }

        // Alert and Confirm pass this result to Open as it is.
        return modal;
    }
}
