/*
 * Gathers effect and sound-effect names for battle actions from master data, and plays named 3D
 * effects at a position or under a transform. Each GetEffectAndSE_ method first sets its out
 * strings to null, then copies fields from one record: a monster action, tool, skill, character
 * weapon, tank part or tank shell. It returns true when at least one of four of those fields is
 * non-empty, so false means there is nothing to show or play. The Play overloads fetch an
 * EffectPlayBase from Effect3DAPI.m_manager, place its object, make sure it carries a Control
 * component and start it, while m_csv separately exposes a lazily parsed comma-separated effect
 * list.
 */
namespace Battle2 {
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using Ionic.Zlib;

	public class EffectAction {
		/// <summary>
		/// Cache behind m_csv; it stays null until the first successful read of m_csv and is never
		/// reset afterwards.
		/// </summary>
		static private List<string[]> __csv;

		/// <summary>
		/// Parses the effect list text asset on first access into one entry per '\n'-separated
		/// line, each trimmed (which also drops a trailing '\r') and split on ','. Blank lines
		/// still become entries, and quoted fields are not handled, so a comma inside a value
		/// splits it. If the resource is missing, reading .text throws before anything is cached,
		/// so the next access tries again.
		/// </summary>
		static public List<string[]> m_csv {
			get {
				if ( __csv != null ) {
					return __csv;
				}
				var csvFile = ((TextAsset)Resources.Load ( "0700_Battle/■バトル用エフェクトリスト" ) ).text;
				var lines = csvFile.Split ( '\n' );
				__csv = new List<string[]> ();
				foreach ( var l in lines ) {
					var l2 = l.Trim ();
					var csv = l2.Split ( ',' );
					__csv.Add ( csv );
				}
				return __csv;
			}
		}
		/// <summary>
		/// With a null actionParam all six outputs stay null and the result is false. The motion
		/// fields (act_st_eff, act_st_se) are returned but do not count toward the result, so an
		/// action with only motion_effect set returns false.
		/// </summary>
		static public bool GetEffectAndSE_Monster( Battle2DB.BattleActionData actionParam, out string act_st_eff , out string act_st_se , out string act_eff , out string act_se , out string effect , out string eff_se )
		{
			act_eff = act_se = effect = null;
			eff_se = null;
			act_st_eff = act_st_se = null;
			if (actionParam != null) {
				act_st_eff = actionParam.motion_effect;
				act_st_se = actionParam.motion_se;
				act_eff = actionParam.action_effect;
				act_se = actionParam.action_se;
				effect = actionParam.effect;
				eff_se = actionParam.effect_se;
			}
			if( !string.IsNullOrEmpty(act_eff) ||
			   !string.IsNullOrEmpty(act_se) ||
			   !string.IsNullOrEmpty(effect) ||
			   !string.IsNullOrEmpty(eff_se))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// A missing tool record gives false with all outputs null; otherwise the result is true if
		/// any of the four use/hit fields is non-empty.
		/// </summary>
		static public bool GetEffectAndSE_Item( string toolID , out string use_eff , out string hit_eff , out string use_se , out string hit_se )
		{
			use_eff = hit_eff = use_se = null;
			hit_se = null;
			var tool = Global.param.master.GetMstToolData ( toolID, false );
			if (tool == null) {
				return false;
			}
			use_eff = tool.use_effect;
			use_se = tool.use_se;
			hit_eff = tool.hit_effect;
			hit_se = tool.hit_se;
			if ( !string.IsNullOrEmpty(use_eff) ||
			    !string.IsNullOrEmpty(hit_eff) ||
			    !string.IsNullOrEmpty(use_se) ||
			    !string.IsNullOrEmpty(hit_se))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Same check for a skill found by ID; use_se and hit_se come from the skill's action_se
		/// and effect_se fields.
		/// </summary>
		static public bool GetEffectAndSE_Skill( string skilID , out string use_eff , out string hit_eff , out string use_se , out string hit_se )
		{
			use_eff = hit_eff = use_se = null;
			hit_se = null;
			var sk = Global.param.master.GetMstSkillDetailData ( skilID, false );
			if (sk == null) {
				return false;
			}
			use_eff = sk.use_effect;
			use_se = sk.action_se;
			hit_eff = sk.hit_effect;
			hit_se = sk.effect_se;
			if ( !string.IsNullOrEmpty(use_eff) ||
			    !string.IsNullOrEmpty(hit_eff) ||
			    !string.IsNullOrEmpty(use_se) ||
			    !string.IsNullOrEmpty(hit_se))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Overload for a skill record already in hand, mapping the same fields as the ID version;
		/// a null skill gives false.
		/// </summary>
		static public bool GetEffectAndSE_Skill( NR_parts_mst_skill_detail skill , out string use_eff , out string hit_eff , out string use_se , out string hit_se )
		{
			use_eff = hit_eff = use_se = null;
			hit_se = null;
			if( skill == null ){
				return false;
			}
			use_eff = skill.use_effect;
			use_se = skill.action_se;
			hit_eff = skill.hit_effect;
			hit_se = skill.effect_se;
			if ( !string.IsNullOrEmpty(use_eff) ||
			    !string.IsNullOrEmpty(hit_eff) ||
			    !string.IsNullOrEmpty(use_se) ||
			    !string.IsNullOrEmpty(hit_se))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// A null weapon falls back to the master weapon "HW_99999", fetched with the second
		/// argument true; otherwise the weapon's own master_data is used. A null master record
		/// gives false.
		/// </summary>
		static public bool GetEffectAndSE_Chara( NR_parts_user_character_weapon weapon , out string act_eff , out string hit_eff , out string attack_se , out string hit_se )
		{
			act_eff = hit_eff = attack_se = null;
			hit_se = null;
			NR_parts_mst_character_weapon wp = null;
			if (weapon == null) {
				wp = Global.param.master.GetMstCharacterWeaponData ( "HW_99999", true );
			} else {
				wp = weapon.master_data;
			}
			if( wp == null ){
				return false;
			}
			act_eff = wp.attack_eff;
			attack_se = wp.attack_se;
			hit_eff = wp.hit_eff;
			hit_se = wp.hit_se;
			if ( !string.IsNullOrEmpty(act_eff) ||
			    !string.IsNullOrEmpty(hit_eff) ||
			    !string.IsNullOrEmpty(attack_se) ||
			    !string.IsNullOrEmpty(hit_se))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Matches on each weapon's model field rather than on the dictionary key; Find's result is
		/// used as a nullable key/value pair, so no match gives false and a match supplies the
		/// fields.
		/// </summary>
		static public bool GetEffectAndSE_Chara( string weapon , out string act_eff , out string hit_eff , out string attack_se , out string hit_se )
		{
			act_eff = hit_eff = attack_se = null;
			hit_se = null;
			var wps = DictionaryUtil.Find ( Global.param.master.mst_character_weapon_list, ( string k , NR_parts_mst_character_weapon v ) => {
				return v.model == weapon;
			} );
			if (!wps.HasValue) {
				return false;
			}
			NR_parts_mst_character_weapon wp = wps.Value.Value;
			act_eff = wp.attack_eff;
			attack_se = wp.attack_se;
			hit_eff = wp.hit_eff;
			hit_se = wp.hit_se;
			if ( !string.IsNullOrEmpty(act_eff) ||
			    !string.IsNullOrEmpty(hit_eff) ||
			    !string.IsNullOrEmpty(attack_se) ||
			    !string.IsNullOrEmpty(hit_se))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// A null part falls back to the master part "TW_99999", fetched with the second argument
		/// true; otherwise the part's own master_data is used, and a null record gives false.
		/// </summary>
		static public bool GetEffectAndSE_Tank( NR_parts_user_tank_parts weapon , out string act_eff , out string hit_eff , out string attack_se , out string hit_se )
		{
			act_eff = hit_eff = attack_se = null;
			hit_se = null;
			NR_parts_mst_tank_parts wp = null;
			if (weapon == null) {
				wp = Global.param.master.GetMstTankPartsData ( "TW_99999", true );
			} else {
				wp = weapon.master_data;
			}
			if( wp == null ){
				return false;
			}
			act_eff = wp.attack_eff;
			attack_se = wp.attack_se;
			hit_eff = wp.hit_eff;
			hit_se = wp.hit_se;
			if ( !string.IsNullOrEmpty(act_eff) ||
			    !string.IsNullOrEmpty(hit_eff) ||
			    !string.IsNullOrEmpty(attack_se) ||
			    !string.IsNullOrEmpty(hit_se))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns false at once for a null or empty name, then performs the same model-name search
		/// over mst_character_weapon_list as the string overload of GetEffectAndSE_Chara.
		/// </summary>
		static public bool GetEffectAndSE_Tank( string weapon , out string act_eff , out string hit_eff , out string attack_se , out string hit_se )
		{
			act_eff = hit_eff = attack_se = null;
			hit_se = null;
			if( string.IsNullOrEmpty(weapon) ){
				return false;
			}
			var wps = DictionaryUtil.Find ( Global.param.master.mst_character_weapon_list, ( string k , NR_parts_mst_character_weapon v ) => {
				return v.model == weapon;
			} );
			if (!wps.HasValue) {
				return false;
			}
			NR_parts_mst_character_weapon wp = wps.Value.Value;
			act_eff = wp.attack_eff;
			attack_se = wp.attack_se;
			hit_eff = wp.hit_eff;
			hit_se = wp.hit_se;
			if ( !string.IsNullOrEmpty(act_eff) ||
			    !string.IsNullOrEmpty(hit_eff) ||
			    !string.IsNullOrEmpty(attack_se) ||
			    !string.IsNullOrEmpty(hit_se))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// A missing shell record gives false; otherwise the result is true if any of the four
		/// attack/hit fields is non-empty.
		/// </summary>
		static public bool GetEffectAndSE_TankShell( string tank_shell_id , out string act_eff , out string hit_eff , out string attack_se , out string hit_se )
		{
			act_eff = hit_eff = attack_se = null;
			hit_se = null;
			var ts = Global.param.master.GetMstTankShellData ( tank_shell_id, false );
			if ( ts == null) {
				return false;
			}
			act_eff = ts.attack_eff;
			attack_se = ts.attack_se;
			hit_eff = ts.hit_eff;
			hit_se = ts.hit_se;
			if ( !string.IsNullOrEmpty(act_eff) ||
			    !string.IsNullOrEmpty(hit_eff) ||
			    !string.IsNullOrEmpty(attack_se) ||
			    !string.IsNullOrEmpty(hit_se))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Plays with end frame 0 and sets m_uiLayer from bUILayer. When the manager returns null,
		/// or an entry whose m_obj is null, nothing plays and that value is returned as is.
		/// </summary>
		static public EffectPlayBase Play( string name , UnityEngine.Vector3 pos , bool bUILayer = false ) {
			var ep = Effect3DAPI.m_manager.GetEffectPlay ( name );
			if ( null != ep ) {
				if( null != ep.m_obj ) {
					ep.m_uiLayer = bUILayer;
					var go = ep.m_obj;
					// Reuses a Control already on the effect object or adds one; that component is
					// what PLAY receives.
					var c = go.GetComponent<Control> ();
					if( null == c ) {
						c = go.AddComponent<Control> ();
					}
					go.transform.position = pos;
					ep.PLAY ( c , null , 0 );
				}
			}
			return ep;
		}
		/// <summary>
		/// Forwards endFlame to PLAY but leaves m_uiLayer as it already was on the returned entry.
		/// </summary>
		static public EffectPlayBase Play( string name , UnityEngine.Vector3 pos , float endFlame ){
			var ep = Effect3DAPI.m_manager.GetEffectPlay ( name );
			if ( null != ep ) {
				if( null != ep.m_obj ) {
					var go = ep.m_obj;
					var c = go.GetComponent<Control> ();
					if( null == c ) {
						c = go.AddComponent<Control> ();
					}
					go.transform.position = pos;
					ep.PLAY ( c , null , endFlame );
				}
			}
			return ep;
		}
	
		/// <summary>
		/// Also applies the rotation and passes the optional target point to PLAY, with end frame
		/// 0.
		/// </summary>
		static public EffectPlayBase Play( string name , UnityEngine.Vector3 pos , UnityEngine.Quaternion lookAt , Vector3 ? terget = null ) {
			var ep = Effect3DAPI.m_manager.GetEffectPlay ( name );
			if ( null != ep ) {
				if( null != ep.m_obj ) {
					var go = ep.m_obj;
					var c = go.GetComponent<Control> ();
					if( null == c ) {
						c = go.AddComponent<Control> ();
					}
					go.transform.position = pos;
					go.transform.rotation = lookAt;
					ep.PLAY ( c , terget , 0 );
				}
			}
			return ep;
		}
		/// <summary>
		/// Applies the rotation and forwards endFlame, with no target point.
		/// </summary>
		static public EffectPlayBase Play( string name , UnityEngine.Vector3 pos , UnityEngine.Quaternion lookAt , float endFlame=0 ){
			var ep = Effect3DAPI.m_manager.GetEffectPlay ( name );
			if ( null != ep ) {
				if( null != ep.m_obj ) {
					var go = ep.m_obj;
					var c = go.GetComponent<Control> ();
					if( null == c ) {
						c = go.AddComponent<Control> ();
					}
					go.transform.position = pos;
					go.transform.rotation = lookAt;
					ep.PLAY ( c , null , endFlame );
				}
			}
			return ep;
		}
		/// <summary>
		/// Parents the effect object to pos and copies pos's world position and rotation, so it
		/// moves with that transform afterwards.
		/// </summary>
		static public EffectPlayBase Play( string name , Transform pos , UnityEngine.Quaternion lookAt , float endFlame=0 ){
			var ep = Effect3DAPI.m_manager.GetEffectPlay ( name );
			if ( null != ep ) {
				if( null != ep.m_obj ) {
					var go = ep.m_obj;
					var c = go.GetComponent<Control> ();
					if( null == c ) {
						c = go.AddComponent<Control> ();
					}
					go.transform.parent = pos.transform;
					go.transform.position = pos.position;
					go.transform.rotation = pos.rotation;
					ep.PLAY ( c , null , endFlame );
				}
			}
			return ep;
		}

	}

	/// <summary>
	/// Empty component that Play adds to an effect object when missing and hands to
	/// EffectPlayBase.PLAY.
	/// </summary>
	public class Control : MonoBehaviour {
	}
}
