using UnityEngine;

public class MLFrameCamera : MonoBehaviour
{	
	/// <summary>
	/// カメラの解像度
	/// </summary>
	public int m_screenwidth;
	/// <summary>
	/// カメラの解像度
	/// </summary>
	public int m_screenheight;

	void Start()
	{
		// 解像度を取得
		m_screenwidth  = Screen.width;
		m_screenheight = Screen.height;
		// オルソカメラのセットアップ
		SetOrthoCamera.Setup(camera,m_screenwidth,m_screenheight);
	}
}
