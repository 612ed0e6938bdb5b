/*
 * Drives a character movie clip whose setup depends on its kind. LoadEndInit adds a 2D box
 * collider and then prepares clips: operators get a face clip switched by expression labels with
 * its first child as the eye clip, sub-characters get only an eye clip, and silhouettes get
 * neither. Blinking is a self-rescheduling chain: a "time" tween of 2.5 to 5.5 seconds completes
 * into _onBlink, which plays a blink label and starts the next tween. GotoAndPlayFaceLabel and
 * GotoAndPlayEyeLabel both stop running tweens first, but only the face method starts a new one.
 * Clicks reach CharaTouchAction only for operators.
 */
using UnityEngine;
using System;
using pumpkin.display;

// キャラクタークリック可能なコンポーネント
public class UICharaMovieClipBehaviour : UIMovieClipBehaviour
{
	/// <summary>
	/// The numeric value is used as an index into m_Label, so the order must match that array.
	/// </summary>
	public enum ANIM
	{
		Normal = 0,		// 通常
		BlindEye = 1,	// 閉目
		Blink = 2,		// まばたき
		Blink2 = 3,		// まばたき2
		Blink3 = 4		// まばたき3
	}
	
	/// <summary>
	/// The numeric value indexes both m_FaceLabel and m_FaceMCName, so all three must stay in the
	/// same order.
	/// </summary>
	public enum ANIM_FACE
	{
		Normal = 0,		// no
		Shy		,		// sh
		Anger	,		// an
		Sorrow	,		// so
		Happy			// ha
	}

	private Action m_CharaTouchAction = null;

	public System.Action CharaTouchAction
	{
		get { return m_CharaTouchAction; }
		set { m_CharaTouchAction = value; }
	}

	public string Key
	{
		get { return m_Key; }
	}

	public Collider2D m_Colider;
	
	public ANIM m_AnimState;
	public ANIM_FACE m_FaceAnimState;

	/// <summary>
	/// Applied by _ColliderSetting as the box collider's center and size.
	/// </summary>
	readonly Vector2 m_CenterPos = new Vector2( 150f, -442f );
	readonly Vector2 m_Size = new Vector2( 300f, 400f );

	string[] m_FaceLabel = new string[] {	"normal", "shy", "anger", "sorrow", "happy"};
	string[] m_FaceMCName = new string[] {	"m_mc_char_no", "m_mc_char_sh", "m_mc_char_an", "m_mc_char_so", "m_mc_char_ha"};
	/// <summary>
	/// Entries 2 to 4 are the blink labels weighted in _onBlink; entry 0 is the resting label.
	/// </summary>
	string[] m_Label = new string[] { "normal", "01", "02", "03", "04" };

	pumpkin.display.MovieClip m_FaceMovieClip = null;
	pumpkin.display.MovieClip m_EyesMoviClip = null;

	public MLAdvManager.CharaKind m_CharaKind = MLAdvManager.CharaKind.SubCharacter;
	string m_Key = string.Empty;

	/// <summary>
	/// Bounds for the random delay between blinks, passed to the float overload of Random.Range.
	/// </summary>
	const float BLINK_TIME_MIN = 2.5f;
	const float BLINK_TIME_MAX = 5.5f;

	void OnClick()
	{
		// オペレーターじゃなかったら終わり
		if( m_CharaKind != MLAdvManager.CharaKind.Operator )
		{
			return;
		}

		if(m_CharaTouchAction != null)
		{
			m_CharaTouchAction();
		}
		
	}

	/// <summary>
	/// コライダー展開.
	/// </summary>
	void _ColliderSetting()
	{
		BoxCollider2D collider = NGUITools.AddMissingComponent<BoxCollider2D>(gameObject);
		collider.size = new Vector2( m_Size.x, m_Size.y );
		collider.center = new Vector2( m_CenterPos.x, m_CenterPos.y );
	}
	
	/// <summary>
	/// 読み込み(Resources);
	/// </summary>
	/// <param name="linkage"></param>
	/// <param name="complete"></param>
	public void LoadFromResourcesWithKey(string i_Key, string linkage, Action complete = null)
	{
		m_Key = i_Key;
		base.LoadFromResources( linkage, complete );
	}


	/// <summary>
	/// 読み込み(AssetBundle);
	/// </summary>
	/// <param name="folderName"></param>
	/// <param name="symbolName"></param>
	/// <param name="complete"></param>
	public void LoadFromAssetBundleWithKey(string i_Key, string folderName, string symbolName, Action complete = null)
	{
		m_Key = i_Key;
		base.LoadFromAssetBundle( folderName, symbolName, complete );
	}

	/// <summary>
	/// 表情アニメを設定.
	/// </summary>
	public void GotoAndPlayFaceLabel(ANIM_FACE i_FaceAnim)
	{
		// Only operators with a prepared face and eye clip react; other calls are ignored.
		if( m_CharaKind != MLAdvManager.CharaKind.Operator ) return;
		if( m_EyesMoviClip == null || m_FaceMovieClip == null ) return;

		// Must run before m_FaceAnimState changes, because _stopTweens finds the eye clip by the
		// name for the current expression.
		_stopTweens();

		// Choosing the same expression again only restarts the eye clip's first child from frame
		// 0; a new expression jumps the face clip to its label and re-reads child 0 as the eye
		// clip.
		if( m_FaceAnimState == i_FaceAnim ) {
			m_FaceMovieClip.getChildAt<pumpkin.display.MovieClip>( 0 ).gotoAndPlay( 0 );
		} else {
			m_FaceAnimState = i_FaceAnim;
			m_FaceMovieClip.gotoAndPlay( m_FaceLabel[ (int)m_FaceAnimState ] );
			m_EyesMoviClip = m_FaceMovieClip.getChildAt<pumpkin.display.MovieClip>( 0 );
		}

		// Puts the eyes on the resting label before the next blink tween is scheduled.
		_blinkReset( m_FaceLabel[ 0 ] );
		m_EyesMoviClip.addTween( "time", UnityEngine.Random.Range( BLINK_TIME_MIN, BLINK_TIME_MAX ) ).OnComplete( _onBlink );
	}

	public void GotoAndPlayEyeLabel(ANIM i_Anim)
	{
		// Silhouettes and kinds without an eye clip are ignored; sub-characters are accepted.
		if( m_CharaKind == MLAdvManager.CharaKind.Silhouette ) {
			return;
		}
		if( m_EyesMoviClip == null ) return;

		_stopTweens();

		m_AnimState = i_Anim;
		m_EyesMoviClip.gotoAndStop(m_Label[(int)m_AnimState]);
		m_EyesMoviClip.getChildAt<pumpkin.display.MovieClip>( 0 ).gotoAndPlay( 0 );
	}

	public void LoadEndInit( MLAdvManager.CharaKind i_CharaLkind = MLAdvManager.CharaKind.SubCharacter )
	{
		// The same BoxCollider2D is fetched again inside _ColliderSetting, which sets its size and
		// center.
		m_Colider = NGUITools.AddMissingComponent<BoxCollider2D>(gameObject);
		_ColliderSetting();
		m_CharaKind = i_CharaLkind;
		m_AnimState = ANIM.Normal;
		m_FaceAnimState = ANIM_FACE.Normal;

		// A kind other than these three leaves both clip fields as they were.
		if( m_CharaKind == MLAdvManager.CharaKind.Operator ) {
			InitOperator();
		} else if( m_CharaKind == MLAdvManager.CharaKind.SubCharacter ) {
			InitSubCharacter();
		} else if( m_CharaKind == MLAdvManager.CharaKind.Silhouette ) {
			InitSilhouette();
		}
	}

	void InitOperator()
	{
		// Relies on a child at path "m_mc_char"; the face clip starts stopped on the label for the
		// current expression.
		m_FaceMovieClip = movieClipBehaviour.movieClip.getChildByPath<pumpkin.display.MovieClip>( "m_mc_char" );
		m_FaceMovieClip.gotoAndStop( m_FaceLabel[ (int) m_FaceAnimState ] );
		m_EyesMoviClip = m_FaceMovieClip.getChildAt<pumpkin.display.MovieClip>( 0 );

		m_EyesMoviClip.addTween( "time", UnityEngine.Random.Range( BLINK_TIME_MIN, BLINK_TIME_MAX ) ).OnComplete( _onBlink );
	}
	
	void InitSubCharacter()
	{
		m_FaceMovieClip = null;
		m_EyesMoviClip = movieClipBehaviour.movieClip.getChildByPath<pumpkin.display.MovieClip>( "m_mc_char" );

		m_EyesMoviClip.addTween( "time", UnityEngine.Random.Range( BLINK_TIME_MIN, BLINK_TIME_MAX ) ).OnComplete( _onBlink );
	}
	
	void InitSilhouette()
	{
		m_FaceMovieClip = null;
		m_EyesMoviClip = null;
	}
	
	protected override void OnDestroy()
	{
		// Removing tweens stops a pending _onBlink from running after the clips are released.
		if( m_EyesMoviClip != null ) m_EyesMoviClip.removeTweens();
		m_FaceMovieClip = null;
		m_EyesMoviClip = null;
		m_Key = string.Empty;

		base.OnDestroy();
	}

	// 動いているアニメーションを止める
	void _stopTweens()
	{
		pumpkin.display.MovieClip faceMC = movieClipBehaviour.movieClip.getChildByPath<pumpkin.display.MovieClip>( "m_mc_char" );
		if( faceMC != null ) {
			// The eye child is looked up by the name for the current expression, for example
			// "m_mc_char_sh" while Shy.
			pumpkin.display.MovieClip eyeMC = faceMC.getChildByPath<pumpkin.display.MovieClip>( m_FaceMCName[ (int)m_FaceAnimState ] );
			if( eyeMC != null ) {
				eyeMC.removeTweens();
			}
			faceMC.removeTweens();
		}
	}

	// 瞬きアニメ
	void _onBlink()
	{
		// Weights 6, 3 and 1 give a total of 10. The loop picks label "02" when rand is 4 to 9,
		// "03" when rand is 1 to 3, and "04" when rand is 0. For example, with rand = 2 the first
		// check 6 >= 8 fails, val becomes 4, and the second check 3 >= 2 picks "03".
		object[,] blinkTbl = new object[,] {
			{ m_Label[ 2 ], 6 },
			{ m_Label[ 3 ], 3 },
			{ m_Label[ 4 ], 1 },
		};
		int max = 0;
		int i;
		for( i = 0; i < blinkTbl.GetLength( 0 ); i++ ) {
			max += (int)blinkTbl[ i, 1 ];
		}
		string anim = (string)blinkTbl[ 0, 0 ];
		int rand = UnityEngine.Random.Range( 0, max );
		int val = max;
		for( i = 0; i < blinkTbl.GetLength( 0 ); i++ ) {
			int eye_rate = (int)blinkTbl[ i, 1 ];
			if( eye_rate >= val - rand ) {
				anim = (string)blinkTbl[ i, 0 ];
				break;
			}
			val -= eye_rate;
		}

		_blinkReset( anim );
		m_EyesMoviClip.addTween( "time", UnityEngine.Random.Range( BLINK_TIME_MIN, BLINK_TIME_MAX ) ).OnComplete( _onBlink );
	}

	void _blinkReset( string i_label )
	{
		m_EyesMoviClip.gotoAndStop( i_label );

		// After the label jump, every MovieClip child is restarted from frame 1, so the nested eye
		// animation replays.
		for( int i = 0; i < m_EyesMoviClip.numChildren; i++ ) {
			pumpkin.display.DisplayObject eye = m_EyesMoviClip.getChildAt( i );
			if( eye is pumpkin.display.MovieClip ) {
				( ( pumpkin.display.MovieClip )eye ).gotoAndPlay( 1 );
			}
		}
	}
}
