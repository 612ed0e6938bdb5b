/*
 * Lays out and plays a damage number of up to four digits that follows a damage effect. OnEnable
 * clamps m_num to 9999 and writes each digit, lowest first, into m_ketas with its texture from
 * m_texs. It then centres the used digits using the width m_xsize plus a per-pair kerning space.
 * Finally it hides every renderer and starts play_num, which reveals them from the ones digit
 * upward. ERASE plays the erase animations, and OnDisable hides the digits again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CtrlDamageNum : MonoBehaviour {
	public Battle2.EffectDamageNum m_effDmg;

	/// <summary>
	/// Indexed by digit value.
	/// </summary>
	public Texture2D[] m_texs;
	/// <summary>
	/// Element 0 holds the ones digit, 1 the tens, and so on.
	/// </summary>
	public CtrlDamageNumKeta[] m_ketas;

	[SerializeField] Transform m_renderobj;

	/// <summary>
	/// Number of digits actually shown, set in OnEnable.
	/// </summary>
	int m_keta;

	#region パラメータ
	public float m_xsize;
	public int m_num;
	public float m_numTiming;

	public float m_space;

	[Serializable]
	public class KERNINGITEM {
		public int a;
		public int b;
		public float space;
	}

	public KERNINGITEM[] m_kernings;
	#endregion

	void Awake() {
		if ( m_renderobj == null )
			m_renderobj = transform.GetChild( 0 );
	}

	// Use this for initialization
	void Start () {
	}


	void OnEnable() {
		if ( m_renderobj == null ) return;
		m_renderobj.transform.localPosition = Vector3.zero;


		int _num = m_num;
		if ( _num > 9999 )
			_num = 9999;

		if ( m_ketas == null || m_ketas.Length < 4 )
			return;

		Array.ForEach( m_ketas, k => k.gameObject.SetActive( false ) );

		// 305 gives m_ketas[0]=5, [1]=0, [2]=3 and m_keta=3; zero gives a single 0. The 9999 cap
		// stops the loop by i=3.
		for ( var i = 0; i <= 4; i++ )
		{
			var n = _num % 10;
			m_ketas[i].num = n;
			m_ketas[i].renderer.material.SetTexture( "_MainTex", m_texs[n] );
			m_ketas[i].gameObject.SetActive( true );
			_num /= 10;
			m_keta = i + 1;

			if ( _num == 0 )
				break;
		}

		//--------------------------------------------------------
		//--------------------------------------------------------
		if ( m_keta == 1 )
		{
			m_ketas[0].transform.localPosition = Vector3.zero;
		}
		else
		{
			// Maps position j, counted from the left, to the digit array, so j=0 is the highest
			// digit.
			Func<int, CtrlDamageNumKeta> getKeta = j =>
			{
                var i = m_keta - j - 1;
                return !ArrayUtil.IsValidIndex(m_ketas, i) ? null : m_ketas[i];
            };

			//数字の幅
			var keta = m_xsize;

			//基準点
			var org = m_xsize / 2f;

			//カーニングを参照したスペースを求める
			Func<int, int, float> ker = ( a, b ) => {
				var i = Array.Find( m_kernings, k => k.a == a && k.b == b );
				return i == null ? m_space : i.space;
			};

			//基準点を追加した座標
			List<float> poslist = new List<float>();

			//ダメージ表示の幅
			float wide = 0f;

			//直前参照用ラムダ
			Func<float> last = ( ) => {
				return poslist.Count <= 0 ? -1f : poslist[ poslist.Count - 1 ];
			};

			//初期化
			for ( var i = 0; i < m_keta; i++ )
			{
				if ( i == 0 )
				{
					poslist.Add( org );
				}
				else
				{
					var a = getKeta( i - 1 ).num;
					var b = getKeta( i ).num;
					var o = ker( a, b );
					// With m_xsize 1, m_space 0.1 and no kerning, three digits give 0.5, 1.6 and
					// 2.7, wide 3.2 and centre -1.6, which places them at -1.1, 0 and 1.1.
					var n = last() + keta + o;
					poslist.Add( n );
				}

				wide = last() + org;
			}

			//初期座標
			var center = Vector3.left * (wide / 2);



			//座標登録
			for ( var i = 0; i < m_keta; i++ )
			{
				var spr = getKeta( i );
				var tx  = poslist[ i ];

				spr.transform.localPosition = center + Vector3.right * tx;
			}
		}

		// Renderers start hidden so play_num can reveal them in turn.
		Array.ForEach( m_ketas, g => g.renderer.enabled = false );
		StartCoroutine(play_num());
	}

	System.Collections.IEnumerator play_num() 
	{
		for(int i=0; i<m_keta; ++i) 
		{
			m_ketas[i].renderer.enabled = true;

			var anim    = m_ketas[ i ].animation;
			var damanim = anim[ "damageNum" ];
			damanim.normalizedTime = 0.0f;
			anim.Play( "damageNum" );
			// Each next digit waits m_numTiming times the clip length.
			yield return new WaitForSeconds(damanim.length * m_numTiming);
		}
	}

	[ContextMenu("ERASE")]
	public void ERASE() 
	{
		if(m_renderobj == null) 
		{
			return;
		}

		m_renderobj.animation.Play("damageNum_EraseMove");
		for(int i=0; i<m_renderobj.childCount; ++i) 
		{
			m_renderobj.GetChild(i).animation.Play("damageNum_Erase");
		}
	}

	// Update is called once per frame
	void LateUpdate () {
		if (m_effDmg != null)
		{
			// Follows the effect's position plus its offset every frame.
			transform.position = new Vector3(m_effDmg.m_x + m_effDmg.m_dx, m_effDmg.m_y + m_effDmg.m_dy, 0f);
		}
	}



	void OnDisable()
	{
		// Same guard as OnEnable.
		if ( m_ketas == null || m_ketas.Length < 4 )
			return;

		Array.ForEach( m_ketas, go => go.renderer.enabled = false );
	}
}
