/*
 * Scrolls a cloud texture sideways and sets its transparency each frame. Position, speed, start
 * offset and alpha come from the CLOUD_TABLE row chosen by Init. Init also reads the material
 * colour, which Update re-applies each frame with the table alpha. Start turns m_offset into the
 * starting texture offset, so an offset set by Init only takes effect if Init runs before Start.
 */
using UnityEngine;

#region struct
//雲の定義用構造体
public class TColudParam{
	public E_CLOUD eType;
	public Vector3 position;
	public float fspeed;
	public float foffset;
	public float falpha;
	
	public TColudParam(){}
	public TColudParam(E_CLOUD _eType, Vector3 _position, float _fspeed, float _foffset, float _falpha){
		eType = _eType;
		position = _position;
		fspeed = _fspeed;
		foffset = _foffset;
		falpha = _falpha;
	}
};

#endregion struct

public class MapCloud : MonoBehaviour
{
	public float m_speed ;		// 移動速度
	public float m_offset ;		// スタート位置：横幅からランダムで設定
	public float m_falpha ;		// 雲のアルファ値：ランダムで設定
	
	private Vector2 m_uv;
	private Color m_color;
	private Vector2 m_scale = new Vector2(1.2f,1f);


#region Define Table
	public static TColudParam[] CLOUD_TABLE =
	{	//	   雲のタイプ							POSITION						Speed	Offset	Alpha
		new TColudParam( E_CLOUD.CLOUD_00, new Vector3(   0.0f, 150.0f,   250.0f ), -0.02f,  0.0f, 0.5f),
		new TColudParam( E_CLOUD.CLOUD_01, new Vector3(   0.0f, 150.0f,   100.0f ),  0.02f,  0.3f, 0.5f),
		new TColudParam( E_CLOUD.CLOUD_02, new Vector3(   0.0f, 150.0f,  -250.0f ), -0.02f,  0.6f, 0.5f),
	};
#endregion Define Table

	// Use this for initialization
	void Start()
	{
		m_uv = new Vector2(m_offset,0);
	}
	
	// Update is called once per frame
	void Update()
	{
		// The offset wraps with %, which in C# keeps the sign, so negative speeds run through (-1,
		// 0]. For example, speed -0.02 from offset 0.6 reaches 0.4 after 10 s.
		m_uv.x = (m_uv.x + m_speed*Time.deltaTime) % 1f;
		m_color.a = m_falpha;

		//雲のスクロール
		renderer.material.SetTextureOffset("_MainTex", m_uv);

		//雲のα設定
		renderer.material.SetColor("_Color", m_color);



	}

	//雲の初期化(FROM MapSetupによって呼ばれます。)
	public void Init(int iIndex){

		// Indices outside the table leave the cloud unchanged, including its material colour and
		// texture scale.
		if (iIndex < 0 || iIndex >= CLOUD_TABLE.Length) return ;

		TColudParam _tDefine = CLOUD_TABLE[iIndex];
		gameObject.transform.position = _tDefine.position;
		m_speed = _tDefine.fspeed;
		m_offset =  _tDefine.foffset;
		m_falpha = _tDefine.falpha; 
		
		m_color = renderer.material.GetColor("_Color");

		renderer.material.SetTextureScale("_MainTex", m_scale);

	}
	
}
