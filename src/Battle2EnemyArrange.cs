/*
 * Places the battle's enemy models on the spots of a stored position pattern, and can later move a
 * single enemy to a free spot. A state machine driven from Update idles until STARTARRANGE. It
 * then loads the pattern asset, picks the pattern that fits the enemies' size-scale ids, positions
 * every monster once and raises bReady. RE_ARRANGE reuses the pattern saved by that pass, so the
 * first arrangement must have finished before it is called.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class Battle2EnemyArrange: MonoBehaviour
{
    public bool bReady { get; private set; }
    SimpleStateMachineWaitCnt m_sm;
    CT_BattleEnemyPatterns m_patterns;
    /// <summary>
    /// Pattern chosen in S_ARRANGE; RE_ARRANGE reads its nodes, so it must be set before that call.
    /// </summary>
    CT_BattleEnemyPatterns.Pattern m_savePattern; 

    void Start()
    {
        bReady = false;
        m_sm = new SimpleStateMachineWaitCnt();
        m_sm.Goto(S_IDLE);
    }
    void Update()
    {
        m_sm.Update();
    }

    public void STARTARRANGE()
    {
       m_sm.Goto(S_SETUP);
    }

    void S_IDLE(bool bFirst)
    {

    }
    void S_SETUP(bool bFirst)
    {
        if(m_patterns == null)
        {
            var o = (GameObject)Resources.Load("CTD_ENEMYPOSITIONS");
            m_patterns = o.GetComponent<CT_BattleEnemyPositions>().data;
            m_sm.Goto(S_ARRANGE);
        }
        
    }
    void S_ARRANGE(bool bFirst)
    {
        if(bFirst)
        {
            var ids = Battle2Info.enemyData.GetAllSizeScaleIds();

            Dictionary<string,int> table;
            var p = m_patterns.FindPattern(ids, out table);
            MLDebug.Action(()=>
                {
                }
                );
            // When no pattern fits, this throws before any monster is moved, so bReady is never
            // raised.
            if(p==null){ throw new Exception(); }
            m_savePattern = p;
            // Works on a copy, so taking matched monsters out does not change Battle2Info's list.
            var m2 = new List<Battle2.MONSTERDATA>(Battle2Info.enemyData.monsters);
            foreach(var i in p.nodes)
            {
                // A node's place is its name up to the first underscore, e.g. node "L_2" gives
                // "L". Each node goes to the first still-unplaced monster with that sizePlace, and
                // removing that monster lets the next "L_" node go to the next such monster.
                var id = i.name.Split('_')[0];
                var t = m2.Find( (Battle2.MONSTERDATA m)=>m.sizePlace == id );
                if(t.gobj != null )
                {
                    t.nodeName = i.name;
                    t.gobj.transform.position = i.pos; 
                    t.gobj.transform.localEulerAngles = Vector3.up*180f; 
                    t.setFixTouchColliderPos(); 
                }
                m2.Remove(t);
            }

            m_sm.Goto(S_DONE);
        }
    }

    void S_DONE(bool bFirst)
    {
        if(bFirst)
        {
            bReady = true;
        }
    }

    public void RE_ARRANGE(Battle2.MONSTERDATA md)
    {
        if(md == null || md.gobj == null ) 
        { 
            return; 
        }

        var szscl = md.sizePlace;
        var list = new List<CT_BattleEnemyPatterns.Node>();
        foreach( var n in m_savePattern.nodes )
        {
            var ss = n.name.Split('_');
            var place = ss[0];
            if(place == szscl)
            {
                list.Add(n); 
            }
        }

        foreach(var i in Battle2Info.enemyData.monsters )
        {
            if(i.monsterAlive == Battle2.ALIVEDEAD.ALIVE && i != md)
            {
                // Drops nodes held by other living monsters, while md's own current node stays a
                // candidate. With nodes M_0, M_1 and M_2 and another monster alive on M_0, md
                // lands on M_1.
                var a = list.FindIndex( (CT_BattleEnemyPatterns.Node n )=>n.name == i.nodeName );
                if(a>=0)
                {
                    list.RemoveAt(a);
                }
            }                        
        }
        if(list.Count > 0 )
        {
            var n = list[0];
            md.nodeName = n.name;
            md.gobj.transform.position = n.pos; 
            md.gobj.transform.localEulerAngles = Vector3.up*180f; 
            md.setFixTouchColliderPos(); 
        }
    }

}
