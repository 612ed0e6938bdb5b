/*
 * Draws an IMGUI debug panel on the lower half of the screen when either of two flags is set. The
 * panel has buttons to return to the title scene, to reset the device ID and quit, and to toggle a
 * watermark flag. A copy of the default skin with wide scrollbars is made once and swapped in only
 * while this panel draws.
 */
using UnityEngine;

public class MLDebugDisplayLog : MonoBehaviour {

	private bool bEnable;
	private bool bDone;
	private Vector2 m_vpos;
	private GUISkin m_myskin;
	private bool m_cancelWaterMark;

	private void Start()
	{
	}

	private void Update()
	{
		// bEnable is cleared every frame, so it only shows the panel for the frame in which it was
		// set; m_cancelWaterMark keeps the panel shown until it is toggled.
		this.bEnable = false;
	}

	private void OnGUI()
	{
		if (m_cancelWaterMark == true || this.bEnable == true)
		{
			if (this.bDone == false)
			{
				this.bDone = true;
				// bDone makes the skin clone and scrollbar changes happen once, on the first frame
				// the panel is drawn.
				m_myskin = (GUISkin)GameObject.Instantiate(GUI.skin);
				
				// スクロールバーを大きく
				m_myskin.verticalScrollbar = new GUIStyle(GUI.skin.verticalScrollbar);
				m_myskin.verticalScrollbar.fixedWidth = 50;
				m_myskin.verticalScrollbarThumb = new GUIStyle(GUI.skin.verticalScrollbarThumb);
				m_myskin.verticalScrollbarThumb.fixedWidth = 50;
			}
			
			GUISkin oldSkin = GUI.skin;
			GUI.skin = m_myskin;
			
			GUILayout.BeginArea(new Rect(0, Screen.height / 2, Screen.width, Screen.height / 2));

			//スクロールビュー開始
			m_vpos = GUILayout.BeginScrollView(m_vpos);

			if(TGSManager.IsTGS())
			{
				if (GUILayout.Button("タイトルへ", GUILayout.Height(100)))
				{
					MLSceneManager.ChangeScene("TitleScene");
				}
				if (GUILayout.Button("完全リセット（新規ＩＤ取得）", GUILayout.Height(100)))
				{
					Global.param.DeleteDevideId();
                    // ApplicatonUtil.Quit does nothing in the editor, so there the ID is deleted
                    // but the app keeps running.
                    ApplicatonUtil.Quit();
				}
			}

			if (GUILayout.Button("透かしログ"+(!m_cancelWaterMark?"固定解除中":"固定中"), GUILayout.Height(100)))
			{
				m_cancelWaterMark = !m_cancelWaterMark;
			}
			
			//スクロールビュー終了
			GUILayout.EndScrollView();
			GUILayout.EndArea();

			// Restoring the previous skin keeps the widened scrollbars from affecting GUI drawn
			// elsewhere.
			GUI.skin = oldSkin;
		}
	}

	public static void Create() {
	}
}
