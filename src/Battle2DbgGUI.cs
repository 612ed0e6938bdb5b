/*
 * Debug hook holder. Start publishes the instance in V, and other code reads its flags and calls
 * its logging methods. Every property returns a fixed off value (NONE or false), and Log and
 * LogCam do nothing, so debug behaviour stays disabled.
 */
using System;
using UnityEngine;
using Battle2AI;

public class Battle2DbgGUI : MonoBehaviour {

    public static Battle2DbgGUI V;

    /// <summary>
    /// Public delegate slots for callers to assign; nothing in this class invokes them.
    /// </summary>
    public System.Action m_guiStatusFunc;
    public System.Action m_guiFunc;

    public float m_gage_y;
    public float m_gage_y_diff;
    public System.Action m_guiEngineInfo;
    public System.Action m_mainGUIFunc;

	/// <summary>
	/// V is set in Start, so callers must check it before using it or after startup.
	/// </summary>
	void	Start()
    {
        V = this;
    }

    public enum ABNTEST{
        NONE,
        LEADER_ATTACKED_POISON,
        LEADER_AFFECTING_POSION,
        LEADER_RECOVER_POSION,
    }

    public enum DAMAGENUM{
        NONE,
    }

    public DAMAGENUM m_dbgDamageNum
    {
        get{
            return DAMAGENUM.NONE;
        }
    }

    public DBG_AICHEAT m_dbgAiCheat
    {
        get
        {
            return DBG_AICHEAT.NONE;
        }
    }


    /// <summary>
    /// NONE is 1, so default(ADDMONSTERMODE), which is 0, matches no named member.
    /// </summary>
    public enum ADDMONSTERMODE{
        NONE = 1,
        ADD_MONSTER_IFAVAILABLESPACE,
        FAILD_ALWAYS,
    }

    public ADDMONSTERMODE m_addMonsterMode {
        get{
            return ADDMONSTERMODE.NONE;
        }
    }


    public void Log( string s )
    {
    }
    public void LogCam( string s ,string s1)
    {
    }
    /// <summary>
    /// Always false, so callers that check this flag never keep the restore file.
    /// </summary>
    public bool  m_dontDeleteRestoreFile {
        get {
            return false;
        }
    }
    public bool m_showDbgMessage {
        get {
            return false;
        }
    }
    /// <summary>
    /// エフェクト切る
    /// </summary>
    public bool m_disableEffect {
        get {
            return false;
        }
    }
    public bool m_gageTest
    {
        get
        {
            return false;
        }
    }

    public bool m_disableGameInput{
        get{
            return false;
        }
    }
}
