/*
 * Loads the player team's models in a fixed order: the leader, member 1, member 2 and helper
 * characters, then the tanks of the same four slots. Each load state acts only on its first tick.
 * A slot whose alive flag is not ALIVE jumps straight to the next state. Otherwise the state
 * starts an asynchronous load whose callback wraps the model in a new child object and advances,
 * so the machine stays in that state until the callback runs. After the helper tank it reaches
 * S_DONE and raises m_bReady.
 */
using UnityEngine;

public class Battle2TeamSetup: MonoBehaviour
{
    public bool m_bReady { get; private set; }
    SimpleStateMachineWaitCnt m_sm;
    public Battle2.PLYRDATA dbg_plyrData;
    void Start()
    {
        m_sm = new SimpleStateMachineWaitCnt();
        m_bReady = false;
        m_sm.Goto(S_SETUPDATA);
    }
    void Update()
    {
        m_sm.Update();
    }
    void S_SETUPDATA(bool bFirst)
    {
        if( Battle2Info.plyrData != null && Battle2Info.plyrData.bReady) {
            dbg_plyrData = Battle2Info.plyrData;
            m_sm.Goto(S_LOAD_LEADER);
        }
    }

    void S_LOAD_LEADER ( bool bFirst ){
        if(bFirst){
            var mem = Battle2Info.plyrData.leader;
            // A slot not marked ALIVE gets no model and no gobj; the machine moves on without
            // calling LoadData.
            if(mem.charaAlive != Battle2.ALIVEDEAD.ALIVE){ m_sm.Goto(S_LOAD_MEMBER1); return; }
            // The advance to the next state is inside the callback, so if the load never calls
            // back the chain stops here and m_bReady stays false.
            AvatarAssemblerAPI.LoadData( mem.character_id.ToString(), delegate(GameObject o){
                AddGameObject( mem, o);
                m_sm.Goto( S_LOAD_MEMBER1 );
            }, true );
        }
    }
    void S_LOAD_MEMBER1 ( bool bFirst ){
        if(bFirst){
            var mem = Battle2Info.plyrData.mem1;
            if(mem.charaAlive != Battle2.ALIVEDEAD.ALIVE){ m_sm.Goto(S_LOAD_MEMBER2); return; }
            AvatarAssemblerAPI.LoadData( mem.character_id.ToString(), delegate(GameObject o){
                AddGameObject( mem, o);
                m_sm.Goto( S_LOAD_MEMBER2 );
            }, true );
        }
    }
    void S_LOAD_MEMBER2 ( bool bFirst ){
        if(bFirst){
            var mem = Battle2Info.plyrData.mem2;
            if(mem.charaAlive != Battle2.ALIVEDEAD.ALIVE){ m_sm.Goto(S_LOAD_HELPER); return; }
            AvatarAssemblerAPI.LoadData( mem.character_id.ToString(), delegate(GameObject o){
                AddGameObject( mem, o);
                m_sm.Goto( S_LOAD_HELPER );
            }, true );
        }
    }
    void S_LOAD_HELPER ( bool bFirst ){
        if(bFirst){
            var mem = Battle2Info.plyrData.helper;
            if(mem.charaAlive != Battle2.ALIVEDEAD.ALIVE){ m_sm.Goto(S_LOAD_LEADER_TANK); return; }
            AvatarAssemblerAPI.LoadData( mem.character_id.ToString(), delegate(GameObject o){
                AddGameObject( mem, o);
                m_sm.Goto( S_LOAD_LEADER_TANK );
            }, true );
        }
    }

    void S_LOAD_LEADER_TANK ( bool bFirst ){
        if(bFirst){
            var tank = Battle2Info.plyrData.leader_tank;
            if(tank.tankAlive != Battle2.ALIVEDEAD.ALIVE){ m_sm.Goto(S_LOAD_MEMBER1_TANK); return; }
            // Tanks follow the same pattern with tankAlive and TankAssemblerAPI; a tank is loaded
            // only when its own flag is ALIVE, whatever its character's flag.
            TankAssemblerAPI.LoadData(tank.tank_id.ToString(),delegate(GameObject o){
                AddGameObject( tank, o);
                m_sm.Goto( S_LOAD_MEMBER1_TANK );
            }, true);
        }
    }

    void S_LOAD_MEMBER1_TANK ( bool bFirst ){
        if(bFirst){
            var tank = Battle2Info.plyrData.mem1_tank;
            if(tank.tankAlive != Battle2.ALIVEDEAD.ALIVE){ m_sm.Goto(S_LOAD_MEMBER2_TANK); return; }
            TankAssemblerAPI.LoadData(tank.tank_id.ToString(),delegate(GameObject o){
                AddGameObject( tank, o);
                m_sm.Goto( S_LOAD_MEMBER2_TANK );
            }, true);
        }
    }
    void S_LOAD_MEMBER2_TANK ( bool bFirst ){
        if(bFirst){
            var tank = Battle2Info.plyrData.mem2_tank;
            if(tank.tankAlive != Battle2.ALIVEDEAD.ALIVE){ m_sm.Goto(S_LOAD_HELPER_TANK); return; }
            TankAssemblerAPI.LoadData(tank.tank_id.ToString(),delegate(GameObject o){
                AddGameObject( tank, o);
                m_sm.Goto( S_LOAD_HELPER_TANK );
            }, true);
        }
    }

    void S_LOAD_HELPER_TANK ( bool bFirst ){
        if(bFirst){
            var tank = Battle2Info.plyrData.helper_tank;
            if(tank.tankAlive != Battle2.ALIVEDEAD.ALIVE){ m_sm.Goto(S_DONE); return; }
            TankAssemblerAPI.LoadData(tank.tank_id.ToString(),delegate(GameObject o){
                AddGameObject( tank, o);
                m_sm.Goto( S_DONE );
            }, true);
        }
    }
    /// <summary>
    /// Polls the coordinator's m_abloadGdt and moves to S_DONE once it reports ready; it acts on
    /// every tick, including the first.
    /// </summary>
    void S_SETUP_AVATAR_ANIMATION( bool bFirst )
    {
        var bl = Battle2Coordinator.V.m_abloadGdt; 
        if( bl.m_bReady ) {
            m_sm.Goto(S_DONE);
        }
    }

    void S_DONE(bool bFirst) {
        if(bFirst){
            m_bReady = true;
        }
    }

    void AddGameObject(Battle2.CHARADATA chara, GameObject o){
        // The wrapper is named "<memberType>_chara" and carries the Battle2ControlChara holding
        // the data. The loaded model becomes its child at local origin, so moving the wrapper
        // moves the model.
        GameObject _gobj = new GameObject(chara.memberType.ToString() + "_chara");
        _gobj.transform.parent = transform;
        var _ctrl = _gobj.AddComponent<Battle2ControlChara>();
        _ctrl.m_charaData = chara;
        chara.gobj = _gobj;
        o.transform.parent = _gobj.transform;
        o.transform.localPosition = Vector3.zero;
        // Marks the slot ALIVE once its object exists; the load states call this only for slots
        // already ALIVE.
        chara.charaAlive = Battle2.ALIVEDEAD.ALIVE;
    }

    void AddGameObject(Battle2.TANKDATA tank, GameObject o){
        // Named from the owning character's memberType plus "_tank" and given a
        // Battle2ControlTank; unlike the character overload it leaves the alive flags unchanged.
        var _gobj = new GameObject(tank.charaData.memberType.ToString() + "_tank");
        _gobj.transform.parent = transform;
        var _ctrl = _gobj.AddComponent<Battle2ControlTank>();
        _ctrl.m_tankData = tank;
        tank.gobj = _gobj;
        o.transform.parent = _gobj.transform;
        o.transform.localPosition = Vector3.zero;

        
    }

    void AddAnimation( Battle2.CHARADATA chara, GameObject ab )
    {
        if(chara.charaAlive != Battle2.ALIVEDEAD.ALIVE){ return; }
        // Expects the model to be the wrapper's first child, which is where AddGameObject puts it.
        var root = chara.gobj.transform.GetChild(0).gameObject;
        Animation dest = root.animation;
        
        //destroy old animation component
        Object.DestroyImmediate(dest);

        // The old Animation is destroyed and replaced with this fresh one holding every clip of
        // ab's Animation, each under its clip name, so the model ends up with only ab's clips.
        dest = root.AddComponent<Animation>();
        foreach(AnimationState i in ab.animation){ dest.AddClip(i.clip, i.clip.name); }
    }
}
