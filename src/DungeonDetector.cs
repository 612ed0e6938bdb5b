/*
 * Plays a search pulse around the player and, once it ends, reveals deposits and room items within
 * a radius set by m_mode. StartDetector sends the state machine to S_BEGIN, which hides any
 * previous circle and pulse, picks the small, medium or large effect pair, and keeps the pulse on
 * the player until its ParticleSystem stops. S_DISPLAY_CIRCLE then shows that mode's circle, keeps
 * it on the player and, while the circle is active, calls FoundByDetector on each deposit and room
 * item under the stage within the radius. All effects are instantiated once in Start and reused.
 */
using UnityEngine;

public class DungeonDetector : MonoBehaviour
{
    //-------------------------------
    // 初期化
    //-------------------------------
	public	 		GameObject		m_playerObj;
	/// <summary>
	/// Starts as the inspector-assigned object, but S_BEGIN replaces it with the chosen mode's
	/// circle, so later hides act on that circle.
	/// </summary>
	public  		GameObject	    m_detector_circle;
	public  		DungeonSetup2	m_setup;
	private SimpleStateMachine      m_sm;

	private GameObject			m_detector_s;
	private GameObject			m_detector_m;
	private GameObject			m_detector_l;
	private GameObject			m_circle_s;
	private GameObject			m_circle_m;
	private GameObject			m_circle_l;
	public	DungeonDetector.Mode m_mode;
	private GameObject			m_detector_cur;		// 現在動作してる方
	private float?				m_detector_model_r;

	private	DungeonStage	m_stage { get { return m_setup.m_stage; } }
	private ParticleSystem	m_detector_cur_ps { get { return (!m_detector_cur) ? null : m_detector_cur.GetComponent<ParticleSystem>(); } }
	public  enum Mode
	{
		NONE,
		SMALL,
		MEDIUM,
		LARGE,
	}
	private DungeoonRoomProfile	m_prof { get{
			if( DungeonInfo.m_ai != null ) return DungeonInfo.m_ai.GetCurProf();
			return null;
		}
	}

	void Start()
    {
  		m_sm = new SimpleStateMachine();
        m_mode = DungeonDetector.Mode.NONE;
		m_detector_s = CreateDetector( "Effects/06_battle/fx_detector00");				// サーチモード用
		m_detector_m = CreateDetector( "Effects/06_battle/fx_detector10");
		m_detector_l = CreateDetector( "Effects/06_battle/fx_detector20");
		m_circle_s = (GameObject)Instantiate( Resources.Load("Effects/06_battle/fx_detector01"));	// ハンターモード反応時
		m_circle_m = (GameObject)Instantiate( Resources.Load("Effects/06_battle/fx_detector11"));
		m_circle_l = (GameObject)Instantiate( Resources.Load("Effects/06_battle/fx_detector21"));
		// 初期非表示
		m_circle_s.SetActive( false );
		m_circle_m.SetActive( false );
		m_circle_l.SetActive( false );

		m_sm.Goto( S_IDLE );
    }
	private GameObject	CreateDetector( string path )
	{
		GameObject detector = (GameObject)Instantiate( Resources.Load(path) );
        detector.SetActive(false);
        return detector;
	}

    //-------------------------------
    // 毎フレーム
    //-------------------------------
    void Update()
    {
  		m_sm.Update();
    }

	private float		m_detector_radius { get{
		// Indexed by the enum value: NONE gives 0, and SMALL, MEDIUM and LARGE give 25.5, 40.5 and
		// 85; the array must grow with Mode.
		return new float[]{ 0, 25.5f, 40.5f, 85f }[(int)m_mode];
		}
	}
    /// <summary>
    /// ディテクターのサークル表示
    /// </summary>
    private void DisplayCircle()
    {
        m_detector_circle.transform.localScale = Vector3.one;
        m_detector_circle.SetActive(true);
    }

	//-----------
	private void S_IDLE(bool bFirst)
	{
		if (bFirst) {
		} else {
		}
	}
	//-----------
	private void S_BEGIN(bool bFirst)
	{
		if( bFirst ){
            if (m_detector_circle.activeSelf)
                m_detector_circle.SetActive(false);
			if(m_detector_cur) {
				m_detector_cur.SetActive( false );
				m_detector_circle.SetActive( false );
			}
			// With NONE no case matches, so m_detector_cur and the circle keep their previous
			// objects and no pulse is activated.
			switch( m_mode ) {
			case DungeonDetector.Mode.SMALL: m_detector_cur = m_detector_s; m_detector_circle = m_circle_s; break;
			case DungeonDetector.Mode.MEDIUM: m_detector_cur = m_detector_m; m_detector_circle = m_circle_m; break;
			case DungeonDetector.Mode.LARGE: m_detector_cur = m_detector_l; m_detector_circle = m_circle_l; break;
			}
            if (m_mode != Mode.NONE)
                m_detector_cur.SetActive(true);
		}
		if( m_detector_cur ) {
			m_detector_cur.transform.position = VectorUtil.Zero_Y( m_playerObj.transform.position );
		}
		// When the pulse stops, m_detector_cur is cleared so the next S_BEGIN has nothing left to
		// hide.
		if( m_detector_cur_ps != null && m_detector_cur_ps.isStopped ) {
			m_detector_cur.SetActive( false );
			m_detector_cur = null;
			m_sm.Goto( S_DISPLAY_CIRCLE );
		}
	}
    //-----------
	private void S_DISPLAY_CIRCLE( bool bFirst )
	{
        if (bFirst)
        {
            DisplayCircle();            // 表示
        }
        // If the circle has been hidden, the search below is skipped, so detection runs only while
        // the circle shows.
        if (!m_detector_circle.activeSelf) return;
        m_detector_circle.transform.position = VectorUtil.Zero_Y(m_playerObj.transform.position);
		// サーチモードの表示処理　宝箱
		foreach( DungeonDeposit dep in m_stage.GetComponentsInChildren<DungeonDeposit>() ) {
			Vector3	v2 = m_playerObj.transform.position - dep.transform.position;
			float	dis2 = v2.magnitude;
			// The distance is full 3D from the player; in MEDIUM a deposit 40 units away is found,
			// and one at 41 is not.
			if( dis2 <= m_detector_radius ) {
				dep.FoundByDetector();
			}
		}
		// サーチモードの表示処理　アイテム
		foreach( DungeonRoomItem item in m_stage.GetComponentsInChildren<DungeonRoomItem>()) {
			float dis3 = (m_playerObj.transform.position - item.transform.position).magnitude;
			if( dis3 <= m_detector_radius ) {
				item.FoundByDetector();
			}
		}
	}

    //-----------
    private void S_HIDE_CIRCLE(bool bFirst)
    {
        // Hides the circle and returns straight to S_IDLE when the state is entered.
        if (bFirst)
        {
            m_detector_circle.SetActive(false);
            m_sm.Goto(S_IDLE);
        }
    }


	/// <summary>
	/// 外部向け ディテクター開始
	/// </summary>
	public void		StartDetector() {
		m_sm.Goto( S_BEGIN );
		if( m_sm.CheckState( S_DISPLAY_CIRCLE ) ) {
			m_sm.Goto( S_HIDE_CIRCLE );
		}
	}
}
