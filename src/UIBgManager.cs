/*
 * Cross-fades full-screen backgrounds between two textures whose alpha marks their role: 1 is
 * showing and 0 is free. DisplayBg puts the new material on the free texture behind the showing
 * one, then plays the showing one's TweenAlpha. OnAnimFinish, meant to run when that tween ends,
 * runs the pending end callback and raises the now-visible texture to the top depth. When nothing
 * is showing, the first texture is set directly and OnAnimFinish runs at once.
 */
using UnityEngine;
using System;

public class UIBgManager : MonoBehaviour
{
    /// <summary>
    /// Each kind's integer value is its index into MatList, so the order has to match that list.
    /// </summary>
    public enum BgKind
    {
        bg00_common01,
        bg00_statusHuman01,
        bg00_statusTank01,
        bg01_keyVisual01,
        bg02_mypage01,
        bg02_mypage02,
        bg05_vendor01,
        bg08_labo01,
        bg10_garage01,
        bg11_bar01,
        bg11_salon01,
        bg13_hunterOffice01,
        bg14_shop01,
        bg14_trader01,
        bg14_trader02,
        bg14_trader03,
        bg15_metalKuji01,
        bg15_metalShop01,
        bg17_opening01,
        bg02_mypage03,
    }
    public LoadTextureToMaterial m_LoadTextureToMaterial;
    public UITexture m_TexBg01;
    public UITexture m_TexBg02;

    private static readonly string BG_PREFAB_FILE = "Prefabs/Common/NGUI/LoadTextureBG";

    private Action m_EndAction;
    private readonly int TOP_DEPTH = 3;
    private readonly int BACK_DEPTH = 2;
    private void Awake()
    {
        if(null == m_LoadTextureToMaterial)
        {
            // Falls back to the prefab's component when none is assigned in the inspector.
            m_LoadTextureToMaterial = Resources.Load<GameObject>(BG_PREFAB_FILE).GetComponent<LoadTextureToMaterial>();
        }
        m_TexBg01.alpha = 0;
        m_TexBg02.alpha = 0;
    }

    /*セットして画面トランジションの呼び出し*/
    public void DisplayBg(BgKind i_BgKind,Action i_EndCallBack = null)
    {
        // Only one end callback is held, so a second call before the fade ends replaces it.
        m_EndAction = i_EndCallBack;

        UITexture activeBg = _getActiveBg();
        if(null == activeBg)
        {
            m_TexBg01.alpha = 1;
            m_TexBg01.material = _getMaterial(i_BgKind);
            OnAnimFinish();
            return;
        }
        UITexture unactiveBg = _getUnactiveBg();
        // The new background sits behind at depth 2 while the showing one, at depth 3, fades above
        // it.
        unactiveBg.depth = BACK_DEPTH;
        unactiveBg.alpha = 1;
        unactiveBg.material = _getMaterial(i_BgKind);
        _playTween(activeBg);
    }
    public void InvalidBg()
    {
        m_TexBg01.alpha = 0;
        m_TexBg02.alpha = 0;
    }
    private void _playTween(UITexture i_Bg)
    {
        // Resets the factor to 0 so the fade replays from its start each time.
        i_Bg.GetComponent<TweenAlpha>().tweenFactor = 0f;
        i_Bg.GetComponent<TweenAlpha>().PlayForward();
    }

    private UITexture _getActiveBg()
    {
        // m_TexBg01 is returned when both are at full alpha.
        if(1f <= m_TexBg01.alpha)
        {
            return m_TexBg01;
        }
        if(1f <= m_TexBg02.alpha)
        {
            return m_TexBg02;
        }
        return null;
    }
    private UITexture _getUnactiveBg()
    {
        // Both hidden gives null; DisplayBg handles that case before calling this.
        if(0f >= m_TexBg01.alpha && 0f >= m_TexBg02.alpha)
        {
            return null;
        }
        if(0f >= m_TexBg01.alpha)
        {
            return m_TexBg01;
        }
        if(0f >= m_TexBg02.alpha)
        {
            return m_TexBg02;
        }
        // Returns null when neither texture is fully hidden, such as while a fade is still
        // running.
        return null;
    }

    /// <summary>
    /// Also called directly by DisplayBg for the first background, with no tween.
    /// </summary>
    public void OnAnimFinish()
    {
        if(null != m_EndAction)
        {
            m_EndAction();
            m_EndAction = null;
        }
        // Raises the texture still at full alpha to the top, ready to fade over the next one.
        UITexture activeBg = _getActiveBg();
        if(null != activeBg)
        {
            activeBg.depth = TOP_DEPTH;
        }
    }

    private Material _getMaterial(BgKind i_BgKind)
    {
        // Casts the kind to its list index with no bounds check.
        return m_LoadTextureToMaterial.MatList[(int)i_BgKind];
    }
}
