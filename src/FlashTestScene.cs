/*
 * A debug scene that builds six instances each of several battle effects (gauges, damage numbers,
 * criticals, misses and target marks) plus one screen mask, then shows an on-screen button panel
 * for triggering them. A state machine created in _start runs S_INIT once to build the effects,
 * then moves to S_IDLE, which installs the delegate that OnGUI draws every GUI event. Some effects
 * are hidden again by timed coroutines after their buttons are pressed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Battle2;

public class FlashTestScene : MLSceneBase
{
    [SerializeField]
    int m_iDamage = 0;

    [SerializeField]
    GameObject  m_goEffectList;

    /// <summary>
    /// Each list is filled with six entries in S_INIT and is reused, never rebuilt, for every
    /// button press.
    /// </summary>
    List<EffectMonsterGuage>    m_EffectMonsterGuageList = new List<EffectMonsterGuage>();
    List<EffectDamageNum>       m_EffectDamageList       = new List<EffectDamageNum>();
    List<EffectCritical>        m_EffectCriticalList     = new List<EffectCritical>();
    List<EffectMiss>            m_EffectMissList         = new List<EffectMiss>();
    List<EffectTargetMark>      m_EffectTargetMarkList   = new List<EffectTargetMark>();
    EffectScnMask               m_EffectScnMask;

    SimpleStateMachine          m_sm;
    /// <summary>
    /// Stays null until S_IDLE assigns it, so OnGUI draws nothing while the scene is still
    /// initialising.
    /// </summary>
    System.Action               m_guiFunc;
    /// <summary>
    /// Index into both GAUGETYPE and CtrlMonsterGuage.MONSTER_GAUGE_TABLE; the gauge button cycles
    /// it from 0 up to GAUGETYPE.MAX minus one.
    /// </summary>
    int                         m_iType         = 0;
    /// <summary>
    /// Size of the centred GUI area; S_IDLE changes both values to 300 when it is entered.
    /// </summary>
    int                         m_iWidth        = 200;
    int                         m_iHeight       = 180;

    protected override void _awake()
    {
        m_disableUniSWF = true;
    }
    protected override void _start()
    {
        m_sm = new SimpleStateMachine();
        // Cleared before the first Goto so no stale panel is drawn while S_INIT builds the
        // effects.
        m_guiFunc = null;
        m_sm.Goto(new System.Action<bool>(S_INIT));
    }
    protected override void _update(float i_DeltaTime)
    {
        m_sm.Update();
    }
    protected override void _destroy()
    {

    }
    protected override void _post_render()
    {

    }
    void OnGUI()
    {
        // OnGUI can run before S_IDLE has installed a panel, hence the null check.
        if (m_guiFunc != null)
        {
            m_guiFunc();
        }
    }
    void S_INIT(bool bFirst)
    {
        // Gauges are created with the current m_iType, which is 0 at this point, and are stacked
        // vertically at y = 0, 100, … 500.
        for (int i = 0; i < 6; i++ )
        {
            EffectMonsterGuage __EffectMonsterGuage = EffectMonsterGuage.Create((GAUGETYPE)m_iType);
            __EffectMonsterGuage.m_gobj.transform.parent = m_goEffectList.transform;
            __EffectMonsterGuage.m_gobj.transform.position = Vector3.zero;
            __EffectMonsterGuage.m_y = i * 100;
            m_EffectMonsterGuageList.Add(__EffectMonsterGuage);
        }

        // Damage numbers use a step of 80, giving y = 0 to 400; the miss, critical and target
        // loops below use 50, giving 0 to 250.
        for (int i = 0; i < 6; i++)
        {
            EffectDamageNum __EffectDamage = EffectDamageNum.Create(transform);
            __EffectDamage.m_gobj.transform.parent = m_goEffectList.transform;
            __EffectDamage.m_y = i * 80;
            m_EffectDamageList.Add(__EffectDamage);
        }

        for (int i = 0; i < 6; i++)
        {
            EffectMiss __EffectMiss = EffectMiss.Create(transform);
            __EffectMiss.m_gobj.transform.parent = m_goEffectList.transform;
            __EffectMiss.m_gobj.transform.position = Vector3.zero;
            __EffectMiss.m_y = i * 50;
            m_EffectMissList.Add(__EffectMiss);
        }

        for (int i = 0; i < 6; i++)
        {
            EffectCritical __EffectCritical = EffectCritical.Create(transform);
            __EffectCritical.m_gobj.transform.parent = m_goEffectList.transform;
            __EffectCritical.m_gobj.transform.position = Vector3.zero;
            __EffectCritical.m_y = i * 50;
            m_EffectCriticalList.Add(__EffectCritical);
        }

        for (int i = 0; i < 6; i++)
        {
            EffectTargetMark __EffectTargetMark = EffectTargetMark.Create();
            __EffectTargetMark.m_gobj.transform.parent = m_goEffectList.transform;
            __EffectTargetMark.m_y = i * 50;
            m_EffectTargetMarkList.Add(__EffectTargetMark);
        }

        m_EffectScnMask = EffectScnMask.Create(transform, this);

        // S_INIT leaves for S_IDLE at its end, so the creation loops run only once per scene.
        m_sm.Goto(new System.Action<bool>(S_IDLE));
    }
    void S_IDLE(bool bFirst)
    {
        if(bFirst)
        {
            m_iWidth    = 300;
            m_iHeight   = 300;
        }

        // The lambda reads the fields at draw time, so changes to m_iType or the size appear on
        // the next GUI event without reassigning it.
        m_guiFunc = () =>
        {
            GUILayout.BeginArea(RectUtil.GetCenterRectOnScreen(m_iWidth, m_iHeight));
            GUILayout.BeginHorizontal();
            if(GUILayout.Button(CtrlMonsterGuage.MONSTER_GAUGE_TABLE[m_iType].strName, GUILayout.Height(50.0f)))
            {
                m_iType++;
                // Wraps the index: from MAX minus one it returns to 0 instead of indexing past the
                // table.
                if(m_iType >= (int)GAUGETYPE.MAX)
                {
                    m_iType = 0;        
                }
                // When the new index equals NONE the gauges are left unchanged; any other type is
                // applied to all six gauges and each is shown.
                if(m_iType != (int)GAUGETYPE.NONE)
                {
                    foreach(var item in m_EffectMonsterGuageList)
                    {
                        item.SetType((GAUGETYPE)m_iType);

                        item.SetMonsterName(CtrlMonsterGuage.MONSTER_GAUGE_TABLE[m_iType].strName);

                        item.SetOrder(1);

                        item.SetPercent(30, null);

                        item.SetMonsterName("test");

                        Battle2AI.ABNSTATE abn  = new Battle2AI.ABNSTATE();

                        abn.Flame = true;
                        abn.Gas_dead = true;

                        item.SetAbnormal(abn);

                        item.ShowUp();
                    }
                }
            }
            else if (GUILayout.Button("クリティカル", GUILayout.Height(50.0f)))
            {
                foreach (var item in m_EffectCriticalList)
                {
                    // ShowUp is called only on inactive entries.
                    if(item.m_gobj.activeSelf == false)
                    {
                        item.ShowUp();
                    }
                    CtrlCritical __CtrlCritical = item.m_gobj.GetComponent<CtrlCritical>();
                }
            }
            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal();
            if (GUILayout.Button("ダメージ", GUILayout.Height(50.0f)))
            {
                foreach (var item in m_EffectDamageList)
                {
                    item.ShowUp();
                    CtrlDamageNum __CtrlDamageNum = item.m_gobj.GetComponent<CtrlDamageNum>();
                    // The integer overload of Random.Range excludes its upper bound, so this
                    // yields 0 to 9999; it is redrawn once per entry, six times per click.
                    m_iDamage = UnityEngine.Random.Range(0,10000);
                }
            }
            else if (GUILayout.Button("MISS", GUILayout.Height(50.0f)))
            {
                foreach (var item in m_EffectMissList)
                {
                    if(item.m_gobj.activeSelf == false)
                    {
                        item.ShowUp();
                    }
                    CtrlMiss __CtrlMiss = item.m_gobj.GetComponent<CtrlMiss>();
                    // Play is called on every miss entry, whether or not it was just shown.
                    __CtrlMiss.Play();
                }

                // Each click starts its own coroutine, so several clicks queue several hides, each
                // two seconds after its click.
                StartCoroutine(_hideMiss());
            }
            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal();
            if (GUILayout.Button("カット切替用\nマスク", GUILayout.Height(50.0f)))
            {
                // The mask is shown, and a hide scheduled, only while it is inactive.
                if (m_EffectScnMask.m_gobj.activeSelf == false)
                {
                    m_EffectScnMask.ShowUp();
                    StartCoroutine(_hideScnMask());
                }
            }
            else if (GUILayout.Button("target", GUILayout.Height(50.0f)))
            {
                foreach (var item in m_EffectTargetMarkList)
                {
                    item.ShowUp();
                    // After ShowUp, Update is called directly on each mark.
                    item.Update();
                }
            }
            else if (GUILayout.Button("戻る", GUILayout.Height(50.0f)))
            {
                MLSceneManager.ChangeScene("DebugMenuScene", null);
            }
            GUILayout.EndHorizontal();
            GUILayout.EndArea();
        };
    }

    /// <summary>
    /// Waits two seconds, then hides all six miss effects.
    /// </summary>
    IEnumerator _hideMiss()
    {
        yield return new WaitForSeconds(2.0f);

        m_EffectMissList.ForEach((i) => 
        {
            i.Hide();
        });
    }

    /// <summary>
    /// Waits one second, then hides the screen mask shown by the mask button.
    /// </summary>
    IEnumerator _hideScnMask()
    {
        yield return new WaitForSeconds(1.0f);

        m_EffectScnMask.Hide();
    }


}
