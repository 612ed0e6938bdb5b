using UnityEngine;


/// <summary>
/// 特定の個所から出る2Dテキスト
/// 描画したら勝手に消える
/// </summary>
public class Text2dAutoDelete : MonoBehaviour {
	SimpleStateMachineExtend m_sm;
	float m_timer;
	
	int m_screenwidth;
	int m_screenheight;
	
	Transform m_parent;
	Camera m_camera;
	
	void Awake()
	{
		m_sm = new SimpleStateMachineExtend();
		// Stays idle until Start, so parameters set right after AddComponent are in place before
		// display begins.
		m_sm.Goto( S_WAIT, 0 ,0);
	}
	
	// Use this for initialization
	void Start () {
		
		m_screenwidth = Screen.width;
		m_screenheight = Screen.height;
		
		m_sm.Goto( S_DISP, 0 ,0);
		
		// タイマーをセット
		m_sm.SetCdTimer(m_timer);
	}


	/// <summary>
	/// テキストをセット
	/// </summary>
	/// <param name="s">S.</param>
	public void SetText(string s)
	{
		GUIText guitext = gameObject.GetComponent<GUIText>();
		guitext.text = s;
	}

	/// <summary>
	/// パラメータをセットしてオートデリートテキストを作りなおす。
	/// オートデリートは基本的に一度きり描画される文字を想定しているため†‡
	/// リッチな使い方してる人はここいじればちゃんと消せると思z
	/// </summary>
	/// <param name="i_parent"></param>
	/// <param name="i_camera"></param>
	void Init(Transform i_parent, Camera i_camera)
	{
		m_parent = i_parent;
		m_camera =i_camera;
	}

	/// <summary>
	/// タイマーのセット
	/// 描画した後に使えるか試してない
	/// </summary>
	/// <param name="i_timer">I_timer.</param>
	public void SetDispTimer(float i_timer)
	{
		// Zero or negative values are ignored, leaving the text shown until destroyed elsewhere.
		if(i_timer>0)m_timer=i_timer;
	}

	/// <summary>
	/// オートデリートテキストを作る
	/// 白固定
	/// </summary>
	/// <returns>The instance.</returns>
	/// <param name="s">S.</param>
	/// <param name="i_parent">I_parent.</param>
	/// <param name="i_camera">I_camera.</param>
	/// <param name="i_disp_timer">I_disp_timer.</param>
	public static Text2dAutoDelete CreateInstance(string s, Transform i_parent , Camera i_camera, float i_disp_timer=-1)
	{
		return _CreateInstance(s, i_parent, i_camera, new Color(1, 1, 1), i_disp_timer);
	}
	/// <summary>
	/// オートデリートテキストを作る
	/// カラー選択
	/// </summary>
	/// <returns>The instance append color.</returns>
	/// <param name="s">S.</param>
	/// <param name="i_parent">I_parent.</param>
	/// <param name="i_camera">I_camera.</param>
	/// <param name="i_color">I_color.</param>
	/// <param name="i_disp_timer">I_disp_timer.</param>
	public static Text2dAutoDelete CreateInstanceAppendColor(string s, Transform i_parent , Camera i_camera, Color i_color ,float i_disp_timer=-1)
	{
		return _CreateInstance(s, i_parent, i_camera, i_color, i_disp_timer);
	}
	/// <summary>
	/// オートデリートテキストを作る
	/// priavate中の普遍を隠す
	/// </summary>
	/// <returns>The instance.</returns>
	/// <param name="s">S.</param>
	/// <param name="i_parent">I_parent.</param>
	/// <param name="i_camera">I_camera.</param>
	/// <param name="i_color">I_color.</param>
	/// <param name="i_disp_timer">I_disp_timer.</param>
	static Text2dAutoDelete _CreateInstance(string s, Transform i_parent , Camera i_camera, Color i_color ,float i_disp_timer=-1)
	{
		// Goes through CreateTextObj, which forces white, so i_color is applied afterwards.
		GameObject go = Text2dUtility.CreateTextObj(s, i_parent.position, i_camera,i_color);
		go.GetComponent<GUIText>().color = i_color;
		Text2dAutoDelete t2ad = go.AddComponent<Text2dAutoDelete>();
		t2ad.transform.parent = i_parent.transform;
		t2ad.Init(i_parent, i_camera);
		t2ad.SetDispTimer(i_disp_timer);
		return t2ad;
	}

	void S_WAIT(bool bFirst)
	{
	}

	void S_DISP(bool bFirst)
	{
		//親がいたら親の原点座標を渡す
		if(null!=m_parent)
		{
			// Follows the parent every frame; a parent behind the camera gives off-screen
			// positions.
			Vector3 pos = m_camera.WorldToScreenPoint(m_parent.position);
			transform.position = new Vector3(pos.x/Screen.width,pos.y/Screen.height , 0.0f);
		}

		// Destroyed only when a positive timer has run out; with no timer the text stays.
		if(m_timer>0 && false == m_sm.CheckCdTimer())
		{
			Destroy(gameObject);
			m_timer = 0;
			m_sm.Goto( S_WAIT, 0 ,0);
		}
	}
	
	void Update () {
		m_sm.Update();
	}
}
