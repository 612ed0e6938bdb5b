/*
 * An NGUI UISprite that hosts a UniSwf movie clip. The movieClipBehaviour property adds the clip
 * component on first access. Both loaders fill it, from Resources or from an SWF fetched with
 * AssetBundleManager2. They stop each child clip on frame 1, force one redraw through Reflesh,
 * hide the clip and call the completion callback. Play does nothing until isLoadingComplete is
 * set. Each LateUpdate copies the widget's render queue and colour onto the renderer's materials.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using pumpkin.display;
using pumpkin.swf;
using System;


public class UIMovieClipBehaviour : UISprite
{
	/// <summary>
	/// Half of these, 320 and 480, match the offset the loaders give localPosition.
	/// </summary>
	public const float ScreenX = 640f;
	public const float ScreenY = 960f;

	// -------------------------------------------------------------------------
	/// Prop: Fields

	protected MLMovieClipBehaviourForNGUI	_movieClipBehaviour;
	protected AssetBundleManager2 abm = null;
	


	// -------------------------------------------------------------------------
	/// Prop: Property

	// MovieClipBehaviour
	public MLMovieClipBehaviourForNGUI movieClipBehaviour
	{
		get
		{
			if (_movieClipBehaviour == null) 
			{
				_movieClipBehaviour					= base.gameObject.AddComponent<MLMovieClipBehaviourForNGUI>();
				_movieClipBehaviour.drawScale		= Vector2.one;
				_movieClipBehaviour.useFastRenderer = false;

				// The nested movieClipBehaviour call re-enters this getter, which now returns the
				// stored component instead of adding another; the object must have a parent.
				_movieClipBehaviour.gameObject.layer = movieClipBehaviour.transform.parent.gameObject.layer;
			}

			return _movieClipBehaviour;
		}
	}

	// ロード中
	public bool isLoading{ get; protected set; } 			// ロード中か
	// ロード終了
	public bool isLoadingComplete{ get; protected set; }	 // ロード終了しているか



	// -------------------------------------------------------------------------
	/// Prop: Static Functions

	// 生成
	public static UIMovieClipBehaviour Create( GameObject parent )
	{
		// まず自身を生成
		GameObject			parentObj		= Resources.Load< GameObject >( "Prefabs/Common/UIMovieClipBehaviour" );
		// The prefab must carry a UIMovieClipBehaviour; it is parented only after instantiation.
		UIMovieClipBehaviour instObj		= ( Instantiate( parentObj ) as GameObject ).GetComponent< UIMovieClipBehaviour >();

		instObj.transform.parent = parent.transform;
		
		return instObj;
	}
	
	public virtual void LoadFromResources( string linkage, Action complete = null ) 
	{
		StartCoroutine( LoadFromResourcesCoroutine( linkage, complete ) );
	}

	public virtual void LoadFromAssetBundle( string folderName, string symbolName, Action complete = null )
	{
		StartCoroutine( LoadSWFByAssetBundleCoroutine( folderName, symbolName, complete ) );
	}

	// 各アニメーション再生開始
	public void Play()
	{
		// Calls made before loading finishes are dropped, not queued.
		if( !isLoadingComplete )
		{
			return;
		}
		
		movieClipBehaviour.movieClip.playAll();
		movieClipBehaviour.movieClip.visible = true;
	}

	// =========================================================================
	/// Prop: Coroutine

	protected IEnumerator< YieldInstruction > LoadFromResourcesCoroutine( string linkage, Action complete = null ) 
	{
		var loader						= new UniSwfCustomShaderResourceLoaderForAssetBundle( Shader.Find( "Sprites/Default" ) );
		
		var mc							= movieClipBehaviour.loadMovieClip( loader, linkage );
		
		this.transform.localScale			= Vector3.one;
		
		movieClipBehaviour.movieClip.getAllChildren().OfType< MovieClip >().Do( child =>
		{
			child.gotoAndStop( 1 );
		} );
		
		/// ロード完了
		this.isLoading					= false;
		this.isLoadingComplete			= true;

		// 幅合わせのために座標合わせ
		this.transform.localPosition		= new Vector3( -320, 480, 0 );
		
		Reflesh();
		
		// Reflesh has drawn the first frame; one frame later the clip is hidden until Play shows
		// it.
		yield return null;
		
		movieClipBehaviour.movieClip.visible = false;
		
		// 何か処理があったらコールバックしてやろう
		if( complete != null )
		{
			complete();
		}
	}

	protected IEnumerator< YieldInstruction > LoadSWFByAssetBundleCoroutine( string folderName, string symbolName, Action complete )
	{
		// 既存のアセットバンドルは破棄
		if (abm != null) 
		{
			abm.Dispose ();
		}
		
		
		// アセットバンドル読み込み開始
		abm = new AssetBundleManager2 ();
		while (abm == null) 
		{
			yield return null;
		}

		// Only this path sets isLoading true; LoadFromResources only clears it.
		this.isLoading 		= true;
		abm.RequestSWF( folderName, symbolName );
		
		while( abm.IsLoading() )
		{
			yield return null;
		}

		/// SWF読み込み処理
		string i_Path		= "resources/" + symbolName + ".swf:" + symbolName;
		var loader			= new UniSwfCustomShaderResourceLoaderForAssetBundle( Shader.Find( "Sprites/Default" ) );
		var mc				= movieClipBehaviour.loadMovieClip( loader, i_Path );
		
		this.transform.localScale			= Vector3.one;
		

		movieClipBehaviour.movieClip.visible = false;
		
		yield return null;
		
		movieClipBehaviour.movieClip.getAllChildren().OfType< MovieClip >().Do( child =>
		{
			child.gotoAndStop( 1 );
		} );
		yield return null;
		
		/// ロード完了
		this.isLoading					= false;
		
		this.isLoadingComplete			= true;
		
		Reflesh();
		
		// 幅合わせのために座標合わせ
		this.transform.localPosition		= new Vector3( -320, 480, 0 );
		
		movieClipBehaviour.movieClip.stopAll();
		movieClipBehaviour.movieClip.visible = false;
		
		// 何か処理があったらコールバックしてやろう
		if( complete != null )
		{
			complete();
		}
	}

	/// <summary>
	/// Turns editorPreview on for a moment and runs Awake, Update and renderFrame by hand to draw
	/// the current frame at once; finally restores the flag even if a call throws.
	/// </summary>
	protected void Reflesh() 
	{
		//-----------------------------------------
		// 再描画
		bool bEdditorPreview	= movieClipBehaviour.editorPreview;
		try
		{
			movieClipBehaviour.editorPreview = true;
			movieClipBehaviour.Awake();
			movieClipBehaviour.Update();
			movieClipBehaviour.renderFrame();
		}
		finally
		{
			// フラグを戻しておかないと、エディタで絵がぶれた動作をする
			movieClipBehaviour.editorPreview = bEdditorPreview;
		}
	}

	/// Only for NGUI / UISprite WORKAROUND
	Material[]		mats = null;
	/// <summary>
	/// Reading renderer.materials gives this renderer its own material instances, so the array kept
	/// last frame is destroyed before new ones are taken.
	/// </summary>
	protected void LateUpdate()
	{	
		// 前回複製されたマテリアルを破棄する
		if( mats != null )
		{
			mats.Do( mat => {
				Destroy( mat );
			} );
			
		}
		
		var widget = this;
		if (widget == null || widget.panel == null || renderer == null || renderer.materials == null) return;
		
		var color = DrawingColor();

		// Matching NGUI's draw call render queue keeps the clip sorted with the other widgets in
		// its panel.
		if (widget.drawCall != null)
		{
			renderer.materials.NotNull().Do( e =>
			{
				e.renderQueue = widget.drawCall.finalRenderQueue;
				e.color       = color;
			});
		} 
		else 
		{
			renderer.materials.NotNull().Do( e =>
			{
				e.color = color;
			});
		}
		
		if( null != renderer && null != renderer.materials )
		{
			mats = renderer.materials;
		}
	}
	
	protected Color32 DrawingColor()
	{
		Color		col				= this.color;
		// finalAlpha replaces the colour's own alpha.
		col.a						= this.finalAlpha;
		
		col							= NGUITools.ApplyPMA(col);
		
		// In linear colour space each channel is raised to 2.2, so 0.5 becomes about 0.22.
		if (QualitySettings.activeColorSpace == ColorSpace.Linear)
		{
			col.r = Mathf.Pow(col.r, 2.2f);
			col.g = Mathf.Pow(col.g, 2.2f);
			col.b = Mathf.Pow(col.b, 2.2f);
		}
		
		return col;
	}
	
	/// <summary>
	/// Disposes the manager still held from the last asset bundle load.
	/// </summary>
	protected virtual void OnDestroy()
	{
		if (abm != null)
		{
			abm.Dispose();
		}
	}
	
	
}
