/*
 * Hosts a swf MovieClip and renders it in one of two ways. Without onNGUI it uses its own
 * renderer; with onNGUI it copies each submesh of the generated mesh into a child
 * UIMovieClipWidget built from prefab. Loading runs in coroutines, either from Resources or from
 * an asset bundle. Both paths reset scale, stop every child clip on frame 1, set visibility from
 * loadMode, mark loading complete and then invoke the callback. Update does nothing until a load
 * has completed and Show(true) has been called.
 */
using UnityEngine;
using System.Collections;
using pumpkin.events;
using System.Collections.Generic;
using pumpkin.display;
using pumpkin.swf;
using pumpkin;
using System;
using UniLinq;

[Obsolete]
public class UIMovieClip : MovieClipBehaviour {
	#region public member variables
	public const float ScreenX = 640f;
	public const float ScreenY = 960f;

	/// <summary>
	/// This is disposed before each new asset bundle load and on destroy, so only the latest
	/// manager is kept.
	/// </summary>
	protected AssetBundleManager2 abm;
	
	protected bool show;
	public UIMovieClipWidget prefab;
	public enum LoadMode
	{
		AUTO	 = 0,
		MANUAL	 = 1
	}
	public LoadMode loadMode;
	public int offsetDepth;
	public bool onNGUI = true;
	#endregion
	
	
	#region public properties
	
	public bool isLoading { get; protected set; }	
	public bool isLoadingComplete { get; protected set; }
	#endregion
	private List<UIMovieClipWidget> children = new List<UIMovieClipWidget>();

	public override void Awake ()
	{
		base.Awake();
		// Rendering starts off. Show turns it on only outside NGUI mode; NGUI mode keeps the
		// renderer off and draws through child widgets.
		gameObject.renderer.enabled = false;
	}
	
	public override void Update ()
	{
		base.Update ();
		if(!isLoadingComplete) {
			return;
		}
		if(!show) {
			return;
		}
		if(!onNGUI) {
			return;
		}
		var mesh = GetComponent<MeshFilter> ().mesh;
		if (mesh == null) return;
		
		// The loop runs to the larger of the submesh count and the widget count. Missing widgets
		// are created on demand, and widgets beyond the submeshes are disabled, so widgets are
		// reused and never destroyed.
		for (int i = 0; i < mesh.subMeshCount || i < children.Count; i++)
		{
			if (i >= children.Count)
			{
				var go = Instantiate(prefab.gameObject) as GameObject;
				var child = go.GetComponent<UIMovieClipWidget>();
				children.Add(child);
				
				child.transform.parent = transform;
				// This offset is half of ScreenX and ScreenY, the same position used outside NGUI
				// mode.
				child.transform.localPosition += new Vector3(-320f,480f,0f);
			}

			if (i >= mesh.subMeshCount)
			{
				children[i].enabled = false;
				continue;
			}

			var triangles = mesh.GetTriangles (i);
			// Builds one SubmeshVertex per distinct index in ascending order, carrying its sorted
			// position, the original index and that vertex's position, uv and colour. For example,
			// triangles {7,3,7,9} yield 3, 7 and 9 at positions 0, 1 and 2.
			var dictionary = triangles.Distinct().OrderBy(e => e)
			                  .Select((e, index) => new SubmeshVertex<int,int,Vector3,Vector2,Color32>(index, e, mesh.vertices[e], mesh.uv[e], (Color32)mesh.colors[e])).ToDictionary(e => e.t, e => e);
			
			var c = children[i];
			c.enabled = true;
			var tuples = (from e1 in dictionary select e1.Value).ToArray();
			
			// Depth follows the submesh index shifted by offsetDepth, e.g. offsetDepth 10 gives
			// depths 10, 11 and 12 for three submeshes.
			c.depth = i + offsetDepth;
			c.SetOnFillParam(tuples.Select(e => e.v).ToArray(), tuples.Select(e => e.u).ToArray(), tuples.Select(e => e.c).ToArray(), triangles);
			
			// Each widget takes the shared material at the same index as its submesh.
			var material = renderer.sharedMaterials.Skip(i).FirstOrDefault();
			var shader = material.shader;
			c.overrideMaterial = material;
			c.overrideShader = shader;
		}
	}
	
	/// <summary>
	/// In NGUI mode only the flag changes, and that flag gates the widget update in Update.
	/// Otherwise the renderer is toggled directly.
	/// </summary>
	public void Show( bool val )
	{
		if(!onNGUI) {
			gameObject.renderer.enabled = val;
		}
		show = val;
	}
	
	
	public void LoadFromResources( string linkage, System.Action complete = null)
	{
		StartCoroutine(LoadFromResourcesCoroutine(linkage, complete));
	}
	
	/// <summary>
	/// Everything before the yield runs synchronously inside StartCoroutine, so the callback fires
	/// one frame after loading finishes.
	/// </summary>
	protected IEnumerator LoadFromResourcesCoroutine(string linkage, System.Action complete = null)
	{
		var mc = base.loadMovieClip(linkage);

		transform.localScale = Vector3.one;
		mc.getAllChildren().OfType<MovieClip>().Do(child => 
		                                           {
			child.gotoAndStop(1);
		});
		Show((loadMode == LoadMode.AUTO));
		isLoading = false;
		isLoadingComplete = true;
		if(!onNGUI) {
			transform.localPosition = new Vector3(-320f,480f,0f);
		}
		yield return null;
		if(complete != null) complete();
	}
	
	public void LoadFromAssetBundle( string folderName, string symbolName, System.Action complete = null )
	{
		StartCoroutine(LoadSWFByAssetBundleCoroutine(folderName,symbolName,complete));
	}

	protected IEnumerator LoadSWFByAssetBundleCoroutine(string folderName, string symbolName, System.Action complete)
	{
		
		if(abm!=null) abm.Dispose();
		
		abm = new AssetBundleManager2();
		while (abm==null) {
			yield return null;
		}

		// isLoading is set true only on this asset bundle path, not in the Resources load.
		isLoading = true;

		abm.RequestSWF(folderName,symbolName);
		while (abm.IsLoading()) {
			yield return null;
		}

		// The swf file and the symbol share one name, e.g. "abc" gives "Resources/abc.swf:abc".
		string path = "Resources/"+symbolName+".swf:"+symbolName;

		UniSwfCustomShaderResourceLoaderForAssetBundle loader = new UniSwfCustomShaderResourceLoaderForAssetBundle(Shader.Find ("Sprites/Default"));
		if(loader == null || loader.baseBitmapShader == null)
		{
			// シェーダーが見つかんなかったので、シェーダー指定なし
			base.loadMovieClip (path);
		}
		else
		{
			// 先に消す
			this.stage.removeAllChildren();

			// 自分でMCロード
			var uri = new SwfURI(path);
			this.swf = uri.swf;
			this.symbolName = uri.linkage;
			// This branch builds the clip with the custom loader and adds it to the stage
			// explicitly.
			this.movieClip = new MovieClip(loader, path);
			this.stage.addChild(this.movieClip);
		}
		transform.localScale = Vector3.one;
		
		yield return null;
		// Child clips are stopped on frame 1 one frame after creation, and visibility is applied
		// one frame later.
		movieClip.getAllChildren().OfType<MovieClip>().Do(child => 
		                                           {
			child.gotoAndStop(1);
		});
		
		yield return null;
		
		Show((loadMode == LoadMode.AUTO));
		isLoading = false;
		isLoadingComplete = true;
		if(!onNGUI) {
			transform.localPosition = new Vector3(-320f,480f,0f);
		}
		if(complete != null) complete();
	}
	
	void OnDestroy()
	{
		// Releases the last asset bundle manager when the object is destroyed.
		if (abm != null)
		{
			abm.Dispose();
		}	
	}
}
