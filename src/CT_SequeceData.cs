/*
 * A serializable sequence step that names a camera by guid, a position mode and an action function
 * with typed arguments. The guid constructor makes a fresh step whose action is "ANIMATION" and
 * whose position function is "?". The copy constructor gives the new step its own argument list by
 * copying each CT_ArgItem. Get1stFloat and GetString return the first argument of that type.
 * ToStringActFunc and ToSeqString render the action as a call such as ANIMATION(1.5,3).
 */
using System;
using System.Collections.Generic;

[Serializable]
public class CT_SequeceData
{
    public string m_camera_guid;
    public string m_next_guid;
    public CT_POSMODE m_posMode;
    public bool m_onlyStartingPoisition;
    public string m_strPosFuncOverwrite;
    public string m_strActFuncOverwrite;
    public List<CT_ArgItem> m_argsAct;

    /// <summary>
    /// These three fields are kept out of serialization, so they only hold values set while
    /// running.
    /// </summary>
    [NonSerialized]
    public float? m_overwriteSpeed;
    [NonSerialized]
    public string m_overwriteBaseObj;
    [NonSerialized]
    public string m_overwiteLookAtTarget;

	public CT_SequeceData()
	{

	}

    public CT_SequeceData( CT_SequeceData d )
    {
        m_camera_guid = d.m_camera_guid;

        m_posMode = d.m_posMode;

        m_onlyStartingPoisition = d.m_onlyStartingPoisition;

        // Both function strings must be non-null here, because calling ToCharArray on null throws.
        m_strPosFuncOverwrite = new String( d.m_strPosFuncOverwrite.ToCharArray() );
        m_strActFuncOverwrite = new String( d.m_strActFuncOverwrite.ToCharArray() );

        // The copy always gets a list of its own; a null source list gives an empty one.
        m_argsAct = new List<CT_ArgItem>();
        if( d.m_argsAct != null )
        {
            foreach( var a in d.m_argsAct )
            {
                var na = new CT_ArgItem(a);
                m_argsAct.Add( na );
            }
        }
    }

	public CT_SequeceData( string cameraGuid )
	{
        m_camera_guid = cameraGuid;
        m_posMode = CT_POSMODE.ABSOLUTE;

        m_strPosFuncOverwrite = "?";
        m_strActFuncOverwrite = "ANIMATION";
		m_argsAct = new List<CT_ArgItem>();
	}

	public bool IsAnimationPlay()
	{
		return m_strActFuncOverwrite == "ANIMATION";
	}

	public Nullable<float> Get1stFloat()
	{
		// Reading Count on a null list throws, so these lookups need m_argsAct to be set, as both
		// non-default constructors do.
		if( m_argsAct.Count == 0 )
					return null;

		foreach( var arg in m_argsAct )
		{
                // Items of other types are skipped, so the first FLOAT wins even when it is not
                // the first item.
                if( arg.useType == CT_ARGTYPE.FLOAT )
			{
				return arg.f;
			}
		}
		return null;
	}

    public string GetString()
    {
        if( m_argsAct.Count == 0 )
            return null;

        foreach( var arg in m_argsAct )
        {
            if (arg.useType == CT_ARGTYPE.STRING)
            {
                    return arg.s;
            }
        }
        return null;
    }

    public string ToStringActFunc()
    {
        string s = m_strActFuncOverwrite;

        // "?" means no action function, so it is printed bare with no parentheses; otherwise a
        // FLOAT 1.5 and an INT 3 give ANIMATION(1.5,3).
        if( m_strActFuncOverwrite != "?" )
        {
            if( m_argsAct == null || m_argsAct.Count == 0 )
            {
                s += "()";
            }
            else
            {
                s += "(";
                for( int i = 0; i < m_argsAct.Count;i ++ )
                {
                    if( i == 0 )
                    {
                        s += m_argsAct[0].ToString();
                    }else{
                        s += "," + m_argsAct[i].ToString();
                    }
                }
                s += ")";
            }
        }

        return s;
    }


    public string ToSeqString()
    {
        // The result starts with a comma; a fresh step with no arguments gives
        // ",ABSOLUTE,Func=ANIMATION()".
        string s = System.String.Empty;

        s += "," + m_posMode.ToString();
        s += ",Func=" + m_strActFuncOverwrite;
        if( m_strActFuncOverwrite != "?" )
        {
            if( m_argsAct == null || m_argsAct.Count == 0 )
            {
                s += "()";
            }
            else
            {
                s += "(";
                for( int i = 0; i < m_argsAct.Count;i ++ )
                {
                    if( i == 0 )
                    {
                        s += m_argsAct[0].ToString();
                    }else{
                        s += "," + m_argsAct[i].ToString();
                    }
                }
                s += ")";
            }
        }

        return s;
    }

 }
