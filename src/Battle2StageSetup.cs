/*
 * Builds the battle stage and then animates its distant clouds. A state machine waits for
 * Battle2Info.stageData to be ready, creates a "Stage" GameObject under this one and asks the
 * coordinator's stage loader to build the stage type into it. It waits for the loader before
 * raising m_bReady and switching to a per-frame idle state.
 */
using UnityEngine;

public class Battle2StageSetup: MonoBehaviour {
    public bool m_bReady { get; private set; }
    SimpleStateMachineWaitCnt m_sm;

    SysDef.DungeonType m_stageType
    { get { return (Battle2Info.stageData.bReady )? Battle2Info.stageData.stageType : SysDef.DungeonType.NONE; } }
    Battle2LoadInstantStage m_ldInst { get { return Battle2Coordinator.V.m_ldInsStg; } }

    GameObject m_cloudA1 ;
    GameObject m_cloudA2 ;

    void Start() {
        m_bReady = false;
        m_sm = new SimpleStateMachineWaitCnt();
        m_sm.Goto(S_WAIT_DATA);
    }

    void Update() {
        m_sm.Update();
    }

    void S_WAIT_DATA ( bool bFirst ) {
        if( Battle2Info.stageData != null && Battle2Info.stageData.bReady ) {
            m_sm.Goto ( S_LOAD ); 
        }
    }
    void S_LOAD ( bool bFirst ) {
        if( bFirst ) {
            Battle2Info.stageData.gobj = new GameObject("Stage");
            Battle2Info.stageData.gobj.transform.parent = transform;
            m_ldInst.Create ( m_stageType, Battle2Info.stageData.gobj.transform );
        } else {
            if( m_ldInst.m_bReady ) {
                m_sm.Goto ( S_DONE ); 
            }
        }
    }
    void S_DONE ( bool bFirst ) {
        if( bFirst ) {
            m_bReady = true;
            m_sm.Goto( S_IDLE );
        }
    }
    void S_IDLE(bool bFirst) {
        if( bFirst )
        {

            // Looked up once on entering idle, by name substring; either may be null, and the
            // checks below then skip that cloud.
            m_cloudA1 = HierarchyUtility.FindGameObjectContains(transform,"Far_Cloud_A1");
            m_cloudA2 = HierarchyUtility.FindGameObjectContains(transform,"Far_Cloud_A2");
        }
        else
        {
            if(m_cloudA1 != null)
            {
                // Orbits about the world Y axis through the origin. The angle is speed times
                // deltaTime in degrees, so a speed of 6 turns 6 degrees per second whatever the
                // frame rate, e.g. 0.1 degree per frame at 60 frames per second.
                m_cloudA1.transform.RotateAround(Vector3.zero, Vector3.up, Battle2Util.Get_CameraScenarioSetting().cloudA1_speed * Time.deltaTime);
            }
            if(m_cloudA2 != null)
            {
                m_cloudA2.transform.RotateAround(Vector3.zero, Vector3.up, Battle2Util.Get_CameraScenarioSetting().cloudA2_speed * Time.deltaTime);
            }
        }
    }
}
