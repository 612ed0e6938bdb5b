/*
 * Fades the materials of living, visible ground monsters out or back in over configurable times,
 * driven by a small state machine that is ticked every frame. Each public call moves the machine
 * into a fade state unless it is already fading that way or has finished that way. On entry, the
 * fade state re-collects materials from the current round's units. Each later frame moves every
 * model material's _Alpha one step toward the target. Alpha only moves in the direction of the
 * fade, so a material that is already further along is left as it is.
 */
using System.Collections.Generic;
using Battle2;
using UnityEngine;

/// <summary>
/// 地上のモンスターの透過・不透過（前から順にな）
/// </summary>
public class Battle2CameraTranparentObs : MonoBehaviour
{
	//==========================================
	// public
	//==========================================

	public float m_time_for_transparent
	{
		get
		{
			// Read from the camera scenario setting on every access, so the value is taken fresh
			// each frame of a fade.
			return Battle2Util.Get_CameraScenarioSetting().grMonsterTrans_time;
		}
	}

	public float m_time_for_opaque
	{
		get
		{
			return Battle2Util.Get_CameraScenarioSetting().grMonsterOpaq_time;
		}
	}

	public void TranparentAllGroundMonsters()
	{
		// A call made while fading the same way, or after that fade is done, is ignored. A call
		// made during the opposite fade switches to this direction and starts from elapsed 0.
		if ( m_sm == null
			|| m_sm.CheckState( S_DONE_TRANSPARENT )
			|| m_sm.CheckState( S_DO_TRNASPARENT )			
			)
		{
			return;
		}
		m_sm.Goto( S_DO_TRNASPARENT );
	}

	public void OpaqueAllGroundMonsters()
	{
		if ( m_sm == null
			|| m_sm.CheckState( S_DONE_OPAQUE )
			|| m_sm.CheckState( S_DO_OPAQUE )
			)
		{
			return;
		}
		m_sm.Goto( S_DO_OPAQUE );
	}

	//==========================================
	// Unityイベント
	//==========================================
	void Start()
	{
		m_sm = new SimpleStateMachine();
	}

	void Update()
	{
		m_sm.Update();
	}
	
	//==========================================
	// Private
	//==========================================

	List<Material>		m_list;
	SimpleStateMachine	m_sm;
	float				elapsed;

	void S_IDLE( bool bFirst )
	{
	}

	void S_DO_TRNASPARENT( bool bFirst )
	{
		if ( bFirst )
		{
			elapsed = 0.0f;

			_collectMaterials();
			
			// With nothing to fade, the machine returns to idle instead of reaching the done
			// state.
			if ( m_list == null || m_list.Count == 0 )
			{
				m_sm.Goto( S_IDLE );
			}
		}
		else
		{
			// Fraction of the fade that has elapsed, clamped to 0..1. With a 0.5 s fade time and
			// 0.25 s elapsed this is 0.5, which gives an alpha of 0.5.
			float dol = Mathf.Clamp01( elapsed / m_time_for_transparent );
			float alpha_value = 1.0f-dol;
			foreach( Material m in m_list )
			{
				if ( m != null && m.shader != null && m.shader.name.Contains( "Model" ) == false )
				{
					continue;
				}

				float now = m.GetFloat( "_Alpha" );
				// Only lowers alpha, so a material already at 0.3 keeps 0.3 at that step. Shadow
				// circles are never changed.
				if ( now > alpha_value )
				{
					if ( m.name.Contains( "Shadow_circle" ) ) continue;
					m.SetFloat( "_Alpha", alpha_value );
				}
			}
			
			// Advanced after use, so the first fading frame works with elapsed 0.
			elapsed += Time.deltaTime;

			// Clamp01 yields exactly 1.0 once elapsed reaches the fade time, and that ends the
			// fade.
			if ( dol == 1.0f )
			{
				m_sm.Goto( S_DONE_TRANSPARENT );
			}
		}
	}

	void S_DONE_TRANSPARENT( bool bFirst )
	{
		//これ以上できることは無い
	}

	void S_DO_OPAQUE( bool bFirst )
	{
		if ( bFirst )
		{
			elapsed = 0.0f;

			_collectMaterials();
			
			if ( m_list == null || m_list.Count == 0 )
			{
				m_sm.Goto( S_IDLE );
			}
		}
		else
		{
			float dol = Mathf.Clamp01( elapsed / m_time_for_opaque );
			float alpha_value = dol;
			foreach( Material m in m_list )
			{
				if ( m.shader.name.Contains( "Model" ) == false )
				{
					continue;
				}

				//alpha_valueよりすでに小さくかったらもどさない
				float now = m.GetFloat( "_Alpha" );
				// Only raises alpha, mirroring the transparent step.
				if ( now < alpha_value )
				{
					if ( m.name.Contains( "Shadow_circle" ) ) continue;
					m.SetFloat( "_Alpha", alpha_value );
				}
			}
			
			elapsed += Time.deltaTime;

			if ( dol == 1.0f )
			{
				m_sm.Goto( S_DONE_OPAQUE );
			}
		}
	}

	void S_DONE_OPAQUE( bool bFirst )
	{
	}
	
	//列挙し直し
	void _collectMaterials()
	{
		// Without round data, m_list is left as it was and still holds the previous collection.
		if ( Battle2Info.roundData == null || Battle2Info.roundData.units == null )
		{
			return;
		}
		
		//ABのマテリアルが実態なので削除などはできない...
		m_list = new List<Material>();

		Battle2Info.roundData.units.ForEach( ( u ) =>
		{
			//地形の上にいるモンスター
			if ( u.m_alive == Battle2.ALIVEDEAD.ALIVE
				&& u.m_monsterData != null
				&& !u.m_monsterData.bSkyMonster
					&& u.m_monsterData.gobj != null
					&& u.m_monsterData.control.IS_ACTIVE() //表示されているモンスターのみ
				)
			{
				HierarchyUtility.TraverseMaterial( u.m_monsterData.gobj.transform, (Material m) =>
				{
					m_list.Add( m );
				} );
			}
		} );
	}
		
	//==========================================
	// internal
	//==========================================
}
