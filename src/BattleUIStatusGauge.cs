using UnityEngine;
using pumpkin.swf;
using pumpkin.display;

/// <summary>
/// Drives one battle status panel that shows the character's HP gauge, the tank's SP gauge, or,
/// when LP runs out, only the no-LP clip.
/// </summary>
public class BattleUIStatusGauge{
	private MovieClip m_mc_chara;
	private MovieClip m_mc_tank;

	private GaugeUIWrap m_mc_hpGauge;
	private GaugeUIWrap m_mc_spGauge;

	private BitmapTextField m_tx_hp;
	private BitmapTextField m_tx_sp;

	private UIBattleCharacterParam m_chara_param;
	private UIBattleTankParam m_tank_param;

	private MovieClip m_mc_no_lp;

	/// <summary>
	/// While true, UpdateParam returns early, so the panel keeps the state EffectUpdateStart set
	/// until EffectUpdateEnd clears it.
	/// </summary>
	private bool m_effect_flg;

	public BattleUIStatusGauge(){

	}

	/// <summary>
	/// Call this before any other method; the SP gauge is built only when the character has tank
	/// params, so it stays null otherwise.
	/// </summary>
	public void Init(MovieClip mc , UIBattleCharacterParam chara_param){
		m_chara_param = chara_param;
		m_tank_param = chara_param.m_tank_param;

		m_mc_chara = mc.getChildByPath<MovieClip>("m_mc_HpGauge");
		m_mc_tank = mc.getChildByPath<MovieClip>("m_mc_SpGauge");

		m_tx_hp = m_mc_chara.getChildByPath<BitmapTextField>("m_tx_HpNum");
		m_tx_sp = m_mc_tank.getChildByPath<BitmapTextField>("m_tx_SpNum");

		m_mc_hpGauge = new GaugeUIWrap();
		m_mc_hpGauge.Init(m_mc_chara.getChildByPath<MovieClip>("m_mc_HpBar") , m_chara_param.m_hp_max);
		m_mc_hpGauge.value = m_chara_param.m_hp;

		if(m_tank_param != null){
			m_mc_spGauge = new GaugeUIWrap();
			m_mc_spGauge.Init(m_mc_tank.getChildByPath<MovieClip>("m_mc_SpBar") , m_tank_param.m_sp_max);
			m_mc_spGauge.value = m_tank_param.m_sp;
		}

		m_mc_no_lp = mc.getChildByPath<MovieClip>("m_mc_LpNotEnough");
	}

	public void UpdateParam(){
		if(m_chara_param == null){
			return;
		}
		if(m_effect_flg){
			return;
		}

		updateGause();
		updateEnd();
	}

	private void showChara(){
		m_mc_chara.visible = true;
		m_mc_tank.visible = false;
	}

	private void showTank(){
		m_mc_tank.visible = true;
		m_mc_chara.visible = false;
	}

	public void EffectUpdateStart(){
		// HP is checked first, so if both HP and SP changed, only the character panel is shown.
		if(m_mc_hpGauge.value != m_chara_param.m_hp){
			showChara();
		}else if(m_mc_spGauge != null && m_mc_spGauge.value != m_tank_param.m_sp){
			showTank();
		}
		// Gauges take the new values before the flag is set, because UpdateParam skips its refresh
		// once the flag is true.
		updateGause();
		m_effect_flg = true;
	}

	public void EffectUpdateEnd(){
		m_effect_flg = false;
		updateGause();
		updateEnd();
	}

	private void updateGause(){
		if(m_chara_param != null){
			// The max is written on every refresh, so a changed maximum also reaches the gauge.
			m_tx_hp.text = m_chara_param.m_hp + "/" + m_chara_param.m_hp_max;
			m_mc_hpGauge.maxValue = m_chara_param.m_hp_max;
			m_mc_hpGauge.value = m_chara_param.m_hp;			
		}
		if(m_mc_spGauge != null && m_tank_param != null){
			m_tx_sp.text = m_tank_param.m_sp + "/" + m_tank_param.m_sp_max;
			m_mc_spGauge.maxValue = m_tank_param.m_sp_max;
			m_mc_spGauge.value = m_tank_param.m_sp;
		}
	}

	public void updateEnd(){
		// LP of zero or less hides both gauges; otherwise the riding flag picks the tank panel
		// over the character panel.
		if(m_chara_param.m_lp <= 0){
			m_mc_no_lp.visible = true;
			m_mc_chara.visible = false;
			m_mc_tank.visible = false;

		}else{
			m_mc_no_lp.visible = false;
			if(m_chara_param.m_is_ride){
				showTank();
			}else{
				showChara();
			}
		}
	}
}
