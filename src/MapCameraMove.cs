/*
 * Pans a map camera over the ground plane in response to drag, swipe and tap input passed in from
 * outside, and keeps it inside two limits. Setup must supply the camera and SetupBounds the
 * allowed area before movement is useful. Every movement path ends in Move, which clamps to
 * m_validBounds and then to StageRect, updates the edge-arrow visibility on Map2D's UI, and
 * reports whether the request overshot. Taps raycast into the scene and leave one hit, which
 * GetTouchedHitInfo hands out once. The first instance to wake becomes the static instance.
 */
using UnityEngine;
using System;

public class MapCameraMove : MonoBehaviour {
	[SerializeField] Rect StageRect;

	[SerializeField] Vector3 LowerLeft ;
	[SerializeField] Vector3 UpperLeft ;

	[SerializeField] Vector3 LowerRight ;
	[SerializeField] Vector3 UpperRight ;

	public static MapCameraMove instance { get; private set; }
	public Camera m_camera { get; private set; }


	public float m_swipeLen = 1000f;
	public bool m_touchEnable = true;

	// カメラの移動可能領域
	// Contollerが設定する
	Nullable<Vector3> m_dragHockPosition;

	Bounds m_validBounds;

	MapInertiaMove m_inertiaMove;


	bool m_bDragging = false;
	Vector2 m_savePos;

	public Vector2 saveDir = new Vector2();

	RaycastHit m_touchedHitInfo;

	bool m_enableTouchHitInfo = false;

	public void SetStageRect(Rect _stageRect) {
		StageRect = _stageRect;

		LowerLeft = new Vector3( StageRect.xMin, StageRect.yMax, 0 ) ;
		UpperLeft = new Vector3( StageRect.xMin, StageRect.yMin, 0 ) ;
		
		LowerRight = new Vector3( StageRect.xMax, StageRect.yMax, 0 ) ;
		UpperRight = new Vector3( StageRect.xMax, StageRect.yMin, 0 ) ;
	}



	void Awake()
	{
		if(instance == null) { instance = this ; } 


		// Default stage limits are x from -1200 to 8800 and z from -9500 to 500, because Move
		// compares camera z against the rect's y range.
		Rect rect = new Rect(-1200f, -9500f, 10000f, 10000f);

		SetStageRect(rect);
	}




	void Start()
	{
	}
	
	void Update()
	{
		// ドラッグ中かは入力タイミングで取る
		bool bTouch = false;

		if( Input.touchCount > 0 ) bTouch = true ;

		// In a frame with a touch, a set drag flag is only cleared; otherwise the touch cancels
		// any inertial motion through m_inertiaMove.Reset.
		if(bTouch)
		{
			if (m_bDragging)
			{
				m_bDragging = false;
			}
			else if (m_inertiaMove != null)
			{
				m_inertiaMove.Reset();
			}
		}
	}
	
	
	public void Setup (Camera cam)
	{
		m_camera = cam;
	}

	public void SetupBounds(Bounds bo) {
		m_validBounds = bo;
	}
	
	
	public bool Move(Vector3 movement)
	{
		if(m_camera == null) return false ;
		
		Vector3 newPosition = m_camera.transform.position + movement;
		if(Map2D.instance != null && Map2D.instance.mainUIMovieClip != null) {
			// Arrow visibility is judged from the requested, unclamped position. An arrow hides
			// once the request passes that side of m_validBounds, so at exactly the limit it still
			// shows.
			Map2D.instance.mainUIMovieClip.arrows.leftVisible 	= !(newPosition.x < m_validBounds.min.x);
			Map2D.instance.mainUIMovieClip.arrows.rightVisible 	= !(newPosition.x > m_validBounds.max.x);
			Map2D.instance.mainUIMovieClip.arrows.upVisible    	= !(newPosition.z > m_validBounds.max.z);
			Map2D.instance.mainUIMovieClip.arrows.downVisible  	= !(newPosition.z < m_validBounds.min.z);
		}

		// Set true when the requested position lay outside m_validBounds, and this is what Move
		// returns. For example, with bounds min.x 0, camera x 5 and movement x -10, the request is
		// x -5, so the result is true and x ends at 0.
		bool bInValidRange = false;
		
		if (newPosition.x < m_validBounds.min.x || newPosition.x > m_validBounds.max.x)
			bInValidRange = true;
		else if (newPosition.z < m_validBounds.min.z || newPosition.z > m_validBounds.max.z)
			bInValidRange = true;
		
		newPosition.x = Mathf.Clamp(newPosition.x, m_validBounds.min.x, m_validBounds.max.x);
		newPosition.z = Mathf.Clamp(newPosition.z, m_validBounds.min.z, m_validBounds.max.z);

		// This second clamp is against StageRect, with the rect's y range applied to world z; it
		// only matters where m_validBounds reaches outside the stage.
		if(newPosition.x < StageRect.xMin) {
			newPosition.x = StageRect.xMin ;
		}
		if(newPosition.x > StageRect.xMax) {
			newPosition.x = StageRect.xMax ;
		}
		if(newPosition.z < StageRect.yMin) {
			newPosition.z = StageRect.yMin ;
		}
		if(newPosition.z > StageRect.yMax) {
			newPosition.z = StageRect.yMax ;
		}

		m_camera.transform.position = newPosition;
		
		return bInValidRange;
	}

	public void Dragging(Vector2 pos, bool bBegin)
	{
		if(TQ_MainControl.Map_DisableAllInput) return ;
		if(! m_touchEnable) return ;
		// タッチ座標→ワールド座標
		Vector2 bef_pos = m_savePos;
		m_savePos = pos;
		// A begin call only records the start point.
		if( bBegin ) return ;

		// Both screen points become world points, and the camera moves by old minus new so the
		// ground under the finger follows it. Steps of 1 unit or less are dropped, and because the
		// saved point still advances, they are not accumulated.
		Vector2 wp1 = SetOrthoCamera.GetOrthoPointFromScreenPoint(bef_pos);
		Vector2 wp2 = SetOrthoCamera.GetOrthoPointFromScreenPoint(pos);
		Vector2 wpV = wp1 - wp2;

		// ドラッグ中にする作業を挟む。
		if(Map2D.instance.m_bStop) {
			// いままでは何もしていなかったです。
		}
		else {
			if(wpV.magnitude > 1f) {
				Move(new Vector3(wpV.x, 0f, wpV.y));
			}
		}
	}

	// ローカル座標
	public void Swiping(Nullable<Vector2> dir)
	{
		if(TQ_MainControl.Map_DisableAllInput) return ;
		if(! m_touchEnable) return ;

		// ドラッグ中にする作業を挟む。
		if(Map2D.instance.m_bStop) {
			return ;
		}

		if(! dir.HasValue) {
			return ;
		}
		
		// ここでドラッグ中の移動を行います
		// 移動量を計算します
		saveDir = dir.Value * -1;
		
		// The swipe direction is reversed and scaled by m_swipeLen per second. For example, dir
		// (0, 2) gives saveDir (0, -2), magnitude 2, which with 1000 and a 0.016 s frame makes a z
		// step of -32. Directions of length 1 or less are ignored.
		if(saveDir.magnitude > 1 || saveDir.magnitude < -1) {
			Move(new Vector3(saveDir.x, 0f, saveDir.y) * m_swipeLen * Time.deltaTime);
		}
	}

	public Nullable<RaycastHit> GetTouchedHitInfo()
	{
		// This is one-shot: the hit from the last successful Touched is returned once, then null
		// until another tap hits a collider.
		if(m_enableTouchHitInfo)
		{
			m_enableTouchHitInfo = false;
			return m_touchedHitInfo;
		}
		
		return null;
	}

	public void Touched(Vector2 pos)
	{
		// While all map input is disabled, taps still pass if the touch-up-only flag is set.
		if(TQ_MainControl.Map_DisableAllInput && !TQ_MainControl.Map_2_6_CanTouchUP_Only) return ;
		if(! m_touchEnable) return ;
		GameObject hit_object = null;
		
		if(Map2D.instance.m_bStop) {
			// いままでは何もしていなかったです。
		}
		else {
			//タッチダウンしたか確認 
			Ray ray = m_camera.ScreenPointToRay(pos);
			// A miss does not clear m_enableTouchHitInfo.
			if (Physics.Raycast(ray, out m_touchedHitInfo))
			{
				m_enableTouchHitInfo = true;
				hit_object = m_touchedHitInfo.collider.gameObject;
			}

			MapSetup4.m_dbgMsg = "Hit OBJ : " + (hit_object != null ? hit_object.name : string.Empty);
		}
	}
	

	public void MoveCameraToFocus(Vector3 pos)
	{
		// カメラの向いている方向
		Vector3 camForward = -m_camera.transform.TransformDirection(Vector3.forward);
		camForward.Normalize();
		
		// fHeight / camForward.y stretches the reversed view direction so it climbs exactly the
		// height gap. For example, camera y 100, pos y 0 and camForward (0, 0.707, -0.707) give
		// vctX = pos + (0, 100, -100), a point at camera height whose view line passes through
		// pos.
		float fHeight = m_camera.transform.position.y - pos.y; // カメラとフォーカス対象の高さの差分
		Vector3 vctX = pos + (camForward * (fHeight / camForward.y)); // フォーカス対象からカメラの真下のワールド座標
		Vector3 vctStoX = vctX - m_camera.transform.position; // カメラの真下のワールド座標と現在のカメラ座標のベクトル
		
		// Only the horizontal part is applied, so the camera keeps its height and pos lands on the
		// view centre unless a clamp stops it.
		vctStoX = VectorUtil.Zero_Y(vctStoX);
		
		Move(vctStoX * 1f); //1.引っ張りあげる
	}
	
	// カメラの中心と渡された座標が遠すぎたら、MaxDistance以内になるように移動します
	public void MoveCameraToFocusByMaxDistance(Vector3 pos, float maxdistance)
	{	
		// カメラの向いている方向
		Vector3 camForward = -m_camera.transform.TransformDirection(Vector3.forward);
		camForward.Normalize();
		
		float fHeight = m_camera.transform.position.y - pos.y; // カメラとフォーカス対象の高さの差分
		Vector3 vctX = pos + (camForward * (fHeight / camForward.y)); // フォーカス対象からカメラの真下のワールド座標
		Vector3 vctStoX = vctX - m_camera.transform.position; // カメラの真下のワールド座標と現在のカメラ座標のベクトル
		
		vctStoX = VectorUtil.Zero_Y(vctStoX);
		
		// Beyond maxdistance the camera moves exactly maxdistance toward the target instead; an
		// offset of length 300 with maxdistance 100 moves 100 along it.
		if(vctStoX.magnitude < maxdistance){ 
			// max以内だったら、中心が指定位置になるように動きます
			Move (vctStoX);
		}
		else {
			// max以上だったら、max 点と指定位置が近くなるように動きます
			vctStoX.Normalize();
			Vector3 movevctStoX = (vctStoX * maxdistance);
			Move (movevctStoX);
		}
	}
}
