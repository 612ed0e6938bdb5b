/*
 * Shows an animated target marker on a SWF display layer at a Unity screen position. Load must run
 * first to create the marker clip, then Init pulls out its inner m_mc_target clip and stores the
 * layer. CreateMark attaches that inner clip to the layer and restarts it, and Erase detaches it.
 * Update writes any alpha below 1 onto the clip each frame, and once the clip reaches its final
 * frame it jumps back to the "loop" label.
 */
using pumpkin.display;
using UnityEngine;

public class BattleSwfTargetMark : MonoBehaviour
{
    private DisplayObjectContainer m_layer;

    private MovieClip m_s_mc_targetMark;
    private MovieClip m_mc_target;

    private bool m_bVisible;
    /// <summary>
    /// Starts at 1 so Update leaves the clip's own alpha alone until SetAlpha lowers it.
    /// </summary>
    private float m_alpha = 1.0f;

    public bool visible
    {
        get { return m_bVisible; }
    }

    public void Load()
    {
        m_s_mc_targetMark = MovieClipFactory.GetInstance().GetMovieClipNewInstance("Data/Swf/06_battle/parts/s_mc_targetMark.swf","s_mc_targetMark");
    }

    public void Init(DisplayObjectContainer i_layer)
    {
        // Only this child is ever added to the layer, moved and faded; the outer clip from Load is
        // not.
        m_mc_target = m_s_mc_targetMark.getChildByPath("m_mc_target") as MovieClip;
        AppUtility.Assert(m_mc_target != null, "m_mc_targetがない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);

        m_layer = i_layer;
    }

    public void CreateMark(Vector3 i_pos)
    {
        AppUtility.Assert(m_layer != null,"m_layerがnull", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
        m_layer.addChild(m_mc_target);
        m_bVisible = true;
        // Restarting at frame 0 replays the animation from its start each time a mark is created.
        m_mc_target.gotoAndPlay(0);
        SetPosition(i_pos);
    }

    public void SetPosition(Vector3 i_screen_pos)
    {
        Vector2 pos = UniSwf.ConvertCoordinateUnityToUniSwf(UniSwf.instance.stage,i_screen_pos);
        m_mc_target.x = pos.x;
        m_mc_target.y = pos.y;
    }

    public void Erase()
    {
        m_bVisible = false;
        // The clip stays loaded, so a later CreateMark can attach it again.
        m_layer.removeChild(m_mc_target);
    }

    public void SetAlpha(float i_alpha)
    {
        // Clamps to 0..1. Values below 1 are only stored here and take effect on the next Update.
        // Because Update stops writing once alpha is 1, reaching 1 is written to the clip at once:
        // 1.5 becomes 1 and the clip alpha is set to 1 immediately, while -0.2 becomes 0 and is
        // applied on the next frame.
        m_alpha = i_alpha;
        if(m_alpha < 0.0f)
        {
            m_alpha = 0.0f;
        }
        if(m_alpha >= 1.0f)
        {
            m_alpha = 1.0f;
            m_mc_target.alpha = 1.0f;
        }
    }


    void Start()
    {
    }

    void Update()
    {
        if(m_alpha < 1.0f)
        {
            m_mc_target.alpha = m_alpha;
        }

        // After the last frame, playback jumps to the "loop" label instead of stopping at the end.
        if(m_mc_target.currentFrame >= m_mc_target.getTotalFrames())
        {
            m_mc_target.gotoAndPlay("loop");
        }
    }
}
