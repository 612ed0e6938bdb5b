/*
 * Drives the battle footer's weapon slot and the pop-up list used to swap the equipped weapon, for
 * either the character or the tank it rides. Create wires the footer slot and builds the list,
 * backdrop and help window. A SimpleStateMachine ticked from Update moves from S_WAIT to S_OPEN on
 * a slot tap, then to S_MAIN once the opening animation reaches its loop, then to S_CLOSE through
 * okAction or cancelAction, and back to S_WAIT when the closing animation stops. SetCharacterParam
 * must be called before opening, since setList and the weapon lookups read m_chara_param, and the
 * chosen id is written back into those parameter objects and passed to the close callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;
using pumpkin.swf;
using pumpkin.display;
using pumpkin.events;

public class BattleUIWeapon : MonoBehaviour
{
	/// <summary>
	/// Each value's ordinal, zero-padded to two digits by setIcon, is the icon clip's frame label,
	/// so SHELL (4) shows frame "04" and TANK (9) shows "09", while NONE hides the icon; reordering
	/// members changes the frame shown.
	/// </summary>
	private enum ICON
	{
		NONE,
		MAIN,
		SUB,
		SE,
		SHELL,
		COMBAT,
		SHOOT,
		HAND,
		ANIMAL,
		TANK,
	}
	
	/// <summary>
	/// Number of slot clips m_mc_weapon1..7 bound in createList; setList indexes slots by weapon
	/// count, and a tank uses one extra slot for its charge entry.
	/// </summary>
	private const int ITEM_MAX    = 7;
	/// <summary>
	/// Vertical spacing between slots, used by showInfo to shift the help window per slot index.
	/// </summary>
	private const int ITEM_HEIGHT = 62;

    public enum MODE
	{
		CHARA,
		TANK,
	}
	/// <summary>
	/// Set from m_is_ride in SetCharacterParam; chooses the character or tank weapon list, the
	/// bare-hand or charge-attack empty entry, and where okAction stores the chosen id.
	/// </summary>
	private MODE m_mode;

	private MovieClip m_target;
	private MovieClip m_mc_eqitem;
	private MovieClip m_mc_guide;
	public  ButtonUIWrap m_button_op;

	private MovieClip         m_mc;
	private MovieClip         m_mc_root;
	private MovieClip         m_mc_list;
	private MovieClip         m_mc_window;
	private BattleUIMessage   m_message;
	public  ButtonUIWrap      m_button_cl;
	public  RadioButtonCtrl   m_item_ctrl;
	private MovieClip         m_back_layer;
	private UIBattleCharacterParam       m_chara_param      = null;
	/// <summary>
	/// Pending weapon id: loaded by UpdateParam, changed by onClickItem, committed by okAction or
	/// reloaded from the parameters by cancelAction. Buttons for the empty entry carry the name
	/// "0".
	/// </summary>
	private long              m_use_weapon_id    = 0;
	/// <summary>
	/// Radio selection at the last list build or item click; a click whose selection equals it
	/// counts as a confirming second tap.
	/// </summary>
	private string            m_select_id        = default(string);
	/// <summary>
	/// Help window base y, its authored y plus 372, from which showInfo subtracts one ITEM_HEIGHT
	/// per slot index.
	/// </summary>
	private float             m_window_posy      = 0f;
	private SimpleStateMachine m_sm;

	public  UIModalManager      m_modalManager;
	private System.Action       m_openCallback = null;
	private System.Action<long> m_closeCallback = null;

	public void OnOpenEvent( System.Action action )
	{
		this.m_openCallback = action;
	}

	public void OnCloseEvent( System.Action<long> action )
	{
		this.m_closeCallback = action;
	}

	void Awake()
	{
		m_sm = new SimpleStateMachine();
		m_sm.Goto( S_WAIT );
	}

	/// <summary>
	/// Takes the list clip and backdrop off the shared sub layer and unloads the list swf; the null
	/// checks cover Create never having run.
	/// </summary>
	void OnDestroy()
	{
		if( m_mc != null )
		{
			UniSwf.layer.sub.removeChild( m_mc );
			MovieClipPlayer.unloadSwf( m_mc.swfUri.swf );
			m_mc = null;
		}
		if( m_back_layer != null )
		{
			UniSwf.layer.sub.removeChild( m_back_layer );
			m_back_layer = null;
		}
	}

	void Update()
	{
		m_sm.Update();
	}
	
	void LateUpdate()
	{
		if( m_message != null )
		{
			m_message.Update();
		}
	}
	
	/// <summary>
	/// Idle state. When the tutorial flag is raised it arrows the footer weapon name and limits
	/// input to the open button once; clearing the flag immediately keeps this to a single pass,
	/// and the later click raises the next flag.
	/// </summary>
	private void S_WAIT( bool bFirst )
	{
		if(TQ_MainControl.Battle_3_3_Done)
		{
			MLTutorialGUI.ShowArrowSwfLT(Arrow.Down, m_button_op.instance.getChildByPath("m_weaponInfo/m_tx_weaponName"));
			MLTutorialManager.SetActiveBtnSwf(m_button_op, () => { 
				MLTutorialGUI.HideArrowAll();
				TQ_MainControl.Battle_3_4_Done = true;
			},BtnClick.Once);
			TQ_MainControl.Battle_3_3_Done = false;
		}
	}

	private void S_OPEN( bool bFirst )
	{
		if( bFirst )
		{
			// Jumping each nested clip to its last frame and back to frame 1 restarts every child
			// animation on each opening.
			m_mc_list.getAllChildrenAndSelf().OfType<MovieClip>().Do(e => {
				e.gotoAndStop(e.totalFrames);
				e.gotoAndPlay(1);
			});
			int cnt = setList();
			// The "no weapons to change" message shows when only one entry was placed, such as a
			// character with an empty list or a tank with no weapons.
			m_message.Show(cnt < 2);
			m_mc_list.gotoAndPlay( "start" );
			m_back_layer.addTween( new object[] { "alpha",1, "time",0.5f, "transition","easeOutCubic" } );
			showList( true );
		}
		else
		{
			// The frame two before "end" is reached on each pass of the loop kept up by the script
			// on the frame before "end", so hitting it marks the opening as finished.
			int frame = m_mc_list.getFrameLabel( "end" ) - 2;
			if( m_mc_list.currentFrame == frame )
			{
				if(TQ_MainControl.Dungeon_RoomSet_TQ3 && !TQ_MainControl.Battle_3_5_Done && m_mode == MODE.CHARA)
				{
					// Tutorial: take the visible slot whose user weapon data has this item id, the
					// last match winning, with slot 0 as fallback; its click raises the step flag
					// and moves to S_TUTORIAL_OK.
					ButtonUIWrap tuto_button = null;
					m_item_ctrl.list.Do(button => {
						if(button.instance.getChildAt(0).visible)
						{
							long card = long.Parse(button.name);
							// Name "0" is the empty entry, which has no user weapon data to look
							// up.
							if( card == 0 )
							{
								return;
							}
							NR_parts_user_character_weapon data = Global.param.user.GetUserCharacterWeaponData( card, false );
							if (data != null && data.item_id == "HW_00000")
							{
								tuto_button = button;
							}
						}
					});
					if(tuto_button == null)
					{
						tuto_button = m_item_ctrl.list[0];
					}

					MLTutorialGUI.ShowArrowSwfLT(Arrow.Up, tuto_button.instance.getChildByPath("m_weaponInfo/m_tx_weaponName"));
					MLTutorialManager.SetActiveBtnSwf(tuto_button, () => { 
						MLTutorialGUI.HideArrowAll();
						TQ_MainControl.Battle_3_5_Done = true;
						m_sm.Goto(S_TUTORIAL_OK);
					},BtnClick.Continue);
				}
				// S_MAIN does nothing itself; it marks the list as open for OnBack, and input
				// arrives through the button callbacks.
				m_sm.Goto( S_MAIN );
			}
		}
	}

	private void S_MAIN( bool bFirst )
	{

	}

	/// <summary>
	/// Entry plays the closing animation, fades the backdrop and hides the message and help window;
	/// later ticks wait for playback to stop before hiding the list and returning to S_WAIT, which
	/// IsClose reports.
	/// </summary>
	private void S_CLOSE( bool bFirst )
	{
		if( bFirst )
		{
			m_mc_list.gotoAndPlay( "end" );
			m_back_layer.addTween( new object[] { "alpha",0, "time",0.5f, "transition","easeOutCubic" } );
			m_message.Show(false);
			hideInfo();
			// Clears the input restriction and arrows set up by the S_OPEN tutorial step, and only
			// once.
			if(TQ_MainControl.Battle_3_5_Done && !TQ_MainControl.Battle_3_6_Done)
			{
				MLTutorialManager.ResetActiveBtnList();
				MLTutorialGUI.HideArrowAll();
				TQ_MainControl.Battle_3_6_Done = true;
			}
		}
		else
		{
			if( !m_mc_list.isPlaying )
			{
				showList(false);
				m_sm.Goto( S_WAIT );
			}
		}
	}

	/// <summary>
	/// Reached after the highlighted slot is clicked; arrows the confirm button and lets it be
	/// clicked once. This is not S_MAIN, so OnBack does nothing here.
	/// </summary>
	private void S_TUTORIAL_OK( bool bFirst )
	{
		if( bFirst )
		{
			MLTutorialGUI.ShowArrowSwf(Arrow.Down, m_button_cl.instance);
			MLTutorialManager.SetActiveBtnSwf(m_button_cl, null,BtnClick.Once);
		}
	}

	/// <summary>
	/// Binds the footer slot inside the battle footer clip, parks it on its last frame, hides the
	/// guide and makes the slot open the list; the other public methods use the clips found here,
	/// so this runs first.
	/// </summary>
	public void Create( MovieClip mc )
	{
		m_target = mc.getChildByPath<MovieClip>( "m_mc_battle_footer/m_mc_weapon" );
		m_target.gotoAndStop( m_target.totalFrames );
		m_mc_eqitem = m_target.getChildByPath<MovieClip>( "m_mc_weapon1" );
		m_mc_guide = mc.getChildByPath<MovieClip>( "m_mc_battle_footer/tx_guide_weaponChange" );
		m_mc_guide.visible = false;
		m_button_op = new ButtonUIWrap();
		m_button_op.Init( m_mc_eqitem, false );
		m_button_op.OnClickEvent( onClickOpen );

		MovieClip mc_bg = m_target.getChildByPath<MovieClip>( "m_mc_equipSoket" );
		if( mc_bg != null )
		{
			mc_bg.mouseEnabled = false;
		}
		MovieClip mc_info = m_mc_eqitem.getChildByPath<MovieClip>( "m_weaponInfo" );
		// With -2 setItem leaves the bullet text blank, and ICON.NONE hides the icon.
		setItem( mc_info, ICON.NONE, string.Empty, -2 ); // 空データを一旦セット

		createList();
	}

	/// <summary>
	/// Builds the half-transparent backdrop and the list swf on the shared sub layer, the close
	/// button, the seven radio slots and the loop script, leaving everything hidden and stopped.
	/// </summary>
	private void createList()
	{
		// 背景
		m_back_layer = UniSwf.CreateSolidRectangleMovieClip( 0f, 0f, 640f, 1136f, new UnityEngine.Color(0f,0f,0f,0.5f) );
		UniSwf.FitHeaderMovieClip(m_back_layer);
		UniSwf.layer.sub.addChild( m_back_layer );
		m_back_layer.alpha = 0f;
		m_back_layer.addEventListener( MouseEvent.CLICK, ClickBack );

		// 消える時にイベントを消す
		EventDispatcher.EventCallback removeEvent = null;
		removeEvent = (e)=>{
			m_back_layer.removeEventListener( MouseEvent.CLICK, ClickBack );
			m_back_layer.removeEventListener( CEvent.REMOVED_FROM_STAGE, removeEvent );
		};
		m_back_layer.addEventListener(CEvent.REMOVED_FROM_STAGE, removeEvent);


		m_mc = new MovieClip( "Data/Swf/06_battle/s_mc_weaponList.swf", "s_mc_weaponList" );
		UniSwf.layer.sub.addChild( m_mc );
		UniSwf.FitFooterMovieClip(m_mc);
		UniSwf.AdjustmentTextField(m_mc);

		m_mc_root = m_mc.getChildByPath<MovieClip>("m_mc_weapon_footer");
		m_mc_list = m_mc_root.getChildByPath<MovieClip>( "m_mc_weapon" );
		m_mc_window = m_mc_root.getChildByPath<MovieClip>( "m_mc_weaponHelp" );
		m_window_posy = m_mc_window.y + 372f; // 高さによって位置を変更する
		m_message = new BattleUIMessage();
		m_message.Init( m_mc_root.getChildByPath<MovieClip>( "m_mc_battleMessage" ) );
		m_message.SetText("変更できる武器がありません");

		m_button_cl = new ButtonUIWrap();
		m_button_cl.Init( m_mc_list.getChildByPath<MovieClip>( "m_bt_weaponSet" ), false );
		m_button_cl.OnClickEvent( onClickClose );

		m_item_ctrl = new RadioButtonCtrl();
		for( int i = 0; i < ITEM_MAX; i++ )
		{
			m_item_ctrl.AddButton(m_mc_list.getChildByPath<MovieClip>( string.Format("m_mc_weapon{0}",(i+1)) ), "-1");
		}
		m_item_ctrl.OnClickEvent( onClickItem );

		// ループ処理
		m_mc_list.addFrameScript( m_mc_list.getFrameLabel( "end" ) - 1, (e)=>{
			if( m_mc_list.getFrameLabel( "loop" ) != 0 )
			{
				m_mc_list.gotoAndPlay( "loop" );
			}
		} );

		m_mc.visible = false;
		m_mc_list.stop();

		hideInfo();
	}

	/// <summary>
	/// Plays the slot's "start" animation unless already on that label, so repeated calls do not
	/// restart it.
	/// </summary>
	public void OpenEquip()
	{
    	string label = "start";
		if( label != m_target.currentLabel )
		{
			m_target.gotoAndPlay(label);
		}
	}

	/// <summary>
	/// Same as OpenEquip, for the "end" label.
	/// </summary>
	public void CloseEquip()
	{
    	string label = "end";
		if( label != m_target.currentLabel )
		{
			m_target.gotoAndPlay(label);
		}
	}

	/// <summary>
	/// Reloads the equipped id from the tank while riding, otherwise from the character, and
	/// redraws the footer slot; an id with no matching weapon shows the empty entry.
	/// </summary>
	public void UpdateParam()
	{
		if( m_chara_param != null )
		{
			if( m_chara_param.m_is_ride == true )
			{
				var enemy  = m_chara_param.m_tank_param;
				m_use_weapon_id = enemy.m_use_weapon_id;
				setWeapon( m_mc_eqitem, getTankWeapon( m_use_weapon_id ) );
			}
			else
			{
				m_use_weapon_id = m_chara_param.m_use_weapon_id;
				setWeapon( m_mc_eqitem, getCharaWeapon( m_use_weapon_id ) );
			}
		}
	}

	public void SetCharacterParam( UIBattleCharacterParam chara_param )
	{
		m_chara_param = chara_param;
		if( m_chara_param != null )
		{
			// The mode is fixed here, so setList, okAction and cancelAction use the riding state
			// as of this call.
			m_mode = ( m_chara_param.m_is_ride == false ) ? MODE.CHARA : MODE.TANK;
		}
		UpdateParam();
	}

	/// <summary>
	/// Disabling grays the slot, stops clicks and hides the change guide.
	/// </summary>
	public void SetEnable( bool f )
	{
		m_target.mouseEnabled = f;
		m_target.colorTransform = f ? UnityEngine.Color.white : UnityEngine.Color.gray;
		m_mc_guide.visible = f;
	}

	/// <summary>
	/// Back input confirms the pending selection as okAction does, but only while the list is fully
	/// open.
	/// </summary>
	public void OnBack()
	{
		if (m_sm.CheckState(S_MAIN))
		{
			okAction();
		}
	}

	public bool IsClose()
	{
		return m_sm.CheckState( S_WAIT );
	}

	/// <summary>
	/// Fills slots from the highest index downward and returns how many were shown. Character: 3
	/// weapons fill slots 2, 1, 0 in list order, and an empty list puts the bare entry "0" in slot
	/// 0. Tank: 2 weapons put the charge entry "0" in slot 2, then weapons in 1 and 0. Zero-bullet
	/// weapons are shown but disabled, and each name holds the user weapon id.
	/// </summary>
	private int setList()
	{
		int max = 0;
		int cnt = 0;

		// Resets every slot first, so slots past the current count stay hidden with no stale id.
		for( int i = 0; i < ITEM_MAX; i++ )
		{
			var button = m_item_ctrl.list[i];
			button.name = "none";
			showButton( button, false );
		}

		if( m_mode == MODE.CHARA )
		{
			max = m_chara_param.m_weapon_list.Count;
			if( max == 0 )
			{
				var button = m_item_ctrl.list[0];
				button.enable = true;
				showButton( button, true );
				setWeapon( button.instance, null );
				button.name = "0";
				cnt++;
			}
			else
			{
				foreach( var weapon in m_chara_param.m_weapon_list )
				{
					int idx = ((max-1)-cnt);
					var button = m_item_ctrl.list[idx];
					showButton( button, true );
					setWeapon( button.instance, weapon );
					button.name = weapon.m_user_weapon_id.ToString();
					button.enable = (weapon.m_bullet_num != 0);
					cnt++;
				}
			}
		}
		else
		{
			var tank = m_chara_param.m_tank_param;
			max = tank.m_weapon_list.Count;
			// 戦車の素手
			int idx = max;
			var button = m_item_ctrl.list[idx];
			button.enable = true;
			showButton( button, true );
			setWeapon( button.instance, null );
			button.name = "0";
			cnt++;

			foreach( var weapon in tank.m_weapon_list )
			{
				idx = (max-cnt);
				button = m_item_ctrl.list[idx];
				showButton( button, true );
				setWeapon( button.instance, weapon );
				button.name = weapon.m_user_weapon_id.ToString();
				button.enable = (weapon.m_bullet_num != 0);
				cnt++;
			}
		}
		// After Reset the control's selection becomes the baseline for detecting a repeat tap.
		m_item_ctrl.Reset();
		m_select_id = m_item_ctrl.select;
		hideInfo();

		return (cnt);
	}

	/// <summary>
	/// Sets visibility on the clip and each direct child; showInfo and the tutorial test the first
	/// child's visibility to find shown slots.
	/// </summary>
	private void showButton( ButtonUIWrap button, bool visible )
	{
		var mc = button.instance;
		mc.visible = visible;
		if( visible == true )
		{
			mc.play();
		}
		else
		{
			mc.stop();
		}
		var getChildren = mc.getChildren();
		foreach( var child in getChildren )
		{
			child.visible = visible;
		}
	}

	/// <summary>
	/// A null weapon shows the mode's empty entry with -1 bullets, rendered as infinite.
	/// </summary>
	private void setWeapon( MovieClip mc, UIBattleWeaponParam weapon )
	{
		MovieClip mc_info = mc.getChildByPath<MovieClip>( "m_weaponInfo" );
		if(  weapon == null )
		{
			if( m_mode == MODE.CHARA )
			{
				setItem( mc_info, ICON.HAND, TextGet.GetText( StringTableKeys.KEY.battle_weapon_select_bare_knuckle), -1 );
			}
			else
			{
				setItem( mc_info, ICON.TANK, TextGet.GetText( StringTableKeys.KEY.battle_weapon_select_charge_attack ), -1 );
			}
		}
		else
		{
			ICON icon = getWeaponIcon( weapon );
			setItem( mc_info, icon, weapon.m_name, weapon.m_bullet_num, weapon.m_rarity, weapon.m_enhance_num, weapon.m_is_porting );
		}
	}

	/// <summary>
	/// The name goes to m_tx_weaponName2 when enhanced, else to m_tx_weaponName, clearing the other
	/// field, and turns blue when is_porting is set. Bullets: 0 or more prints the number, -1
	/// prints ∞, and other negatives stay blank.
	/// </summary>
	private void setItem( MovieClip item_mc, ICON icon, string name, int bullet_num, int rarity = 0, int enhance_num = 0, bool is_porting = false )
	{
		var mc = item_mc.getChildByPath<MovieClip>( "m_mc_weaponIcon" );
		setIcon( mc, icon );

		mc = item_mc.getChildByPath<MovieClip>( "m_mc_weaponIcon/m_mc_rarityBg" );
		setRarity( mc, rarity );

		BitmapTextField tx;
		if(enhance_num > 0)
		{
			tx = item_mc.getChildByPath<BitmapTextField>( "m_tx_weaponName2" );
			item_mc.getChildByPath<BitmapTextField>( "m_tx_weaponName" ).text = string.Empty ;
		}
		else
		{
			tx = item_mc.getChildByPath<BitmapTextField>( "m_tx_weaponName" );
			item_mc.getChildByPath<BitmapTextField>( "m_tx_weaponName2" ).text = string.Empty;
		}

		tx.colorTransform = is_porting == false ? MLTextColor.White : MLTextColor.Blue;
		tx.text = name;
		mc = item_mc.getChildByPath<MovieClip>( "m_plusNum" );
		setEnhanceNum( mc, enhance_num );
		tx = item_mc.getChildByPath<BitmapTextField>( "m_tx_bulletsNum" );
		if( bullet_num >= 0 )
		{
			tx.text = bullet_num.ToString();
		}
		else
		if( bullet_num == -1 )
		{
			tx.text = "∞";
		}
		else
		{
			tx.text = string.Empty;
		}
	}

	/// <summary>
	/// Writes digits from cell 3 downward and hides the unused cells: for 45, cell 3 shows 4, cell
	/// 2 shows 5 and cell 1 is hidden; for 7 only cell 3 is used. Zero or less hides the whole
	/// group.
	/// </summary>
	private void setEnhanceNum( MovieClip mc, int enhance_num )
	{
		if( enhance_num <= 0 )
		{
			mc.visible = false;
			return;
		}

		mc.visible = true;
		MovieClip cell;
		int cnt = 3; // 表示するセル数。「＋999」まで。
		int num; // セル1つに入る数字

		// 桁数に応じて必要なセル数をカウントしていく
		if( enhance_num >= 100 )
		{
			num = enhance_num / 100;
			cell = mc.getChildByPath<MovieClip>("m_mc_plusNum" + cnt);
			cell.gotoAndStop(num.ToString());
			cell.visible = true;
			cnt--;
		}
		if( enhance_num >= 10 )
		{
			num = enhance_num / 10 % 10;
			cell = mc.getChildByPath<MovieClip>("m_mc_plusNum" + cnt);
			cell.gotoAndStop(num.ToString());
			cell.visible = true;
			cnt--;
		}

		num = enhance_num % 10;
		cell = mc.getChildByPath<MovieClip>("m_mc_plusNum" + cnt);
		cell.gotoAndStop(num.ToString());
		cell.visible = true;
		cnt--;

		for(; cnt > 0; cnt--)
		{
			cell = mc.getChildByPath<MovieClip>("m_mc_plusNum" + cnt);
			cell.visible = false;
		}
	}

	/// <summary>
	/// Maps the five rarities to labels "01" to "05"; any other value leaves the frame unchanged.
	/// </summary>
	private void setRarity( MovieClip mc, int rarity )
	{
		string frame_label = string.Empty;

		switch( (MLConstantEnum.RARITY)rarity ) 
		{
		case MLConstantEnum.RARITY.ITEM_RARITY_C:
			frame_label = "01";
			break;
		case MLConstantEnum.RARITY.ITEM_RARITY_UC:
			frame_label = "02";
			break;
		case MLConstantEnum.RARITY.ITEM_RARITY_R:
			frame_label = "03";
			break;
		case MLConstantEnum.RARITY.ITEM_RARITY_SR:
			frame_label = "04";
			break;
		case MLConstantEnum.RARITY.ITEM_RARITY_UR:
			frame_label = "05";
			break;
		}
		if( frame_label != string.Empty )
		{
			mc.gotoAndStop( frame_label );
		}
	}

	/// <summary>
	/// Ignored while any modal is open; otherwise the open callback runs before the state change.
	/// </summary>
	private void onClickOpen( ButtonUIWrap button )
	{
		if (m_modalManager != null && 0 < m_modalManager.modals.Count)
		{
			return;
		}
		if (m_openCallback != null)
		{
			m_openCallback();
		}
		m_sm.Goto( S_OPEN );
	}

	private void onClickClose( ButtonUIWrap button )
	{
		okAction();
	}

	/// <summary>
	/// A tap on the already selected slot confirms. Otherwise the slot's name becomes the pending
	/// id and its help is shown; with no character weapons the id becomes 0, and with no tank
	/// weapons the help is hidden.
	/// </summary>
	private void onClickItem( ButtonUIWrap button )
	{
		if( m_select_id == m_item_ctrl.select )
		{
			okAction();
			return;
		}
		m_select_id = m_item_ctrl.select;

		if( m_mode == MODE.CHARA )
		{
			if( m_chara_param.m_weapon_list.Count > 0 )
			{
				m_use_weapon_id = long.Parse(button.name);
				var weapon_data = getCharaWeapon( m_use_weapon_id );
				showInfo( weapon_data );
			}
			else
			{
				m_use_weapon_id = 0;
			}
		}
		else
		{
			var tank = m_chara_param.m_tank_param;
			if( tank.m_weapon_list.Count > 0 )
			{
				m_use_weapon_id = long.Parse(button.name);
				var weapon_data = getTankWeapon( m_use_weapon_id );
				showInfo( weapon_data );
			}
			else
			{
				hideInfo();
			}
		}
	}

	/// <summary>
	/// Commits the pending id: keeps only its button visible during the close (the "0" entry if no
	/// weapon matches), redraws the footer slot, stores the id in the character or tank parameters,
	/// then notifies and enters S_CLOSE.
	/// </summary>
	private void okAction()
	{
		UIBattleWeaponParam weapon = ( m_mode == MODE.CHARA ) ? getCharaWeapon( m_use_weapon_id ) : getTankWeapon( m_use_weapon_id );
		if( weapon != null )
		{
			string id = m_use_weapon_id.ToString();
			foreach( var btn in m_item_ctrl.list )
			{
				if( btn.name != id )
				{
					showButton( btn, false );
				}
			}
		}
		else
		{
			foreach( var btn in m_item_ctrl.list )
			{
				if( btn.name != "0" )
				{
					showButton( btn, false );
				}
			}
		}

		if( m_mode == MODE.CHARA )
		{
			setWeapon( m_mc_eqitem, getCharaWeapon( m_use_weapon_id ) );
			m_chara_param.m_use_weapon_id = m_use_weapon_id;
		}
		else
		{
			setWeapon( m_mc_eqitem, getTankWeapon( m_use_weapon_id ) );
			var tank = m_chara_param.m_tank_param;
			tank.m_use_weapon_id = m_use_weapon_id;
		}
		AudioManager.PlaySE("se_056"); // 更新
		if (m_closeCallback != null)
		{
			m_closeCallback( m_use_weapon_id );
		}
		m_sm.Goto( S_CLOSE );
	}

	/// <summary>
	/// Drops the pending selection by reloading the stored id, hides the other buttons as okAction
	/// does and reports the unchanged id; ignored once closing, so repeated backdrop clicks do
	/// nothing.
	/// </summary>
	private void cancelAction()
	{
		if( m_sm.CheckState( S_CLOSE ) )
		{
			return;
		}

		m_use_weapon_id = ( m_mode == MODE.CHARA ) ? m_chara_param.m_use_weapon_id : m_chara_param.m_tank_param.m_use_weapon_id;
		UIBattleWeaponParam weapon = ( m_mode == MODE.CHARA ) ? getCharaWeapon( m_use_weapon_id ) : getTankWeapon( m_use_weapon_id );
		if( weapon != null )
		{
			foreach( var btn in m_item_ctrl.list )
			{
				if( btn.name != m_use_weapon_id.ToString() )
				{
					showButton( btn, false );
				}
			}
		}
		else
		{
			foreach( var btn in m_item_ctrl.list )
			{
				if( btn.name != "0" )
				{
					showButton( btn, false );
				}
			}
		}
		AudioManager.PlaySE("se_002"); // キャンセル
		if (m_closeCallback != null)
		{
			m_closeCallback( m_use_weapon_id );
		}
		m_sm.Goto( S_CLOSE );
	}

	/// <summary>
	/// Linear search by user weapon id, returning null when absent, which callers show as the empty
	/// entry.
	/// </summary>
	private UIBattleWeaponParam getCharaWeapon( long user_weapon_id )
	{
		foreach( var weapon in m_chara_param.m_weapon_list )
		{
			if( weapon.m_user_weapon_id == user_weapon_id ) 
			{
				return (weapon);
			}
		}
		return (null);
	}

	/// <summary>
	/// Same search over the tank's weapon list.
	/// </summary>
	private UIBattleWeaponParam getTankWeapon( long user_weapon_id )
	{
		var tank = m_chara_param.m_tank_param;
		foreach( var weapon in tank.m_weapon_list )
		{
			if( weapon.m_user_weapon_id == user_weapon_id ) 
			{
				return (weapon);
			}
		}
		return (null);
	}

	/// <summary>
	/// Fills the help window, then scans slots from index 6 down to the highest visible one and
	/// moves the window up one ITEM_HEIGHT per index: with slot 2 topmost, y is the base minus 124.
	/// It fades in over 0.3 s, and null leaves the window unchanged.
	/// </summary>
	private void showInfo( UIBattleWeaponParam weapon )
	{
		if( weapon == null )
		{
			return;
		}

		BitmapTextField tx = m_mc_window.getChildByPath<BitmapTextField>( "m_tx_weaponHelp" );
		tx.text = weapon.m_description;
		tx = m_mc_window.getChildByPath<BitmapTextField>( "m_tx_weaponName" );
		tx.text = weapon.m_name;

		var icon_mc = m_mc_window.getChildByPath<MovieClip>( "m_mc_weaponIcon" );
		
		ICON icon = getWeaponIcon( weapon );
		setIcon( icon_mc, icon );
		
		var mc = icon_mc.getChildByPath<MovieClip>( "m_mc_rarityBg" );
		setRarity( mc, weapon.m_rarity );

		int idx = ITEM_MAX-1;
		for( ; idx >= 0; idx-- )
		{
			var btn = m_item_ctrl.list[idx];
			if( btn.instance.getChildAt(0).visible == true )
			{
				break;
			}
		}
		m_mc_window.y = m_window_posy - (ITEM_HEIGHT*idx);
		m_mc_window.visible = true;

		m_mc_window.alpha = 0f;
		m_mc_window.addTween( new object[] { "alpha",1f, "time",0.3f, "transition","easeOutCubic" } );
	}

	private void hideInfo()
	{
		m_mc_window.visible = false;
	}

	/// <summary>
	/// Null gives HAND or TANK by mode. For character-table weapons, type 1 gives COMBAT for kind
	/// 1, SHOOT for kind 2 and HAND otherwise, and other types give ANIMAL. Other tables map kind
	/// 11, 12 and 13 to MAIN, SUB and SE, and anything else to TANK.
	/// </summary>
	private ICON getWeaponIcon( UIBattleWeaponParam weapon )
	{
		if( weapon == null )
		{
			if( m_mode == MODE.CHARA )
			{
				return ICON.HAND;
			}
			else
			{
				return ICON.TANK;
			}
		}

		if( weapon.m_table_type == MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON )
		{
			if( weapon.m_type == 1 )
			{
				if( weapon.m_kind == 1 )
				{
					return ICON.COMBAT;
				}
				else
				if( weapon.m_kind == 2 )
				{
					return ICON.SHOOT;
				}
				else
				{
					return ICON.HAND;
				}
			}
			else
			{
				return ICON.ANIMAL;
			}
		}
		else
		{
			switch( weapon.m_kind )
			{
			case 11:
				return ICON.MAIN;

			case 12:
				return ICON.SUB;

			case 13:
				return ICON.SE;

			default:
				return ICON.TANK;
			}
		}
	}

	private void setIcon( MovieClip mc, ICON icon )
	{
		if( icon == ICON.NONE )
		{
			mc.visible = false;
			return;
		}

		mc.gotoAndStop( string.Format("{0:D2}",(int)icon) );
		mc.visible = true;
	}

	/// <summary>
	/// Showing the list hides the footer slot and guide, and hiding it shows them again.
	/// </summary>
	private	void showList( bool f )
	{
		m_mc.visible = f;
		m_back_layer.visible = f;
		m_target.visible = !f;
		m_mc_guide.visible = !f;
	}

	/// <summary>
	/// A backdrop click cancels; during a tutorial it is ignored unless the auto flag is set.
	/// </summary>
	void ClickBack( CEvent e )
	{
		if( MLTutorialManager.IsTutorial() && TQ_MainControl.Battle_EnableAuto == false )
		{
			return;
		}
		cancelAction();
	}
}
