/*
 * Reads a birth year and month, works out an age against the first day of the current month and
 * sends the user to one of the follow-up modals. Awake hooks both inputs to OnChange, so the OK
 * button is enabled only once both have text. An age of 20 or more goes straight to the final
 * birth-date confirmation. Anything younger goes to the intermediate check, whose negative answer
 * runs OnClickNo. Invalid input shows a fixed error alert.
 */
using UniLinq;

using UnityEngine;

public partial class MetalShopModalAgeCertify02 : UIModalPassingData
{
    private const int AgeLimit1 = 20;
    private const int AgeLimit2 = 16;

    #region InspectorVariables

    /// <summary>
    /// 決定ボタン活性化に使う.
    /// </summary>
    public UIButton okButton;

    private System.Action unauthenticatedCallback;


    [Header("Input")]
	public UIInput year;
	public UIInput month;

	[Header( "Prefab" )]
	public MetalShopModalAgeChk01 nextModal;

	#endregion InspectorVariables

	#region Unity MonoBehaviour Functions
	
	public void Awake()
	{
		year.onChange.Add( new NGUIEventDelegate.Callback( OnChange ) );
		month.onChange.Add( new NGUIEventDelegate.Callback( OnChange ) );
		
		year.label.text = string.Empty;
		month.label.text = string.Empty;
		
		OnChange();
	}

	public MetalShopModalAgeCertify02 Args( System.Action unauthenticatedCallback ) {
		this.unauthenticatedCallback = unauthenticatedCallback;

		return this;
	}

	// はい.
	public void OnClickYes()
	{
		var now = DateTimeNow();
		// Because the birth date is also set to the 1st, the age changes only at month boundaries.
		now = new System.DateTime( now.Year, now.Month, 1 );	// 毎月の1日に誕生日を取ることで毎月1回確認を再度行う

		System.DateTime birthDate = System.DateTime.MinValue;
		if ( CheckInputDate( ref birthDate, now ) )
		{
			int age = GetAge( birthDate, now );
			if( age >= AgeLimit1 )
			{
				// nextModal.nextModal is the final confirmation prefab held by the intermediate
				// check modal.
				this.modal.manager.Open<MetalShopModalAgeChk02>( nextModal.nextModal ).Args( birthDate );
			}
			else if( age >= AgeLimit2 )
			{
				// The 16 to 19 branch and the under-16 branch below do the same thing.
				this.modal.manager.Open<MetalShopModalAgeChk01>( nextModal ).Args( birthDate ).Callback( ( bool ret) => 
				{
					if ( ret == false ) OnClickNo();
				} );
			}
			else
			{
				this.modal.manager.Open<MetalShopModalAgeChk01>( nextModal ).Args( birthDate ).Callback( ( bool ret) => 
				{
					if ( ret == false ) OnClickNo();
				} );
			}
		}
		else
		{
			string message = "正しい値ではありません。\n正しい値を入力してください。";
			this.modal.manager.GetComponent<UIModalGeneralPurpose>().Alert( message, null, UIModalGeneralPurposeFlags.Caution );
		}
	}

	// いいえ.
	public void OnClickNo()
	{
		this.modal.Close();
		
		string text = TextGet.GetText( StringTableKeys.KEY.buy_mt_modal_age_verifi_cancel );
		this.modal.manager.GetComponent<UIModalGeneralPurpose>().Alert( text, null, UIModalGeneralPurposeFlags.Caution ).onCloseStarted.AddOnce(() => { if ( unauthenticatedCallback != null ) unauthenticatedCallback(); });
	}

	/// <summary>
	/// 入力変更時に呼ばれる.
	/// </summary>
	private void OnChange()
	{
		okButton.isEnabled = !( year.label.text  == string.Empty ||
			month.label.text == string.Empty );
	}

	/// <summary>
	/// Takes the typed year and month as the 1st of that month; false when they make no date or a
	/// date after today.
	/// </summary>
	private bool CheckInputDate( ref System.DateTime birthDate, System.DateTime today )
	{
		int y, m;
		// Non-numeric input fails here, and the range check below keeps the DateTime constructor
		// from throwing.
		if ( !int.TryParse( year.value, out y ) || !int.TryParse( month.value, out m ) ) return false;
		if ( y < 1 || y > 9999 || m < 1 || m > 12 ) return false;
		birthDate = new System.DateTime( y, m, 1 );
		return birthDate <= today;
	}

	private int GetAge( System.DateTime birthDate, System.DateTime today )
	{
		// Encodes each date as yyyymmdd and divides the difference by 10000, so a year counts only
		// once its month and day are reached, e.g. 20240301 - 20040401 = 199900, giving 19.
		return ( today.Year * 10000 + today.Month * 100 + today.Day - ( birthDate.Year * 10000 + birthDate.Month * 100 + birthDate.Day ) ) / 10000;
	}

	public static System.DateTime DateTimeNow() {
		return System.DateTime.Now;
	}

	#endregion Unity MonoBehaviour Functions
}
