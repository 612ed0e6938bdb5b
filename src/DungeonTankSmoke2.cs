/*
 * DungeonTankSmoke2 publishes a smoke prefab through its static V, which is set in Start.
 * DungeonTankSmoke3 instantiates that prefab under each "SmokePoint" object of a tank. Each copy
 * gets a DungeonTankSmokeControl, which sets its emission from the player's movement. Clear
 * destroys the particles so that SetUp can build them again.
 */
using UnityEngine;

public class DungeonTankSmoke2 : MonoBehaviour {
    public static DungeonTankSmoke2 V = null;

    public GameObject m_smokePrefab = null;

	void Start() {
        V = this;
    }

}


/// <summary>
/// ダンジョン戦車の下から出る煙　バージョン３
/// DungeonTankLoadのS_PREPARE_TANKから呼ばれます
/// </summary>
public class DungeonTankSmoke3 : MonoBehaviour {

    public GameObject m_smokePrefab = null;
    public bool bDone = false;
    public GameObject[] m_goSmokePoints = null;

    public void SetUp( DungeonPlayer _player ) {
        // bDone blocks a second setup. Clear resets it, and Clear also runs on disable.
        if ( bDone ) return;
        

        if ( _player == null ) return;
        if ( m_smokePrefab == null ) {
            // Requires that DungeonTankSmoke2.V has already been set by its Start.
            m_smokePrefab = DungeonTankSmoke2.V.m_smokePrefab;
        }
        m_goSmokePoints = HierarchyUtility.CollectGameObjectContains( transform, "SmokePoint" );
        // With no smoke points, bDone stays false, so a later call searches again.
        if ( m_goSmokePoints.Length == 0 ) return;
        foreach ( var point in m_goSmokePoints ) {
            // A point that already has a child marks setup as done and stops. Points before it
            // have already received smoke in this call.
            if ( point.transform.childCount != 0 ) {
                bDone = true;
                return;
            }
            GameObject goSmoke = ((GameObject)GameObject.Instantiate( m_smokePrefab ));
            goSmoke.transform.parent = point.transform;
            goSmoke.transform.localPosition = Vector3.zero;
            goSmoke.transform.localRotation = Quaternion.identity;
            DungeonTankSmokeControl smokeControl = goSmoke.AddComponent<DungeonTankSmokeControl>();
            smokeControl.m_player = _player;
            ParticleSystem[] ps = goSmoke.GetComponentsInChildren<ParticleSystem>(true);
            if ( ps != null ) {
                ps[0].renderer.material.SetTexture( "_MainTex", DungeonInfo.m_ai.m_smokeTexture );
            }
        }

        bDone = true;        
    }

	void Start() {
	}

	void Update() {
	}

    // スモーク枠破壊時に子要素を消す
    public void Clear() {
        // 子パーティクルを殺す
        ParticleSystem[] ps = GetComponentsInChildren<ParticleSystem>(true);
        foreach ( var p in ps ) {
            GameObject.Destroy( p.gameObject );
        }
        bDone = false;
    }

    /// <summary>
    /// S_PREPARE_TANK hides each tank right after setting up its smoke, which runs this and resets
    /// bDone.
    /// </summary>
    void OnDisable() {
        Clear();
    }
}

/// <summary>
/// 戦車下部のスモークの制御スクリプト
/// </summary>

public class DungeonTankSmokeControl : MonoBehaviour {

    public DungeonPlayer m_player = null;

    ParticleSystem m_particleSystem = null;

	void Update() {
        if ( m_particleSystem == null ) m_particleSystem = GetComponent<ParticleSystem>();

        if ( m_player == null ) return;

        // Uses the same rule as the tank animation: magnitude times 20, clamped to 0..20.
        m_particleSystem.emissionRate = Mathf.Clamp( m_player.m_absDir.magnitude * 20.0f,0f,20f);
	}

}
