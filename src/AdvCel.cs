/*
 * Shows a background clip and a character on the UniSwf root layer, and makes the character blink
 * at random intervals. Create builds the background and an empty character container, and the
 * other public methods use those fields, so Create must run first. SetChara loads a character clip
 * into the container and starts a timer tween whose completion calls onBlink. onBlink shows a
 * weighted random blink frame and starts the timer again, which keeps the loop running. Destroy
 * removes the clips and the character's tweens.
 */
using UnityEngine;
using System;
using pumpkin.display;
using pumpkin.tweener;
using pumpkin.swf;

public class AdvCel
{
	static readonly float BLINK_TIME_MIN = 2.5f;
	static readonly float BLINK_TIME_MAX = 5.5f;
	private pumpkin.display.Sprite m_chara_base;
	private MovieClip m_chara;
	private MovieClip m_bg;

	public AdvCel()
	{
	}

	public void Create()
	{
		// 背景
		m_bg = new MovieClip( "Data/Swf/99_resouse/s_mc_bg.swf", "s_mc_bg" );
		UniSwf.layer.root.addChild( m_bg );

		// キャラクター
		m_chara_base = new pumpkin.display.Sprite();
		UniSwf.layer.root.addChild( m_chara_base );
		UniSwf.FitHeaderMovieClip( m_chara_base );

		// The background starts hidden until the caller shows it.
		ShowBg( false );
	}

	public void Destroy()
	{
		if( m_bg != null ){
			UniSwf.layer.root.removeChild( m_bg );
			m_bg = null;
		}

		// キャラクター削除
		if( m_chara != null ){
			m_chara_base.removeChild( m_chara );
			MovieClip mc = m_chara.getChildByPath<MovieClip>( "m_mc_char" );
			mc.removeTweens();
			m_chara = null;
		}

		if( m_chara_base != null ){
			UniSwf.layer.root.removeChild( m_chara_base );
			m_chara_base = null;
		}
	}

	public void SetChara( string name )
	{
		if( m_chara != null ){
			m_chara_base.removeChild( m_chara );
			// The old character's swf is unloaded and its tweens are removed before the new one is
			// loaded, so no pending blink callback from the old clip is left.
			MovieClipPlayer.unloadSwf( m_chara.swfUri.swf );
			MovieClip mc3 = m_chara.getChildByPath<MovieClip>( "m_mc_char" );
			mc3.removeTweens();
			m_chara = null;
		}
		m_chara = new MovieClip( "Data/Swf/99_resouse/" + name + ".swf", name );
		m_chara_base.addChild( m_chara );

		MovieClip mc = m_chara.getChildByPath<MovieClip>( "m_mc_char" );
		mc.gotoAndStop( "normal" );
		// The "time" tween serves only as a timer: Random.Range on floats gives a delay between
		// 2.5 and 5.5 inclusive, and OnComplete then runs onBlink.
		mc.addTween( "time", UnityEngine.Random.Range( BLINK_TIME_MIN, BLINK_TIME_MAX ) ).OnComplete( onBlink );
	}

	public void SetBg( string name )
	{
		MovieClip mc = m_bg.getChildByPath<MovieClip>( "m_mc_bg" );
		UniSwf.ExchangeImage( mc, "Data/Swf/99_resouse/bg/" + name, 0, 0 );
	}

	public void ShowChara( bool f )
	{
		if( f ){
			m_chara_base.visible = true;
		}else{
			m_chara_base.visible = false;
		}
	}

	public bool IsMove()
	{
		return false;
	}

	public void ShowBg( bool f )
	{
		m_bg.visible = f;
	}

	void onBlink()
	{
		// 重み付きのランダムで瞬きのフレームを選ぶ
		object[,] blink_list = new object[ ,] {
			{ "02", 6 },
			{ "03", 3 },
			{ "04", 1 },
		};
		int total = 0;
		int i = 0;
		for( i = 0; i < blink_list.GetLength( 0 ); i++ ){
			total += (int)blink_list[ i, 1 ];
		}

		string frame = (string)blink_list[ 0, 0 ];
		// The weights add up to 10, and the integer Random.Range excludes its upper bound, so rand
		// is 0 to 9. With offset at 10, "02" is chosen when 6 >= 10-rand, which is rand 4 to 9.
		// Otherwise offset becomes 4, and "03" is chosen for rand 1 to 3. Otherwise offset becomes
		// 1, and "04" is chosen for rand 0. That gives a 6:3:1 split.
		int rand = UnityEngine.Random.Range( 0, total );
		int offset = total;
		for( i = 0; i < blink_list.GetLength( 0 ); i++ ){
			int ratio = (int)blink_list[ i, 1 ];
			if( ratio >= offset - rand ){
				frame = (string)blink_list[ i, 0 ];
				break;
			}
			offset -= ratio;
		}

		MovieClip mc = m_chara.getChildByPath<MovieClip>( "m_mc_char" );
		mc.gotoAndStop( frame );

		// テキストアニメ追従
		for( int j = 0; j < mc.numChildren; j++ ){
			DisplayObject item = mc.getChildAt( j );
			if( item is MovieClip ){
				MovieClip mc2 = (MovieClip)item;
				mc2.gotoAndPlay( 1 );
			}
		}

		mc.addTween( "time", UnityEngine.Random.Range( BLINK_TIME_MIN, BLINK_TIME_MAX ) ).OnComplete( onBlink );
	}
}
