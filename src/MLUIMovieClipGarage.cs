/*
 * Wraps a UIMovieClipBehaviour for garage effect clips loaded from the 10_garage bundle; the
 * string constants are clip file names and frame labels. Play loads a clip, starts it at a label
 * or frame 1 and runs the start callback once; every other member does nothing or returns false
 * until loading has completed.
 */
using UnityEngine;

public class MLUIMovieClipGarage: MLMonoBehaviour 
{
	public UIMovieClipBehaviour m_mcb;

	public const string DISMANTLE = "s_mc_breakUp";    // 分解状態
	public const string DEVELOP = "s_mc_development";	// 開発
	public const string ENHANCE_NORMAL = "s_mc_synthesis01";	// 強化　白
	public const string ENHANCE_GREAT = "s_mc_synthesis02";		// 強化　素材
	public const string ENHANCE_SKILL = "s_mc_synthesis03";		// 強化スキル
	public const string PORTING = "s_mc_transplanting";	// 継承

	public const string LB_START = "start";
	public const string LB_LOOP  = "loop";
	public const string LB_END   = "end";

	public bool IsLoading
	{
		get
		{
			// True while the behaviour reports its load incomplete, which includes the time before
			// any Play.
			return !m_mcb.isLoadingComplete;
		}
	}

	// エフェクトを流す時は必ずcallBACKを受け取れる状態で
	public void Play (
		string filename , 
		string label ,
		System.Action startCallback)
	{
		// Hides the clip already loaded before the new one loads; before the first load this does
		// nothing.
		Hide ();

		m_mcb.LoadFromAssetBundle ("10_garage", filename, () => {
			m_mcb.Play ();	// ひとまず動かす

			// An empty or null label starts the clip at frame 1.
			if (string.IsNullOrEmpty (label))
			{
				m_mcb.movieClipBehaviour.movieClip.gotoAndPlay (1);
			}
			else
			{
				m_mcb.movieClipBehaviour.movieClip.gotoAndPlay (label);
			}
			
			if (startCallback != null)
			{
				startCallback ();
				startCallback = null;
			}
			
		});
	}
	
	public void GotoAndPlay(
		string label)
	{
		if (!m_mcb.isLoadingComplete)
		{
			return;
		}

		m_mcb.movieClipBehaviour.movieClip.gotoAndPlay (label);
	}

	public bool IsCurrentLabel (string label)
	{
		return m_mcb.isLoadingComplete && m_mcb.movieClipBehaviour.movieClip.currentLabel == label;
	}

	public void Stop()
	{
		if (!m_mcb.isLoadingComplete)
		{
			return;
		}

		m_mcb.movieClipBehaviour.movieClip.stop ();
	}

	public bool IsPlay ()
	{
		return m_mcb.isLoadingComplete && m_mcb.movieClipBehaviour.movieClip.isPlaying;
	}

	public bool IsShow ()
	{
		return m_mcb.isLoadingComplete && m_mcb.movieClipBehaviour.movieClip.visible;
	}

	public void Show ()
	{
		if (!m_mcb.isLoadingComplete)
		{
			return;
		}
		
		m_mcb.movieClipBehaviour.movieClip.visible = true;
	}
	
	public void Hide ()
	{
		if (!m_mcb.isLoadingComplete)
		{
			return;
		}
		
		m_mcb.movieClipBehaviour.movieClip.visible = false;
	}
}
