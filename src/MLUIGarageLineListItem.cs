/*
 * Drives one row of the development or dismantle line list. A Set method records the kind, line
 * number and callback, applies the lock state, and names the row with a letter derived from the
 * line number. It then either shows the vacant text with the start button, or starts a countdown
 * with the check button. Update refreshes the countdown once per second until it reaches zero,
 * then switches the row to the receive button. Each click is forwarded with the line number unless
 * the row is locked.
 */
using UnityEngine;
using System;

public class MLUIGarageLineListItem : MonoBehaviour {

    public enum KIND
    {
        DEVELOP,
        DISMANTLE,
    }

	public enum BTN_TYPE
	{
		RECEIVE=0,
		CHECK,
		DEVELOP,
		DISMANTLE,
		MAX,
	}

	public UIButton m_bt_base;
    public UISprite m_sp_lock;
    public UILabel m_tx_name;
    public UILabel m_tx_time;
	/// <summary>
	/// One button per command, indexed by BTN_TYPE value, so the order in the inspector must match
	/// the enum.
	/// </summary>
	public UIButton[] m_bt_cmd = new UIButton[(int)BTN_TYPE.MAX];

    /// <summary>
    /// Seconds left as last shown; a value of zero or less stops Update from polling.
    /// </summary>
    private long m_remaining_time;
    private long m_end_time;
    private KIND m_kind;
	private int m_line_no;
	/// <summary>
	/// The command whose button is showing, used when the row itself is tapped.
	/// </summary>
	private BTN_TYPE m_show_btn;
	private Action<BTN_TYPE,int> m_action;

    private void Update()
    {
        // Only rows with a running countdown poll the clock.
        if(m_remaining_time>0)
        {
            TimeSpan remaining_time = NRequestTimeUtil.getTimeSpanFromNow(m_end_time);
            // Redraws only when the whole-second count changes, not on every frame.
            if( m_remaining_time != (long)remaining_time.TotalSeconds )
            {
                updateTimer( remaining_time );
            }
        }
    }

	[HideInInspector]
	public void SetDevelop(int line_no, bool is_lock, NR_parts_user_develop user_develop, Action<BTN_TYPE,int> action )
	{
        m_kind = KIND.DEVELOP;
		m_line_no = line_no;

		m_action = action;

		// Reset so a reused row stops counting down if its line is now vacant.
		m_remaining_time = 0;
		setLock( is_lock );

		string s = "A";
		byte[] barray = new byte[0];
		barray = System.Text.Encoding.UTF8.GetBytes(s);
		barray[0] += (byte)line_no;
		string convert = System.Text.Encoding.UTF8.GetString(barray);
		
		m_tx_name.text = "開発ライン" + convert;
		// A missing record or a status of 0 means the line is free.
		if (user_develop == null || user_develop.status == 0)
        {
            m_tx_time.text = "空いています";
            updateButton(BTN_TYPE.DEVELOP);
        }
        else
        {
            updateButton(BTN_TYPE.CHECK);
            DateTime dateTime = NRequestTimeUtil.getDateTimeFromString(user_develop.complete_date);
            // The completion moment becomes the end value that getTimeSpanFromNow measures
            // against.
            long complete_time = NRequestTimeUtil.convertUnixTimeMinutesFromDate(dateTime);
            setTimer(complete_time);
        }
	}

	[HideInInspector]
	public void SetDismantle(int line_no, bool is_lock, NR_parts_user_dismantle user_dismantle, Action<BTN_TYPE,int> action )
	{
        m_kind = KIND.DISMANTLE;
        m_line_no = line_no;

        m_action = action;

        // Same sequence as SetDevelop, with the dismantle texts and the DISMANTLE button.
        m_remaining_time = 0;
        setLock(is_lock);

        string s = "A";
        byte[] barray = new byte[0];
        barray = System.Text.Encoding.UTF8.GetBytes(s);
        barray[0] += (byte)line_no;
        string convert = System.Text.Encoding.UTF8.GetString(barray);

        m_tx_name.text = "分解ライン" + convert;
        if (user_dismantle == null || user_dismantle.status == 0)
        {
            m_tx_time.text = "空いています";
            updateButton(BTN_TYPE.DISMANTLE);
        }
        else
        {
            updateButton(BTN_TYPE.CHECK);
            DateTime dateTime = NRequestTimeUtil.getDateTimeFromString(user_dismantle.complete_date);
            long complete_time = NRequestTimeUtil.convertUnixTimeMinutesFromDate(dateTime);
            setTimer(complete_time);
        }
	}

	public void onClickReceie()
	{
        // A visible lock sprite marks the row as locked and blocks every command.
        if( !m_sp_lock.enabled && m_action != null )
            m_action.Invoke(BTN_TYPE.RECEIVE,m_line_no);
	}
	public void onClickCheck()
	{
        if (!m_sp_lock.enabled && m_action != null )
            m_action.Invoke(BTN_TYPE.CHECK, m_line_no);
    }
    public void onClickDelelop()
	{
        if (!m_sp_lock.enabled && m_action != null)
            m_action.Invoke(BTN_TYPE.DEVELOP, m_line_no);
    }
    public void onClickDismantle()
    {
        if (!m_sp_lock.enabled && m_action != null)
            m_action.Invoke(BTN_TYPE.DISMANTLE, m_line_no);
    }
    /// <summary>
    /// Tapping the row acts like pressing whichever button is showing, and plays the sound only
    /// when the row is unlocked.
    /// </summary>
    public void onClickBase()
    {
        if (!m_sp_lock.enabled)
        {
            if (m_action != null)
                m_action.Invoke(m_show_btn, m_line_no);
            AudioManager.PlaySE("se_001");
        }
    }

    private void setTimer( long end_time )
    {
        m_end_time = end_time;
        TimeSpan timeSpan = NRequestTimeUtil.getTimeSpanFromNow(m_end_time);
        updateTimer( timeSpan );
    }
    private void updateTimer(TimeSpan time_span)
    {
        // Truncated to whole seconds; at zero or below, the row shows the finished text, offers
        // receive, and Update stops polling.
        m_remaining_time = (long)time_span.TotalSeconds;
        if (m_remaining_time <= 0)
        {
            m_tx_time.text = TextGet.GetText(m_kind == KIND.DEVELOP ? StringTableKeys.KEY.develop_line_time_finished : StringTableKeys.KEY.decompose_line_time_finished);
            updateButton(BTN_TYPE.RECEIVE);
        }
        else
        {
            // Hours come from the total, so they can exceed 23: 1 day, 2 h, 5 min and 3 s shows as
            // 26:05:03.
            int hours = (int)Math.Floor(time_span.TotalHours);
            int min = time_span.Minutes;
            int sec = time_span.Seconds;
            m_tx_time.text = String.Format("{0:D2}:{1:D2}:{2:D2}", hours, min, sec);
        }
    }

    private void updateButton( BTN_TYPE type )
    {
        m_show_btn = type;
		for(int i=0; i<m_bt_cmd.Length; ++i)
		{
            // Only the button whose index equals type stays active.
            m_bt_cmd[i].gameObject.SetActive((int)type == i);
		}
    }

    private void setLock(bool is_lock)
    {
        if (is_lock)
        {
            m_bt_base.defaultColor = Color.gray;
            m_bt_base.hover = Color.gray;
            m_bt_base.pressed = Color.gray;
        }
        // The lock sprite's enabled flag also serves as the lock state that the click handlers
        // check.
        m_sp_lock.enabled = is_lock;

        for(int i=0; i<m_bt_cmd.Length; ++i)
        {
            // A locked row also disables every command button.
            m_bt_cmd[i].isEnabled = !is_lock;
        }
    }

}
