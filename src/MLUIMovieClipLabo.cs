/*
 * Plays the lab revive or repair animation from the "08_labo" asset bundle. Play hides any current
 * clip, loads the named one, starts it at frame 1 with matching sound and voice, and enables a
 * click collider. A click while the clip plays jumps to the frame before FLASH_FRAME. The frame
 * script at FLASH_FRAME disables the collider and plays a sound. The other methods act only after
 * loading completes; before that they do nothing or return false.
 */
using UnityEngine;
using pumpkin.events;
using pumpkin.display;
using pumpkin.swf;
using UniLinq;

public class MLUIMovieClipLabo : MonoBehaviour 
{
	public const string REVIEVE = "s_mc_labo_resurrection";
	public const string REPAIR = "s_mc_labo_repair";
	public const string LB_LOOP    = "loop";//loop
	public UIMovieClipBehaviour		m_mcb;
	public BoxCollider2D collider;
	/// <summary>
	/// The frame with the flash sound, where the collider is disabled. OnClick jumps to the frame
	/// just before it.
	/// </summary>
	int FLASH_FRAME = 85; 
	
	public bool IsLoading{get{return !m_mcb.isLoadingComplete;}}
	public void Start()
	{
		// Clicks are off until a clip has loaded and started.
		collider.enabled = false;
	}
	
	public void Play(string filename)
	{
		// Hides the previous clip first. Before the first load completes, this does nothing.
		Hide();
		m_mcb.LoadFromAssetBundle("08_labo", filename, () => {
			m_mcb.Play();
			m_mcb.movieClipBehaviour.movieClip.gotoAndPlay(1);

			if(filename == REVIEVE){
				AudioManager.PlaySE("se_079");
				AudioManager.PlayVoice("10010_0021", true);
			}else if(filename == REPAIR){
				AudioManager.PlaySE("se_099");
				string[] names = new string[]{"10010_0028", "10010_0029"};
				// Repair picks one of two voice lines at random.
				AudioManager.PlayVoice(names.RandomElement(), true);
			}
			
			//クリック検出enable
			collider.enabled = true;
			MovieClipPlayer movieclip = m_mcb.movieClipBehaviour.movieClip;
			// The frame script disables the collider and plays the flash sound when the clip
			// reaches FLASH_FRAME.
			movieclip.addFrameScript(FLASH_FRAME, (CEvent e) => 
			{
				collider.enabled = false;
				//シャキーン音
				AudioManager.PlaySE("se_105");
			});
		});
	}
	void OnClick()
	{
		if(IsPlay())
		{
			// With FLASH_FRAME 85, a click at frame 30 jumps to 84. A click at frame 84 or later
			// changes nothing.
			int lastFrame = FLASH_FRAME - 1;
			if(m_mcb.movieClipBehaviour.movieClip.currentFrame < lastFrame)
			{
				m_mcb.movieClipBehaviour.movieClip.currentFrame = lastFrame;
				collider.enabled = false;
			}
		}
	}
	public void GotoAndPlay(string label)
	{
		if(m_mcb.isLoadingComplete)
		{
			m_mcb.movieClipBehaviour.movieClip.gotoAndPlay(label);
		}
	}
	
	public bool IsCurrentLabel(string label)
	{
		return m_mcb.isLoadingComplete && m_mcb.movieClipBehaviour.movieClip.currentLabel == label; 
	}
	
	public void Stop()
	{
		if(m_mcb.isLoadingComplete)
		{
			m_mcb.movieClipBehaviour.movieClip.stop();
		}
	}
	
	public bool IsPlay()
	{
		return m_mcb.isLoadingComplete && m_mcb.movieClipBehaviour.movieClip.isPlaying; 
	}
	
	public bool IsShow()
	{
		return m_mcb.isLoadingComplete && m_mcb.movieClipBehaviour.movieClip.visible;
	}
	
	public void Show()
	{
		if(m_mcb.isLoadingComplete)
		{
			m_mcb.movieClipBehaviour.movieClip.visible = true;
		}
	}
	
	public void Hide()
	{
		if(m_mcb.isLoadingComplete)
		{
			m_mcb.movieClipBehaviour.movieClip.visible = false;
		}
	}
}
