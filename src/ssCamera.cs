/*
 * Renders an avatar from a preset viewpoint into a texture and returns it through a callback.
 * Saycheese chooses the viewpoint by the enum's int value, sets field of view and background,
 * moves there and activates the object. After rendering, OnPostRender copies the target
 * RenderTexture into a new Texture2D and switches the state machine to S_EMERGE. On its first run,
 * S_EMERGE hands the texture to the callback, returns to S_WAIT and deactivates the object.
 */
using UnityEngine;
using System;

public class SSCamera : MonoBehaviour
{
		public enum SSCameraPoint {
				Boy_and_Gral,
				Junior_and_Lady,
				Macho,
				Animal,
				Tank,
		}
		/// <summary>
		/// Indexed by SSCameraPoint value; a value past the array's end makes Saycheese do nothing,
		/// and no callback runs.
		/// </summary>
		public Transform[] CameraPoinhts;
		private Camera _Camera;
		private Transform _TransForm;
		private Action<Texture2D> collBack;
		float TANK_ZOOM = 20.0f;
		float AVATAR_ZOOM = 20.0f;
		private Texture2D drawTex;
		private RenderTexture renderTexture;
		private SimpleStateMachine m_sm;
	
		void Awake()
		{
			if (m_sm == null) {
					m_sm = new SimpleStateMachine();
			}
		}
		// Update is called once per frame
		void Update ()
		{
			if (m_sm != null) {
					m_sm.Update();
			}
		}
	
		private void S_WAIT(bool bFirst)
		{
			
		}
		
		private void S_EMERGE(bool bFirst)
		{
			if(bFirst)
			{
				if (collBack != null) {
					collBack(drawTex);
					collBack = null;
				}
				// 待機状態に戻る
				m_sm.Goto(S_WAIT);
				this.gameObject.SetActive(false);
			}
		}
	
		private int waitCount = -1;

		void OnPostRender()
		{
			drawTex.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
			drawTex.Apply();
			m_sm.Goto(S_EMERGE);
		}

		/// <summary>
		/// Saycheese テクスチャを作成します。コールバックでデータを返却
		/// </summary>
		/// <param name="point">Point.</param>
		/// <param name="collBack">Coll back.</param>
		public void Saycheese(SSCameraPoint point, Action<Texture2D> inCollBack = null) {
				int ptCnt = (int)point;
			
				if (CameraPoinhts.Length > ptCnt) {
						if (null == _Camera) {
								_Camera = camera;
								renderTexture = _Camera.targetTexture;
						}
							
						if (SSCameraPoint.Tank.Equals(point)) {
								_Camera.fieldOfView = TANK_ZOOM;
								_Camera.backgroundColor = new Color32 (10, 212, 222, 255);
						} else {
								_Camera.fieldOfView = AVATAR_ZOOM;
								_Camera.backgroundColor = new Color32 (64, 64, 64, 255);
						}

						Saycheese (CameraPoinhts [ptCnt], inCollBack);
				}
		}
	
		private void Saycheese(Transform point, Action<Texture2D> inCollBack = null) {
			// An active object means a capture is already running, so the request is answered at
			// once with null.
			if (this.gameObject.activeSelf) {
					collBack(null);
					return;
			}
		
			// The texture takes its size from the camera's target RenderTexture, so a target
			// texture must be assigned.
			drawTex = new Texture2D (renderTexture.width, renderTexture.height, TextureFormat.RGB24, false);
		
			drawTex.anisoLevel = 9;
			drawTex.wrapMode = TextureWrapMode.Clamp;
			drawTex.filterMode = FilterMode.Point;
			
			collBack = inCollBack;
			if (null == _TransForm) {
					_TransForm = transform;
			}
			_TransForm.position = point.position;
			_TransForm.rotation = point.rotation;
			this.gameObject.SetActive(true);
			
		}

		public void Delete() {
				Destroy(this.gameObject);
		}
}
