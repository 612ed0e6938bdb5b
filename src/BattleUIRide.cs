/*
 * Drives the footer buttons for getting a character into or out of its tank, with one pair for the
 * left side and one for the right. Create wraps the four clips and tags each as RIDE_ON or
 * RIDE_OFF, so the handler given to OnClickEvent can tell which was pressed. UpdateParam and Mode
 * decide which single button shows, and any click locks all four for 0.8 seconds.
 */
using UnityEngine;
using pumpkin;
using pumpkin.display;
using pumpkin.events;
using pumpkin.geom;
using pumpkin.text;
using pumpkin.tween;

public class BattleUIRide
{
    public enum MODE
    {
        NONE,

        LEFT,
        RIGHT,
    };

    public const string RIDE_ON = "ride_on";
    public const string RIDE_OFF = "ride_off";

    const int BTN_LEFT = 0;
    const int BTN_RIGHT = 1;
    const int BTN_MAX = 2;

    ButtonUIWrap[] m_btn_on;
    ButtonUIWrap[] m_btn_off;

    System.Action<ButtonUIWrap> action;

    public void OnClickEvent(System.Action<ButtonUIWrap> action)
    {
        this.action = action;
    }

    public void Create(MovieClip root_mc)
    {
        string[] l_btn_name = { "m_bt_gettinOn_left", "m_bt_gettinOn_right" };
        string[] r_btn_name = { "m_bt_gettinOff_left", "m_bt_gettinOff_right"};

        m_btn_on = new ButtonUIWrap[BTN_MAX];
        m_btn_off = new ButtonUIWrap[BTN_MAX];

        for (int i = 0; i < BTN_MAX; ++i)
        {
            MovieClip mc_l = root_mc.getChildByPath<MovieClip>("m_mc_battle_footer/" + l_btn_name[i]);
            MovieClip mc_r = root_mc.getChildByPath<MovieClip>("m_mc_battle_footer/" + r_btn_name[i]);

            m_btn_on[i] = new ButtonUIWrap();
            m_btn_off[i] = new ButtonUIWrap();

            m_btn_on[i].Init(mc_l, false);
            m_btn_off[i].Init(mc_r, false);

            m_btn_on[i].OnClickEvent(onClick);
            m_btn_off[i].OnClickEvent(onClick);

            // The shared onClick tells buttons apart only through these names.
            m_btn_on[i].name = RIDE_ON;
            m_btn_off[i].name = RIDE_OFF;
        }

        // Starts with every button hidden.
        Mode(MODE.NONE, true);
    }

    public void UpdateParam(UIBattleCharacterParam chara_param)
    {
        // A null character gives no tank, so all buttons hide. A button shows only for a tank with
        // m_sp above 0: ride-on when the character is not riding, ride-off when it is.
        UIBattleTankParam tank_param = chara_param == null ? null : chara_param.m_tank_param;

        //タンクがいなかったらだめ
        if ( tank_param != null && tank_param.m_sp > 0 )
        {
            MODE mode = chara_param.m_side == UIBattleCharacterParam.SIDE.LEFT ? MODE.LEFT : MODE.RIGHT;            
            Mode(mode, !chara_param.m_is_ride);
        }
        else
        {
            Mode(MODE.NONE, false);
        }
    }

    public void Mode(MODE mode, bool ride_on)
    {
        // All four are hidden first, so MODE.NONE leaves none visible and the chosen side shows
        // exactly one.
        for (int i = 0; i < BTN_MAX; ++i)
        {
            m_btn_on[i].instance.visible = false;
            m_btn_off[i].instance.visible = false;
        }

        if (mode == MODE.LEFT )
        {
            m_btn_on[BTN_LEFT].instance.visible = ride_on;
            m_btn_off[BTN_LEFT].instance.visible = !ride_on;
            
        }
        else if( mode == MODE.RIGHT)
        {
            m_btn_on[BTN_RIGHT].instance.visible = ride_on;
            m_btn_off[BTN_RIGHT].instance.visible = !ride_on;
        }
    }

    private void onClick(ButtonUIWrap button)
    {
        if (action != null)
        {
            action(button);
        }

        //0.8秒間操作無効
        m_btn_on[BTN_LEFT].instance.addTween("time", 0.8f)
            .OnComplete(onClickEnd);

        // The tween on the left ride-on clip serves only as a 0.8-second timer whose completion
        // re-enables every button through onClickEnd.
        enableButton(false);
    }

    private void onClickEnd()
    {
        enableButton(true);
    }

    /// <summary>
    /// Sets only the wrappers' enable flag, leaving visibility and tint alone.
    /// </summary>
    private void enableButton(bool f)
    {
        for (int i = 0; i < BTN_MAX; ++i)
        {
            m_btn_on[i].enable = f;
            m_btn_off[i].enable = f;
        }
    }

    /// <summary>
    /// Unlike enableButton, this changes the clips themselves, switching mouse input and a grey
    /// tint, and the 0.8-second timer does not undo it.
    /// </summary>
    public void SetEnable(bool f)
    {
        for (int i = 0; i < BTN_MAX; ++i)
        {
            m_btn_on[i].instance.mouseEnabled = f;
            m_btn_off[i].instance.mouseEnabled = f;

            m_btn_on[i].instance.colorTransform = f ? Color.white : Color.gray;
            m_btn_off[i].instance.colorTransform = f ? Color.white : Color.gray;
        }
    }

};
