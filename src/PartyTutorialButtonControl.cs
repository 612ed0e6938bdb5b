/*
 * Drives the tutorial on the party, character-make and equipment screens by steering the player to
 * one button at a time. Most steps hide every arrow, show one arrow on the target button and
 * register the step's callback through MLTutorialGUI.ActiveteBtn, mostly with BtnClick.Once. Some
 * steps wrap the callback so the button's UIToggle is switched on first. The tab steps instead
 * fire the tab button's onClick handlers directly and set its toggle, and the intro steps enable
 * only the one party slot the player may press. Serializable lets Unity show and store these
 * fields when the class is a field of a component.
 */
using UnityEngine;

[System.Serializable]
public class PartyTutorialButtonControl
{
	public UIButton[]party_buttons ;
	public UIButton[]makeTop_buttons ;
	public UIButton[]make_buttons ;
	public UIToggle[]make_button_toggles ;
	public UIButton nameChangeButton ;
	public UIButton backButton ;

	public UIButton partyMake_leader;
	public UIButton partyMake_status;

	public UIButton equipButton ;
	public UIButton[]equip_buttons ;
	public UIToggle[]equip_button_Toggles ;
	public UIButton weaponSlot_button ;
	public UIButton equipChange_button ;
	public UIButton equipExect_button ;
	public UIButton equipChangeBack_button ;
	public UIButton equipStatus_button ;

	public UIButton status_ViewWeapon_button;
	public UIButton status_back_button ;
	public AvatarEquipChangeUi changeUi ;





	/// <summary>
	/// Does nothing when the button or its object is missing, or when the object has no UIToggle;
	/// otherwise sets the toggle to flg, which defaults to true.
	/// </summary>
	void SetToggle(UIButton button , bool flg = true ){
		if(null != button && null != button.gameObject){
			UIToggle toggle = button.gameObject.GetComponent<UIToggle>() ;
			if(null == toggle) return ;
			toggle.value = flg ;
		}
	
	}


	/// <summary>
	/// 導入演出
	/// </summary>
	public void Set_Tk_InductionCharaMake( System.Action selectAction )
	{
		MLTutorialGUI.HideArrowAll( ) ;
		int length = party_buttons.Length ;
		for( int i = 0 ; i < length ; ++i )
		{
			// Only slot index 2 is enabled and gets the arrow and the callback, so party_buttons
			// needs at least three entries.
			if( i.Equals( 2 ) ){//空欄
				party_buttons[ i ].isEnabled = true ;
				MLTutorialGUI.ShowArrow( Arrow.Down, party_buttons[i] ) ;
				MLTutorialGUI.ActiveteBtn( party_buttons[i], selectAction, BtnClick.Once ) ;
			}else party_buttons[ i ].isEnabled = false ;
		}
	}

	/// <summary>
	/// キャラメイクのトップのキャラクターを制御
	/// </summary>
	public void Set_MakeTop( MLConstantEnum.CHARACTER_CLASS viewClass , System.Action selectAction = null) {
		MLTutorialGUI.HideArrowAll();
		// Every button is disabled first, so only the chosen class stays pressable.
		// makeTop_buttons needs five entries for the animal class.
		foreach( UIButton btn in makeTop_buttons ) btn.isEnabled = false ;
		
		switch( viewClass )
		{
		case MLConstantEnum.CHARACTER_CLASS.CLASS_HUNTER://ハンター
			makeTop_buttons[0].isEnabled = true ;
			break ;
		case MLConstantEnum.CHARACTER_CLASS.CLASS_SOLIDER://ソルジャー
			makeTop_buttons[1].isEnabled = true ;
			break ;
		case MLConstantEnum.CHARACTER_CLASS.CLASS_MECANIC://メカニック
			makeTop_buttons[2].isEnabled = true ;
			break ;
		case MLConstantEnum.CHARACTER_CLASS.CLASS_TRIDER://トライダー
			makeTop_buttons[3].isEnabled = true ;
			break ;
		case MLConstantEnum.CHARACTER_CLASS.CLASS_ANIMAL://アニマル
			makeTop_buttons[4].isEnabled = true ;
			break ;
		// Only this case registers selectAction, on buttons 0 to 3. The single-class cases enable
		// a button without a callback, and button 4 stays disabled here.
		case MLConstantEnum.CHARACTER_CLASS.CLASS_ALL:
			//ハンター
			makeTop_buttons[0].isEnabled = true ;
			MLTutorialGUI.ActiveteBtn( makeTop_buttons[0], selectAction, BtnClick.Once ) ;
			//ソルジャー
			makeTop_buttons[1].isEnabled = true ;
			MLTutorialGUI.ActiveteBtn( makeTop_buttons[1], selectAction, BtnClick.Once ) ;
			//メカニック
			makeTop_buttons[2].isEnabled = true ;
			MLTutorialGUI.ActiveteBtn( makeTop_buttons[2], selectAction, BtnClick.Once ) ;
			//トライダー
			makeTop_buttons[3].isEnabled = true ;
			MLTutorialGUI.ActiveteBtn( makeTop_buttons[3], selectAction, BtnClick.Once ) ;
			break;
		}
	}

	/// <summary>
	/// キャラメイクの大タブ
	/// </summary>
	public void Set_MakeTabs( int tab ){
		// Resets the registered buttons, registers this tab, then runs its onClick handlers so the
		// tab opens without a tap. tab must be a valid index into both make_buttons and
		// make_button_toggles.
		MLTutorialGUI.BTN_Reset() ;
		MLTutorialGUI.ActiveteBtn( make_buttons[tab], null, BtnClick.Once ) ;
		MLTutorialGUI.HideArrowAll();
		MLTutorialGUI.ShowArrow(Arrow.Down,make_buttons[tab]) ;
		NGUIEventDelegate.Execute(make_buttons[tab].onClick) ;
		make_button_toggles[tab].value = true ;
	}

	/// <summary>
	/// 名前変更
	/// </summary>
	public void Set_Tk_InductionNameCange( )
	{
		MLTutorialGUI.HideArrowAll( ) ;
		MLTutorialGUI.ShowArrow( Arrow.Up, nameChangeButton ) ;
	}

	/// <summary>
	/// キャラメイク終了
	/// </summary>
	public void Set_Make(){
		MLTutorialGUI.HideArrowAll() ;
		// Paired with the BTN_EnableControl(true) call at the start of Set_Tk_InductionPartyMake.
		MLTutorialGUI.BTN_EnableControl( false) ;
		backButton.isEnabled = false ;
	}




	/// <summary>
	/// パーティメイク
	/// </summary>
	public void Set_Tk_InductionPartyMake( System.Action selectAction )
	{
		MLTutorialGUI.BTN_EnableControl( true ) ;
		int length = party_buttons.Length ;
		
		for( int i = 0 ; i < length ; ++i )
		{
			// Only the first slot is enabled and gets the callback; its arrow is shown after the
			// loop, once the old arrows are hidden.
			if( i.Equals( 0 ) )
			{
				party_buttons[ i ].isEnabled = true ;
				MLTutorialGUI.ActiveteBtn( party_buttons[i], selectAction, BtnClick.Once ) ;
			}
			else party_buttons[ i ].isEnabled = false ;
		}
		MLTutorialGUI.HideArrowAll( ) ;
		MLTutorialGUI.ShowArrow( Arrow.Up, party_buttons[0] ) ;
	}

	/// <summary>
	/// 部隊メイク隊長
	/// </summary>
	public void Set_PartyMake_Leader(System.Action selectAction){
		MLTutorialGUI.HideArrowAll();
		MLTutorialGUI.ShowArrow( Arrow.Up , partyMake_leader) ;
		MLTutorialGUI.ActiveteBtn(partyMake_leader , ()=>{
			// The toggle is set before selectAction runs, so the button shows as selected when the
			// next step starts. selectAction must not be null, since the wrapper calls it without
			// a check.
			SetToggle(partyMake_leader);
			selectAction();
		} ,BtnClick.Once);
	}
	/// <summary>
	/// 部隊メイクステータスボタン
	/// </summary>
	public void Set_PartyMake_Statu(System.Action selectAction){
		MLTutorialGUI.HideArrowAll();
		MLTutorialGUI.ShowArrow( Arrow.Down , partyMake_status) ;
		MLTutorialGUI.ActiveteBtn(partyMake_status , selectAction ,BtnClick.Once);
	}


	/// <summary>
	/// 装備ボタン
	/// </summary>
	public void Set_Equip(System.Action selectAction){
		MLTutorialGUI.HideArrowAll() ;
		MLTutorialGUI.ShowArrow(Arrow.Down , equipButton) ;
		MLTutorialGUI.ActiveteBtn( equipButton,selectAction , BtnClick.Once) ;
	}


	/// <summary>
	/// 装備変更タブ
	/// </summary>
	public void Set_EquipTabs( int tab , System.Action selectAction ){
		MLTutorialGUI.HideArrowAll() ;
		MLTutorialGUI.ShowArrow(Arrow.Up , equip_buttons[tab]) ;
		MLTutorialGUI.ActiveteBtn(equip_buttons[tab] , ()=>
		{
			// tab is captured by the lambda, so the toggle set on click is the one at the index
			// passed in.
			SetToggle(equip_buttons[tab]);
				selectAction() ;
		} 
		, BtnClick.Once) ;
	}



	/// <summary>
	/// Opens the equipment tab without a tap and without an arrow; unlike Set_MakeTabs, nothing is
	/// reset or hidden first.
	/// </summary>
	public void Set_EquipTabs( int tab  ){
		MLTutorialGUI.ActiveteBtn(equip_buttons[tab], null, BtnClick.Once) ;
		NGUIEventDelegate.Execute(equip_buttons[tab].onClick) ;
		equip_button_Toggles[tab].value = true ;
	}





	/// <summary>
	/// 武器スロット
	/// </summary>
	public void Set_Tk_InductionWeaponSlot( System.Action selectAction )
	{
		MLTutorialGUI.HideArrowAll( ) ;
		MLTutorialGUI.ShowArrow( Arrow.Up, weaponSlot_button ) ;
		MLTutorialGUI.ActiveteBtn( weaponSlot_button, ()=>
		                          {
			SetToggle(weaponSlot_button);
			selectAction() ;
		} 
		, BtnClick.Once ) ;
	}
	/// <summary>
	/// 装備の入れ替え
	/// </summary>
	public void Set_Tk_InductionEquipChange( System.Action selectAction )
	{
		MLTutorialGUI.HideArrowAll( ) ;
		MLTutorialGUI.ShowArrow( Arrow.Down , equipChange_button ) ;
		MLTutorialGUI.ActiveteBtn( equipChange_button , selectAction ,BtnClick.Once) ;
	}
	/// <summary>
	/// 武器を選択
	/// </summary>
	public void Set_Tk_InductionEquipWeaponIcon( System.Action selectAction )
	{
		// The target button is fetched from changeUi at each call rather than held in a field.
		UIButton button = changeUi.GetTutrialButton( ) ;


		MLTutorialGUI.HideArrowAll( ) ;
		MLTutorialGUI.ShowArrow( Arrow.Down, button  ) ;
		MLTutorialGUI.ActiveteBtn( button , ()=>{
			SetToggle(button);
			selectAction() ;
		} , BtnClick.Once );
	}
	
	/// <summary>
	/// 装備を決定
	/// </summary>
	public void Set_Tk_InductionEquipExect( System.Action selectAction )
	{
		MLTutorialGUI.HideArrowAll( ) ;
		MLTutorialGUI.ShowArrow( Arrow.Down , equipExect_button ) ;
		MLTutorialGUI.ActiveteBtn( equipExect_button , selectAction ,BtnClick.Once) ;
	}
	/// <summary>
	/// キャラクター設定に戻る
	/// </summary>
	public void Set_Tk_InductionEquipChangeBack( System.Action selectAction )
	{
		MLTutorialGUI.HideArrowAll( ) ;
		MLTutorialGUI.ShowArrow( Arrow.Up , equipChangeBack_button ) ;
		MLTutorialGUI.ActiveteBtn( equipChangeBack_button , selectAction ,BtnClick.Once) ;
	}
	/// <summary>
	/// 情報を見る
	/// </summary>
	public void Set_Tk_InductionEquipStatus( System.Action selectAction )
	{
		MLTutorialGUI.HideArrowAll( ) ;
		MLTutorialGUI.ShowArrow( Arrow.Down , equipStatus_button ) ;
		MLTutorialGUI.ActiveteBtn( equipStatus_button , selectAction ,BtnClick.Once) ;
	}
	
	/// <summary>
	/// ステータス 装備武器を見る
	/// </summary>
	public void Set_Tk_InductionViewWeapon( System.Action selectAction )
	{
		MLTutorialGUI.HideArrowAll( ) ;
		MLTutorialGUI.ShowArrow( Arrow.Down , status_ViewWeapon_button  ) ;
		// Registered with BtnClick.Continue, while every other step here uses BtnClick.Once.
		MLTutorialGUI.ActiveteBtn( status_ViewWeapon_button , selectAction ,BtnClick.Continue) ;
	}
	/// <summary>
	/// ステータス 戻る
	/// </summary>
	public void Set_Tk_InductionStatusBack( System.Action selectAction )
	{
		MLTutorialGUI.HideArrowAll( ) ;
		MLTutorialGUI.ShowArrow( Arrow.Up , status_back_button  ) ;
		MLTutorialGUI.ActiveteBtn( status_back_button , selectAction ,BtnClick.Once ) ;
	}



	
}
