/*
 * Binds one player status panel clip: it finds the marks, gauges and text fields inside it and
 * exposes them as properties that update the display when set. SetParam fills every property from
 * one character's data, or hides the panel and greys its background when that data is missing or
 * not shown. It also keeps that data for the status-mark button. When clicked, the button sends
 * the character's current continuing status, or the tank's while riding, to the shared bad-state
 * popup as icon numbers.
 */
using pumpkin.events;
using pumpkin.display;
using pumpkin.text;
using pumpkin.swf;
using pumpkin.tween;
using System;
using UniLinq;
using UnityEngine;

public class PlayerPanelWrapper : IMovieClipWrap
{
	/// <summary>
	/// Member names double as frame labels on child, through ToString in the state setter.
	/// </summary>
	public enum State
	{
		zero,
		normal,
		damage,
	}

	public MovieClip instance { get; private set; }
	public MovieClip child { get; private set; }
	public ToggleUIWrap toggleInstance { get; private set; }

	private MovieClip m_mc_root;
	private MovieClip m_mc_background;

	private MovieClip m_mc_sleepFreezeMark;
	private MovieClip m_mc_badStateMark;
	private MovieClip m_mc_turn;
	private MovieClip m_mc_cautionMark;
	private BitmapTextField m_tx_playerName;
	private MovieClip m_mc_jobMark;
	private MovieClip m_mc_HpGauge;
	private MovieClip m_mc_SpGauge;
	private MovieClip m_mc_playerIcon;
	private MovieClip m_mc_iconBlank;
	private MovieClip m_mc_deadMark;
	private MovieClip m_mc_LpNotEnough;	// ガソリン切れマーク
	private MovieClip m_mc_tankMark;	// 戦車状態
	
	public MovieClip mc_chara_icon
	{
		get
		{
			// The bad-state popup is anchored to this, so it falls back to the blank placeholder
			// when no photo was loaded.
			return m_mc_playerIcon.visible ? m_mc_playerIcon : m_mc_iconBlank;
		}
	}
	
	private GaugeUIWrap m_mc_HpGaugeBar;
	private GaugeUIWrap m_mc_SpGaugeBar;
	
	private BitmapTextField m_tx_HpNum;
	private BitmapTextField m_tx_SpNum;

	private ButtonUIWrap badStateAppearButton;

	private MovieClip m_mc_comeBack;
	private MovieClip m_mc_stateRecovery;
	private MovieClip m_mc_recovery;

	private State _state = State.normal;
	public State state
	{
		get
		{
			return _state;
		}
		set
		{
			// Returning early avoids restarting the damage animation when the same state is set
			// twice. Only damage plays from its label. The other states stop there.
			if(_state == value) return;
			_state = value;
			child.gotoAndStop(_state.ToString());

			if(_state == State.damage)
			{
				child.play();
			}
		}
	}
	
	public bool sleepFreezeMark
	{
		get
		{
			return m_mc_sleepFreezeMark.visible;
		}
		set
		{
			m_mc_sleepFreezeMark.visible = value;
		}
	}

	public bool badState
	{
		get
		{
			return m_mc_badStateMark.visible;
		}
		set
		{
			m_mc_badStateMark.visible = value;
		}
	}

	public bool cautionMark
	{
		get
		{
			return m_mc_cautionMark.visible;
		}
		set
		{
			m_mc_cautionMark.visible = value;
		}
	}
	
	public string playerName
	{
		get
		{
			return m_tx_playerName.text;
		}
		set
		{
			m_tx_playerName.text = value;
		}
	}

	private MLConstantEnum.CHARACTER_CLASS _job = MLConstantEnum.CHARACTER_CLASS.CLASS_HUNTER;
	public MLConstantEnum.CHARACTER_CLASS job
	{
		get
		{
			return _job;
		}
		set
		{
			_job = value;
			// The five listed classes use single-letter frame labels. Any other class uses its
			// enum name as the label.
			switch(_job)
			{
			case MLConstantEnum.CHARACTER_CLASS.CLASS_ANIMAL:
				m_mc_jobMark.gotoAndStop("A");
				break;
			case MLConstantEnum.CHARACTER_CLASS.CLASS_HUNTER:
				m_mc_jobMark.gotoAndStop("H");
				break;
			case MLConstantEnum.CHARACTER_CLASS.CLASS_MECANIC:
				m_mc_jobMark.gotoAndStop("M");
				break;
			case MLConstantEnum.CHARACTER_CLASS.CLASS_SOLIDER:
				m_mc_jobMark.gotoAndStop("S");
				break;
			case MLConstantEnum.CHARACTER_CLASS.CLASS_TRIDER:
				m_mc_jobMark.gotoAndStop("T");
				break;
			default:
				// Classes without a letter frame use the enum name as the label.
				m_mc_jobMark.gotoAndStop(_job.ToString());
				break;
			}
		}
	}

	public float currentHP
	{
		get
		{
			return m_mc_HpGaugeBar.value;
		}
		set
		{
			m_mc_HpGaugeBar.value = value;
			RefleshTextHP();
		}
	}
	
	public float maxHP
	{
		get
		{
			return m_mc_HpGaugeBar.maxValue;
		}
		set
		{
			m_mc_HpGaugeBar.maxValue = value;
			RefleshTextHP();
		}
	}

	void RefleshTextHP()
	{
		// For example, currentHP 35 and maxHP 120 show "35/120". SetParam sets current before max,
		// so this text is written twice and the second write is the one that stays.
		m_tx_HpNum.text = currentHP + "/" + maxHP;
	}

	public float currentSP
	{
		get
		{
			return m_mc_SpGaugeBar.value;
		}
		set
		{
			m_mc_SpGaugeBar.value = value;
			RefleshTextSP();
		}
	}
	
	public float maxSP
	{
		get
		{
			return m_mc_SpGaugeBar.maxValue;
		}
		set
		{
			m_mc_SpGaugeBar.maxValue = value;
			RefleshTextSP();
		}
	}
	
	void RefleshTextSP()
	{
		m_tx_SpNum.text = currentSP + "/" + maxSP;
	}
	
	private bool _ride;
	public bool ride
	{
		get
		{
			return _ride;
		}
		set
		{
			_ride = value;
			// While riding, the HP gauge is hidden. The SP gauge is shown if SP is nonzero, and
			// the LP-empty mark is shown if SP is 0. This reads currentSP, so currentSP has to be
			// set before ride, as SetParam does.
			m_mc_HpGauge.visible = !_ride;
			m_mc_SpGauge.visible = (_ride && currentSP != 0);
			m_mc_LpNotEnough.visible = (_ride && currentSP == 0);
		}
	}

    public bool dead
    {
        get
        {
			return m_mc_deadMark.visible;
        }
        set
        {
			m_mc_deadMark.visible = value;
        }
    }

	public bool visible
	{
		get
		{
			return toggleInstance.visible;
		}
		set
		{
			toggleInstance.visible = value;
		}
	}

	/// <summary>
	/// The last value given to SetParam, which may be null. The click handler and the status
	/// methods read it.
	/// </summary>
	private MLLocalCharaData.CHARADATA param;
	
	
	
	public void Init(MovieClip target, BadStateWrapper badStateWrapper)
	{
		instance = target;
		toggleInstance = new ToggleUIWrap(instance);

		// Child holds the state frames, the dead mark and the panel root.
		child = instance.getChildAt<MovieClip>(0);

		// Uses the first of m_mc_player01 to m_mc_player04 that exists under child.
		m_mc_background =
			(from e in Enumerable.Range(1, 4)
			select child.getChildByPath<MovieClip>("m_mc_player0" + e)).FirstOrDefault(e => e != null);

		var m_mc_root = this.m_mc_root = child.getChildByPath<MovieClip>("m_mc_playerPanel_Battle");
		m_mc_sleepFreezeMark = m_mc_root.getChildByPath<MovieClip>("m_mc_sleepFreezeMark");
		m_mc_badStateMark = m_mc_root.getChildByPath<MovieClip>("m_mc_badStateMark");
		m_mc_turn = m_mc_root.getChildByPath<MovieClip>("m_mc_turn");
		m_mc_cautionMark = m_mc_root.getChildByPath<MovieClip>("m_mc_cautionMark");
		m_tx_playerName = m_mc_root.getChildByPath<BitmapTextField>("m_tx_playerName");
		m_mc_jobMark = m_mc_root.getChildByPath<MovieClip>("m_mc_jobMark");
		m_mc_HpGauge = m_mc_root.getChildByPath<MovieClip>("m_mc_HpGauge");
		m_mc_SpGauge = m_mc_root.getChildByPath<MovieClip>("m_mc_SpGauge");
		m_mc_playerIcon = m_mc_root.getChildByPath<MovieClip>("m_mc_playerIcon");
		m_mc_iconBlank = m_mc_root.getChildByPath<MovieClip>("m_mc_iconBlank");
		// The dead mark is found on child, not under the root, so hiding the root does not hide
		// it. SetParam clears it separately for that reason.
		m_mc_deadMark = child.getChildByName<MovieClip>("m_mc_deadMark");
		m_mc_LpNotEnough = m_mc_root.getChildByPath<MovieClip>("m_mc_LpNotEnough");
		m_mc_tankMark = m_mc_root.getChildByPath<MovieClip>("m_mc_tankMark");

		m_mc_comeBack = m_mc_root.getChildByName<MovieClip>("m_mc_comeBack");
		m_mc_stateRecovery = m_mc_root.getChildByName<MovieClip>("m_mc_stateRecovery");
		m_mc_recovery = m_mc_root.getChildByName<MovieClip>("m_mc_recovery");

		m_mc_HpGaugeBar = new GaugeUIWrap();
		m_mc_HpGaugeBar.Init(m_mc_HpGauge.getChildByPath<MovieClip>("m_mc_HpBar"), 100);
		m_mc_SpGaugeBar = new GaugeUIWrap();
		m_mc_SpGaugeBar.Init(m_mc_SpGauge.getChildByPath<MovieClip>("m_mc_SpBar"), 100);

		m_tx_HpNum = m_mc_HpGauge.getChildByPath<BitmapTextField>("m_tx_HpNum");
		m_tx_SpNum = m_mc_SpGauge.getChildByPath<BitmapTextField>("m_tx_SpNum");

		badStateAppearButton = new ButtonUIWrap();
		badStateAppearButton.Init(child, false);
		badStateAppearButton.instance.mouseEnabled = true;
		badStateAppearButton.instance.mouseChildrenEnabled = true;
		// The array length is the status count, 0 or 1. When a status is active, its icon number
		// fills the single slot before the popup opens.
		badStateAppearButton.OnClickEvent(() =>
		{
			int badNum = GetBadStatusNumForDungeon();
			int[] iconBadNonAry = new int[badNum];
			int cnt = 0;

			var tempStatus = param != null ? GetStatusContinuesForDungeon(param.bRideTank) : MLConstantEnum.STATUS_ABNORMAL.NONE;
			if (tempStatus != MLConstantEnum.STATUS_ABNORMAL.NONE)
			{
				iconBadNonAry[cnt++] = getIconStatusNo(tempStatus);
			}
			badStateWrapper.Open(mc_chara_icon, iconBadNonAry, m_mc_badStateMark);
		});

		// The three recovery effect clips start hidden and stopped.
		m_mc_comeBack.visible = m_mc_stateRecovery.visible = m_mc_recovery.visible = false;
		m_mc_comeBack.stop();
		m_mc_stateRecovery.stop();
		m_mc_recovery.stop();

		sleepFreezeMark = false;
		badState = false;
		cautionMark = false;
		playerName = string.Empty;
		job = MLConstantEnum.CHARACTER_CLASS.CLASS_HUNTER;
		currentHP = 0;
		currentSP = 0;
		maxHP = 0;
		maxSP = 0;
		// _state already starts as normal, so this call returns early and leaves child's frame
		// unchanged.
		state = State.normal;
		ride = false;
        dead = false;
	}

	public void SetParam(MLLocalCharaData.CHARADATA param)
	{
		this.param = param;
		// Any exception stops the update at that point and is discarded, so the panel can be left
		// partly updated.
		try
		{
			// The three empty cases all hide the root and the dead mark and tint the background
			// 0.4 grey.
			if (param == null)
			{
				m_mc_root.visible = false;
				m_mc_deadMark.visible = false;
				m_mc_background.colorTransform = new Color(0.4f, 0.4f, 0.4f);
				return;
			}

			// Helper members are shown only when the helper flag is nonzero.
			if (param.memberType == MEMBERTYPE.HELPER && MLLocalCharaData.m_helper_flag == 0)
			{
				m_mc_root.visible = false;
				m_mc_deadMark.visible = false;
				m_mc_background.colorTransform = new Color(0.4f, 0.4f, 0.4f);
				return;
			}


			var userCharacterData = Global.param.user.GetUserCharacterData(param.user_character_id, false);
			if (userCharacterData == null)
			{
				m_mc_root.visible = false;
				m_mc_deadMark.visible = false;
				m_mc_background.colorTransform = new Color(0.4f, 0.4f, 0.4f);
				return;
			}

			playerName = userCharacterData.name;
			currentHP = param.hp;
			currentSP = param.sp;
			maxHP = param.hp_max;
			maxSP = param.sp_max;
			ride = param.bRideTank;
			// For example, hp 0, or a negative hp, shows the dead mark.
			dead = currentHP <= 0;
			job = (MLConstantEnum.CHARACTER_CLASS)userCharacterData.character_class;
			// The mark is shown when a continuing status is active. That is the character's
			// status, or the tank's status while riding.
			badState = GetBadStatusNumForDungeon() != 0;
			
			
			AvatarModelData avatarData = null;
			// In this tutorial case, no avatar is looked up, so the photo stays hidden and
			// mc_chara_icon returns the blank.
			if (MLTutorialManager.IsTutorial() && MLTutorialManager.IsFinishedMainTutorial()) {
			}
			else if( AvatarAssemblerAPI.AvatarsDatas.avatars.ContainsKey( param.user_character_id.ToString() ) )
			{
				avatarData = AvatarAssemblerAPI.AvatarsDatas.avatars[param.user_character_id.ToString()];
			}
			
			if (avatarData != null && avatarData.photo != null)
			{
				UniSwf.ExchangeImageResizeCenter(m_mc_playerIcon, avatarData.photo, 0, 0);
				m_mc_playerIcon.visible = true;
			}
			else
			{
				m_mc_playerIcon.visible = false;
			}

			// This runs only after param is known to be non-null, which RefleshTankMark relies on.
			RefleshTankMark();
		}
		catch(Exception)
		{
		}
	}

	private void RefleshTankMark()
	{
		var userTankData = Global.param.user.GetUserTankData(param.user_tank_id, false);

		// Checks run in this order: no tank data hides the mark, then riding, then state 1, then
		// LP above 0, and LP of 0 or less falls through to LPempty.
		if(userTankData == null)
		{
			m_mc_tankMark.gotoAndStop(string.Empty);
			m_mc_tankMark.visible = false;
		}
		else if(param.bRideTank)
		{
			m_mc_tankMark.gotoAndStop("getOn");
			m_mc_tankMark.visible = true;
		}
		else if(userTankData.state == 1)
		{
			m_mc_tankMark.gotoAndStop("getOff");
			m_mc_tankMark.visible = true;
		}
		else if(userTankData.lp > 0)
		{
			m_mc_tankMark.gotoAndStop("wreck");
			m_mc_tankMark.visible = true;
		}
		else
		{
			m_mc_tankMark.gotoAndStop("LPempty");
			m_mc_tankMark.visible = true;
		}
	}


	/// <summary>
	/// ダンジョン用の状態異常数値を返す関数。戦車の場合は戦車の状態を返す
	/// </summary>
	public int GetBadStatusNumForDungeon()
	{
		// The result is 0 or 1, so it can size the popup's icon array directly.
		int num = 0;
		if(param != null)
		{
			var temp = GetStatusContinuesForDungeon(param.bRideTank);

			if(temp != MLConstantEnum.STATUS_ABNORMAL.NONE)
			{
				++num;
			}
		}
		return num;
	}

	/// <summary>
	/// ダンジョン用の状態異常値を返す関数。戦車の場合は戦車の状態を返す
	/// </summary>
	public MLConstantEnum.STATUS_ABNORMAL GetStatusContinuesForDungeon(bool is_ride = false)
	{
		// Uses the character's continuing status, or the tank's status when is_ride is true.
		var temp = param.chara_status_continuous;
		if (is_ride && param != null)
		{
			temp = param.tank_status_continuous;
		}
		return temp;
	}

	/// <summary>
	/// 状態異常アイコンの値を与える
	/// </summary>
	private int getIconStatusNo(MLConstantEnum.STATUS_ABNORMAL sa)
	{
		// A status not listed below, NONE included, maps to 0.
		int no = 0;

		switch (sa)
		{
		case MLConstantEnum.STATUS_ABNORMAL.POISON:
			no = 3;
			break;
		case MLConstantEnum.STATUS_ABNORMAL.ACID:
			no = 4;
			break;
		case MLConstantEnum.STATUS_ABNORMAL.PARALYSIS:
			no = 5;
			break;
		case MLConstantEnum.STATUS_ABNORMAL.SLEEP:
			no = 8;
			break;
		case MLConstantEnum.STATUS_ABNORMAL.CONFUSE:
			no = 7;
			break;
		case MLConstantEnum.STATUS_ABNORMAL.FLAME:
			no = 9;
			break;
		case MLConstantEnum.STATUS_ABNORMAL.FREEZE:
			no = 6;
			break;
		case MLConstantEnum.STATUS_ABNORMAL.GAS_DEAD:
			no = 11;
			break;
		case MLConstantEnum.STATUS_ABNORMAL.GAS_SLEEP:
			no = 12;
			break;
		case MLConstantEnum.STATUS_ABNORMAL.GAS_PARALYSIS:
			no = 13;
			break;
		case MLConstantEnum.STATUS_ABNORMAL.GAS_POISON:
			no = 14;
			break;
		case MLConstantEnum.STATUS_ABNORMAL.GAS_CONFUSE:
			no = 15;
			break;

		default:
			break;
		}

		return no;
	}
}
