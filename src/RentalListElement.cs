/*
 * Shows one rental tank as a list row: name, icon, SP gauge, reward rate, a rental or countdown
 * mark, and a lock overlay when the player's hr is below the tank's unlock level. SetParam fills
 * everything from master data plus an optional user tank. A user tank whose rental date is unset
 * or not yet reached puts the row into a countdown state. Update runs that countdown every frame
 * through UpdateTime, and when it passes zero UpdateTime calls SetParam again to redraw the row.
 * Clicks go to the parent connector registered with SetParent.
 */
using System;
using UniLinq;
using UnityEngine;

/// <summary>
/// 戦車貸出リストエレメント
/// </summary>
public class RentalListElement : MonoBehaviour
{
	[SerializeField, Header("Background")]
	public UIToggle background;
	[SerializeField]
	public GameObject lockObject;

	[SerializeField, Header("Status")]
	public UISprite timerMark;
	[SerializeField]
	public UISprite rentalMark;
	[SerializeField]
	public UITexture icon;

	[SerializeField, Header("Timer")]
	public GameObject timer;
	[SerializeField]
	public UILabel timerLabel;

	[SerializeField, Header("RentalValue")]
	public GameObject rental;
	[SerializeField]
	public UILabel rentalLabel;

	[SerializeField, Header("Info")]
	public UILabel name;
	[SerializeField]
	public UILabel sp;
	[SerializeField]
	public UISlider gauge;

	public NR_parts_user_tank userTank { get; private set; }
	public NR_parts_mst_rental_tank mstTank { get; private set; }
	public bool isEnable { get; set; }

	/// <summary>
	/// The per-frame action that Update runs. Null means there is nothing to update.
	/// </summary>
	private Action state;
	DateTime? rentalDate;
	private PanelManagerConnectorOfRentalTop parent;

	//==============================================================
	// Lock Status
	//==============================================================
	/// <summary>
	/// 現在ロック中か調べる
	/// </summary>
	bool isLock
	{
		get
		{
			// mstがまだロードしきっていない可能性のあるタイミング
			if( mstTank == null )
			{
				// Counts as locked while mstTank is null, so OnClickElement ignores clicks on a
				// row without master data.
				return true;
			}
			// Locked only while unlock_hr is strictly greater than the player's hr. An hr equal to
			// unlock_hr unlocks the row.
			return mstTank.unlock_hr > Global.param.user.user_param.hr;
		}
	}

	// Use this for initialization
	void Awake()
	{

	}

	/// <summary>
	/// リストエレメントパラメータ設定
	/// </summary>
	public void SetParam( NR_parts_user_tank partsUserTank )
	{
		// Finds the first master rental tank whose rental_tank_id matches the user tank's. The
		// overload below reads mstTank immediately, so a match is required.
		SetParam( Global.param.master.mst_rental_tank_list.Select( e => e.Value ).FirstOrDefault( e => e.rental_tank_id == partsUserTank.rental_tank_id ), partsUserTank );
	}

	/// <summary>
	/// リストエレメントパラメータ設定
	/// </summary>
	public void SetParam( NR_parts_mst_rental_tank partsMstTank, NR_parts_user_tank partsUserTank = null )
	{
		mstTank = partsMstTank;
		userTank = partsUserTank;

		// Resets the row to its default look: reward shown, timer hidden, both marks off.
		// UpdateTime calls SetParam again on the same row, so leftovers from the countdown must be
		// cleared here.
		if( timer != null ) {
			timer.SetActive( false );
		}
		if( rental != null ) {
			rental.SetActive( true );
		}
		if( rentalMark != null )
			rentalMark.enabled = false;

		if( timerMark != null )
			timerMark.enabled = false;

		var initTank = Global.param.master.GetMstInitTankData( mstTank.init_tank_id, true );
		Battle2AI.AIFightEngine.CHARADATA_AI w;

		//対象の戦車を　自分が戦車ストックを持ってるか否か
		// 戦車が自分の戦車ストック所有か、戦車供給貸出かで戦車性能扱い場所が違うので場合分けする
		if( userTank == null )
		{
			//戦車供給貸出からの戦車算出
			w = TankDataUtil.Instance.GetWorkStatus( initTank );
		}
		else
		{
			// 自分の戦車からの戦車算出
			bool hit = false;
			// 傭兵としている戦車なら　その戦車を貸し出す　そのときはその戦車データから自分で採用する データ詳細は別で取る
			if( Global.param.user.user_talk_list != null ) {
				// hit becomes true when any entry in user_talk_list has a user_talk_id equal to
				// this tank's user_tank_id. Only then do the stats come from the user's own tank,
				// with hp_max replaced by current_max_sp.
				Global.param.user.user_talk_list.Do( tank => {
					if( tank.Value.user_talk_id == userTank.user_tank_id ) {
						hit = true;
					}
				} );
			}
			if( hit ) { 
				// 傭兵の戦車の場合のレンタル戦車
				w = TankDataUtil.Instance.GetWorkStatus( userTank.user_tank_id );
				var data = MLMaxHpSp._createTankData( userTank.user_tank_id );
				w.hp_max = data.current_max_sp;
			}
			else
			{
				// 傭兵の戦車でない場合のレンタル戦車
				w = TankDataUtil.Instance.GetWorkStatus( initTank );
			}
		}


		// 最大体力 = 最大SP
		var mstUtt = Global.param.master.GetMstInitTankData( mstTank.init_tank_id, true );
		var mstTankDecal = Global.param.master.GetMstTankDecalData( mstUtt.tank_decal_id, true );
		var mstTankBase = Global.param.master.GetMstTankBaseData( mstTankDecal.tank_base_id, true );
		// Supplied tanks (no userTank) keep nowSp equal to maxSp, so their gauge shows full.
		int maxSp = (int)w.hp_max;

		// 現在体力 = 現在SP
		int nowSp = maxSp;

		// 戦車供給貸出の場合
		if( userTank == null )
		{
			// 貸出中かつ使用可能
			if( background != null ) {
				background.GetComponent< UIButton >().isEnabled = true;
			}

			// レンタル報酬取得
			rentalLabel.text = string.Format( "戦闘報酬の{0}%", mstTank.rental_rate );
		}
		else
		{
			if( userTank.rental_status == null )
			{
				// With no rental_status, the method returns before the SP text, gauge, name, lock
				// state and icon are set, so those keep their previous values.
				return;
			}

			// A null rental_date, or the text "null" in any case, means no date. Anything else
			// goes to DateTime.Parse, which throws on text it cannot parse.
			rentalDate = userTank.rental_date == null || userTank.rental_date.ToLower() == "null" ? null : ( DateTime? )DateTime.Parse( userTank.rental_date );

			// 現在SP
			nowSp = (int)w.hp;

			// レンタルしているか・・・しているなら貸出不能
			if( userTank.rental_status == 1 )
			{
				// レンタル不能
				if( background != null ) {
					// rental_status 1 means the tank is out on rental: the button is disabled and
					// the rental mark shown. This is tested before the date, so a rented tank
					// never shows the countdown.
					background.GetComponent< UIButton >().isEnabled = false;
				}

				// レンタル中表示
				if( rentalMark != null )
					rentalMark.enabled = true;

				// レンタル報酬取得
				rentalLabel.text = string.Format( "戦闘報酬の{0}%", mstTank.rental_rate );
			}
			// 貸出日が未設定か、まだ有効な場合
			else if( !rentalDate.HasValue || ( (DateTime)rentalDate - DateTimeNow() ).TotalMilliseconds >= 0 )
			{
				// 貸出中かつ使用不可
				if( background != null ) {
					// If the date is missing or still ahead of now, the button is disabled and the
					// timer replaces the reward label.
					background.GetComponent< UIButton >().isEnabled = false;
				}

				timerMark.enabled = true;

				if( timer != null ) {
					timer.SetActive( true );
				}

				if( rental != null ) {
					rental.SetActive( false );
				}

				// Update now calls UpdateTime every frame until it clears state.
				state = UpdateTime;
			}
			// レンタル戦車待機状態
			else
			{
				// 貸出中かつ使用可能
				if( background != null ) {
					background.GetComponent< UIButton >().isEnabled = true;
				}

				// レンタル報酬取得
				rentalLabel.text = string.Format( "戦闘報酬の{0}%", mstTank.rental_rate );
			}
		}

		sp.text = string.Format( "{0} / {1}", nowSp, maxSp );
		// For example, 450 of 600 SP gives a gauge of 0.75. A maxSp of 0 gives NaN or infinity.
		gauge.value = (float)nowSp / (float)maxSp;
		name.text = initTank.name;

		//------------------------
		// ロック中表示
		if( isLock )
		{
			if( lockObject != null ) {
				// Locking turns off the overlay-related UIButtonOffset and UIToggle but leaves the
				// UIButton enabled state set above unchanged.
				lockObject.SetActive( true );
			}

			if( background != null ) {
				background.GetComponent<UIButtonOffset>().enabled = false;
				background.GetComponent<UIToggle>().enabled = false;
			}
		}
		else
		{
			if( lockObject != null ) {
				lockObject.SetActive( false );
			}

			if( background != null )
			{
				background.GetComponent<UIButtonOffset>().enabled = true;
				background.GetComponent<UIToggle>().enabled = true;
			}
		}

		// アイコン
		icon.mainTexture = TankDataUtil.Instance.GetInitPhoto( partsMstTank.init_tank_id );

	}

	/// 親登録
	public void SetParent( PanelManagerConnectorOfRentalTop parent ) {
		this.parent = parent;
	}

	public void Update() {
		if( state != null ) {
			state();
		}
	}

	private void UpdateTime() {
		Action<int, int, int> setText = ( hour, minute, second ) => {
			if( timerLabel != null ) {
				timerLabel.text = string.Format( "{0:D2}:{1:D2}:{2:D2}", hour, minute, second );
			}
		};

		if( rentalDate != null ) {
			var dt = (DateTime)rentalDate - DateTimeNow();

			// タイマー終了
			if( dt.TotalMilliseconds < 0 ) {
				// Once the date has passed, SetParam takes the waiting branch and makes the row
				// usable again. state is cleared afterwards because SetParam does not reset it.
				SetParam( mstTank, userTank );
				state = null;
			}
			else { 
				// 100時間以上の場合は、99を表示させる
				int totalHours = (int)dt.TotalHours;

				if( totalHours < 100 )
				{
					setText( (int)dt.TotalHours, dt.Minutes, dt.Seconds );
				}
				else
				{
					setText( 99, 99, 99 );
				}
			}
		}
		else
		{
			// With no date the timer shows 99:99:99 and never reaches its end.
			setText( 99, 99, 99 );
		}
	}

	public void OnClickElement()
	{
		// Locked rows ignore clicks. Otherwise the parent refreshes its buttons.
		if( parent != null && !isLock )
		{
			parent.RefleshButton();
		}
	}

	public void OnClickAbout() {
		if( parent != null ) {
			// Opens the detail view for this tank with an empty callback.
			parent.itemDetail.SetRentalTank( mstTank, userTank, ( e ) => {} );
		}
	}

	public static DateTime DateTimeNow()
	{
		// The countdown and the still-active check both compare against this local time.
		return NRequestTimeUtil.getLocalNowTimeFromDateTime();
	}
}
