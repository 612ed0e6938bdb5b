/*
 * MovieClipBehaviour base for NGUI-hosted clips; it loads a swf symbol from an asset bundle in a
 * coroutine and offers hooks to subclasses. The coroutine waits for the bundle, then builds the
 * clip with a Sprites/Default loader when that shader exists. It positions the clip, stops child
 * clips on frame 1 over two frames, then calls _loadEnd and the optional callback. OnDestroy
 * disposes the bundle manager and then calls _onDestroy.
 */
using UnityEngine;
using System.Collections;

namespace pumpkin.display
{
	
	using pumpkin;
	using pumpkin.swf;
	using pumpkin.events;
	using pumpkin.net;
	using System;
	using UniLinq;
	
	[ ExecuteInEditMode ]
	public class ML_NguiMovieClip : MovieClipBehaviour {
		public const float m_ScreenX = 640f;
		public const float m_ScreenY = 960f;
		[NonSerialized]
		public UIWidgetUniSwf	widget;
		
		/// <summary>
		/// Only one manager is kept: a new load disposes the previous one before requesting.
		/// </summary>
		protected AssetBundleManager2 m_abm;
		
		protected bool m_bShow;
		
		public enum LoadMode
		{
			AUTO	 = 0,
			MANUAL	 = 1
		}
		public LoadMode 		m_LoadMode;
		public bool m_bLoading { get; protected set; }

		public void LoadSWFByAssetBundle( string i_FolderName, string i_SymbolName, System.Action i_LoadCompCB = null  )
		{
			// The flag is set before the coroutine starts so callers see loading at once, and it
			// is cleared only once the clip is ready.
			m_bLoading = true;
			
			StartCoroutine(LoadSWFByAssetBundleCoroutine(i_FolderName,i_SymbolName,i_LoadCompCB));
		}
		
		public override void Awake () {
			base.Awake();
			widget = GetComponent<global::UIWidgetUniSwf>();
		}
		
		/// <summary>
		/// This requires a UIWidgetUniSwf on the same object, since widget comes from GetComponent
		/// in Awake. Only the widget is toggled, not the renderer.
		/// </summary>
		public void Show( bool i_Bool )
		{
			m_bShow = i_Bool;
			widget.enabled = i_Bool;
		}
		
		
		protected IEnumerator LoadSWFByAssetBundleCoroutine(string folderName, string symbolName, System.Action m_LoadCompCB)
		{
			if (m_abm != null)
			{
				m_abm.Dispose();
				m_abm = null;
			}

			m_abm = new AssetBundleManager2();
			m_abm.RequestSWF(folderName, symbolName);
			while (m_abm.IsLoading())
			{
				yield return null;
			}

			string path = "Resources/"+symbolName+".swf:"+symbolName;

			UniSwfCustomShaderResourceLoaderForAssetBundle loader = new UniSwfCustomShaderResourceLoaderForAssetBundle(Shader.Find ("Sprites/Default"));
			MovieClip mc;
			if(loader == null || loader.baseBitmapShader == null)
			{
				// シェーダーが見つかんなかったので、シェーダー指定なし
				mc = base.loadMovieClip (path);
			}
			else
			{
				// 先に消す
				this.stage.removeAllChildren();

				// 自分でMCロード
				var uri = new SwfURI(path);
				this.swf = uri.swf;
				this.symbolName = uri.linkage;
				this.movieClip = new MovieClip(loader, path);
				this.stage.addChild(this.movieClip);
				mc = this.movieClip;
			}
			
			/*ML版処理*/
			
			transform.localScale = Vector3.one;
			// Sets x to -320 and moves y up by 480, half of m_ScreenX and m_ScreenY. Unlike
			// UIMovieClip, y keeps its existing offset.
			transform.localPosition = new Vector3(-320f,transform.localPosition.y + 480f,0f);
			// The renderer stays hidden during setup. AUTO re-enables it two frames later, and
			// MANUAL leaves it hidden.
			gameObject.renderer.enabled = false;
			m_bShow = false;
			
			yield return null;
			
			mc.getAllChildren().OfType<MovieClip>().Do(child => 
			{
				child.gotoAndStop(1);
			});
			yield return null;
			
			if(m_LoadMode == LoadMode.AUTO)
			{
				gameObject.renderer.enabled = true;
			}
			
			m_bLoading = false;

			// The subclass setup (such as blinking) runs after every load, with or without a callback.
			_loadEnd();
			if(m_LoadCompCB != null)
			{
				m_LoadCompCB();
			}
		}
		
		void OnDestroy()
		{
			if (m_abm != null)
			{
				m_abm.Dispose();
				m_abm = null;
			}

			_onDestroy();
		}
		
		protected virtual void _loadEnd(){}
		protected virtual void _onDestroy(){}
	}
}
