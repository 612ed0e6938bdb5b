/*
 * Static helpers for Unity models: merging renderer bounds across a hierarchy, picking the
 * renderer whose bounds centre sits lowest, walking a GameObject tree depth-first with a callback,
 * building and attaching AnimationEvents, and reading fields from underscore-separated names.
 * GetGroundMeshes keeps, per mesh object, the triangles whose three corners lie close to the
 * lowest world height and rebuilds them as new meshes in another transform's local space.
 * ListUpBounds splits a mesh's index list into vertex-connected pieces and returns one Bounds per
 * piece. AvatarModelPartsVisibilityByLayer groups renderers by the part field of their names and
 * hides all but the first layer number of each group. The hierarchy walks mostly go through
 * HierarchyUtility callbacks that fill locals captured by lambdas.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// モデルのユーティリティクラス。
/// </summary>
public static class ModelUtility
{
	/// <summary>
	/// モデルの範囲を取得。
	/// </summary>
	/// <param name="i_mdl">モデル.</param>
	public static Bounds GetModelBounds(GameObject i_mdl)
	{
		// Starts as a zero-size Bounds at the origin, which is what comes back when the tree has
		// no renderers.
		Bounds bounds = new Bounds();
		Renderer[] rends = i_mdl.GetComponentsInChildren<Renderer>();
		for(int i=0;i<rends.Length;i++)
		{
			// The first renderer seeds the result rather than being encapsulated into the default,
			// which would otherwise always stretch the box to include the origin.
			if(i==0)
			{
				bounds = rends[0].bounds;
			}
			else
			{
				bounds.Encapsulate(rends[i].bounds);
			}
		}
		return bounds;
	}

	/// <summary>
	/// 位置が最も低い時のモデルの範囲を取得する
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <returns></returns>
	public static Bounds? GetModelBoundsAtLowestPosition(GameObject obj)
	{
		// Stays null until a renderer is visited, so a hierarchy without renderers returns null.
		Bounds? center = null;
		HierarchyUtility.TraverseRenderer(obj.transform, (r) => 
		                                  {
			if(!center.HasValue)center = r.bounds;
			else
			{
				// Compares bounds centres, not bottoms, and strict greater-than keeps the earlier
				// renderer on ties; e.g. A centred at y 1.0 with extent 0.2 beats B centred at 1.5
				// with extent 1.0, even though B reaches down to 0.5.
				if(center.Value.center.y > r.bounds.center.y)
				{
					center = r.bounds;
				}
			}
		});
		return center;
	}

	/// <summary>
	/// 位置が最も低い時のモデルの範囲を持つレンダラーを取得する
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <returns></returns>
	public static Renderer GetModelRendererBoundsAtLowestPosition(GameObject obj)
	{
		// Same selection rule as GetModelBoundsAtLowestPosition, returning the renderer itself;
		// null when none is found.
		Renderer render = null;
		Bounds? center = null;
		HierarchyUtility.TraverseRenderer(obj.transform, (r) => 
		                                  {
			if(!center.HasValue)
			{
				center = r.bounds;
				render = r;
			}
			else
			{
				if(center.Value.center.y > r.bounds.center.y)
				{
					center = r.bounds;
					render = r;
				}
			}
		});
		return render;
	}

  /// <summary>
  /// GameObjectのツリーを、ゲームオブジェクトを引数に持つAction型のメソッドに適用する。
  /// </summary>
  public static void callbackGameObjectRecursive(GameObject i_obj, Action<GameObject> i_callback)
  {
		// A null callback skips the whole tree; otherwise each node is visited before its
		// children, recursing once per child Transform.
		if(i_callback == null)
		{
			return;
		}
    i_callback(i_obj);
    foreach (Transform p in i_obj.transform)
    {
      GameObject go = p.gameObject;
      callbackGameObjectRecursive(go, i_callback);
    }
  }

  /// <summary>
  /// GameObjectのツリーを、ゲームオブジェクトと任意のパラメータを引数に持つAction型のメソッドに適用する。
  /// </summary>
  public static void callbackGameObjectRecursive<T>(GameObject i_obj, T i_param, Action<GameObject,T> i_callback)
  {
		// Same pre-order walk, passing the same i_param value to every node.
		if(i_callback == null )
		{
			return;
		}
		i_callback(i_obj, i_param);
    foreach (Transform p in i_obj.transform)
    {
      GameObject go = p.gameObject;
      callbackGameObjectRecursive(go, i_param, i_callback);
    }
  }

	/// <summary>
	/// アニメーションイベント追加
	/// </summary>
	/// <param name="i_animation">Animation</param>
	/// <param name="i_anim_name">アニメーション名</param>
	/// <param name="i_add_event">追加するアニメーションイベントデータ</param>
  public static void AddAnimationEvent(Animation i_animation ,string i_anim_name ,AnimationEvent i_add_event)
  {
		AnimationClip animation_clip =null;
    // If several states share the name, the last one found wins; no match makes the call a no-op.
    foreach (AnimationState state in i_animation)
    {
			if(state.name == i_anim_name)
			{
				animation_clip = state.clip;
			}
    }

		if(animation_clip==null)
		{
			return;
		}

		animation_clip.AddEvent(i_add_event);
  }

	/// <summary>
	/// モデルの名前からアバターの体型を文字列で返します。
	/// 例武器とかで使われています
	/// </summary>
	/// <returns>The avatar body type.</returns>
	/// <param name="i_mdl_root">I_mdl_root.</param>
  public static string GetAvatarBodyType2ModelName(GameObject i_mdl_root)
  {
    // Takes the second underscore field of the object name, e.g. "Foo_AM_01" gives "AM"; parts[1]
    // needs at least two fields, which the assert checks.
    string[] parts = i_mdl_root.name.Split('_');
    AppUtility.Assert(parts.Length >= 2, "アバターモデル名規約違反より体型情報取得できない", ErrorCode.PROGRAMMER_ERROR);
    return parts[1];
  }

	/// <summary>
	/// アニメーション名からモーション名を取得
	/// </summary>
  public static string GetMotionNameByAnimationName( string i_animation_name )
  {
    // Returns the last underscore field, e.g. "atk_idle" gives "idle"; a name without underscores
    // comes back whole.
    string[] parts = i_animation_name.Split('_');
    return parts[parts.Length-1];
  }
  
	/// <summary>
	/// アニメーションイベント生成
	/// </summary>
	/// <returns>The animation event.</returns>
	/// <param name="i_event_handler_name">アニメーションのイベントハンドラ名</param>
	/// <param name="i_event_frame">呼ばれるフレーム</param>
	/// <param name="i_frame_rate">対応するアニメーションのフレームレート</param>
	public static AnimationEvent CreateAnimationEvent(string i_event_handler_name, string i_param, int i_event_frame, float i_frame_rate)
	{
		AnimationEvent hit_end_event = new AnimationEvent();
		hit_end_event.functionName = i_event_handler_name;
		hit_end_event.stringParameter = i_param;
		// Converts a frame index to seconds, with the int promoted to float, e.g. frame 15 at 30
		// fps gives 0.5 s; a frame rate of 0 yields infinity or NaN.
		hit_end_event.time = i_event_frame/i_frame_rate;
		return hit_end_event;
	}

	/// <summary>
	/// モデルの表示状態を操作する
	/// </summary>
	/// <param name="i_gameobject">I_gameobject.</param>
	/// <param name="bVisible">If set to <c>true</c> b visible.</param>
	public static void SetVisibilty(GameObject i_gameobject,bool bVisible){
		// Only Renderer.enabled is changed; the GameObjects stay active, so their scripts and
		// colliders keep running.
		Renderer render = i_gameobject.GetComponent<Renderer>();
		if(render){
			render.enabled = bVisible;
		}
		Renderer[] childrenRenders = i_gameobject.GetComponentsInChildren<Renderer>();
		foreach(Renderer childrenRender in childrenRenders){
			childrenRender.enabled = bVisible;
		}
	}

	/// <summary>
	/// ラジアン角を度角に変更するメソッド
	/// </summary>
	/// <param name="i_radian">ラジアン角</param>
	public static float RadToDeg(float i_radian)
	{
		return i_radian*Mathf.Rad2Deg;
	}

	/// <summary>
	/// 度角をラジアン角に変更するメソッド
	/// </summary>
	/// <param name="i_degree">度角</param>
	public static float DegToRad(float i_degree)
	{
		return i_degree*Mathf.Deg2Rad;
	}
	
	/// <summary>
	/// アニメーションを設定
	/// </summary>
	/// <param name="i_src_anim">元Animation</param>
	/// <param name="i_dst_anim">Animation</param>
	public static void SetUpAnimation(Animation i_src_anim ,Animation i_dst_anim)
	{
		foreach (AnimationState state in i_src_anim)
		{
			// Clips whose name already exists on the destination are left alone, so repeated calls
			// add nothing new.
			if (i_dst_anim.GetClip(state.clip.name) == false)
			{
				i_dst_anim.AddClip(state.clip, state.clip.name);
			}
		}
	}

	/// <summary>
	/// 画面横のFOVを入力に画面縦のFOV求めるメソッド
	/// </summary>
	/// <returns>The vertical fov by horizontal.</returns>
	/// <param name="i_horizontal_fov">横のFOV</param>
	/// <param name="i_screen_w">画面横のサイズ</param>
	/// <param name="i_screen_h">画面縦のサイズ</param>
	public static float GetVerticalFovByHorizontal(float i_horizontal_fov, float i_screen_w,float i_screen_h)
	{
		//アスペクト比を求める
		float aspect =i_screen_h / i_screen_w;
		// Uses vertical = 2·atan(tan(h/2)·height/width); e.g. 90° on 1920×1080 gives tan 45° = 1,
		// times 0.5625, atan ≈ 29.4°, doubled ≈ 58.7°.
		return RadToDeg(2 * Mathf.Atan(Mathf.Tan(DegToRad(i_horizontal_fov) / 2) * aspect));
	}
  
   /// <summary>
	/// ゲームオブジェクトを複製するメソッド
	/// </summary>
	/// <returns>The object.</returns>
	/// <param name="i_original">ゲームオブジェクト</param>
	public static UnityEngine.Object InstantiateObject(UnityEngine.Object i_original)
	{
		string cloneStr = "(Clone)";
		UnityEngine.Object res = UnityEngine.Object.Instantiate(i_original);
		AppUtility.Assert(res!=null,"["+ res.name+"]Instance Fail", ErrorCode.PROGRAMMER_ERROR);
		// Cuts the "(Clone)" suffix that Unity appends to instantiated names by removing its
		// length from the end, e.g. "Sword(Clone)" becomes "Sword".
		res.name = res.name.Substring(0,res.name.Length - cloneStr.Length);
		return res;
	}

	/// <summary>
	/// 地面を構成するポリゴン集合のメッシュを取得
	/// </summary>
	/// <returns>The mesh of ground.</returns>
	/// <param name="obj">Object.</param>
	/// <param name="space">Space.</param>
	/// <param name="ratioHeight">Ratio height.</param>
	public static List<Mesh> GetGroundMeshes(GameObject obj, Transform space , int ratioHeight= 1)
	{
		// A MeshFilter object counts only with an enabled renderer; otherwise an enabled
		// SkinnedMeshRenderer supplies its sharedMesh, and null excludes the object.
		Func<GameObject, Mesh> getMesh = (o) =>
		{
			MeshFilter mf= o.GetComponent<MeshFilter>();
			if(mf != null && o.renderer != null &&  o.renderer.enabled)
			{
				return mf.mesh;
			}
			
			SkinnedMeshRenderer mr =  o.GetComponent<SkinnedMeshRenderer>();
			if(mr != null && mr.enabled)
			{
				return mr.sharedMesh;
			}
			return null;
		};

		List<GameObject> meshobjs = new List<GameObject>();

		HierarchyUtility.TraverseGameObject(obj.transform, (t) => 
		                                  {
			if(getMesh(t.gameObject)!= null)
			{
				meshobjs.Add(t.gameObject);
			}
		});

		// Returns null rather than an empty list when no qualifying mesh object exists.
		if(meshobjs == null || meshobjs.Count == 0) return null;
		Mesh mesh = null;

		// 頂点の高さ取得
		float minHeight = float.MaxValue;
		float maxHeight = float.MinValue;
		int totalvertNum = 0;
		// The first pass finds the lowest world-space vertex y across all qualifying meshes, which
		// anchors the ground band below.
		foreach(var go in meshobjs)
		{
			Mesh m = getMesh(go);
			if(m == null)
			{
				continue;
			}
			totalvertNum += m.vertexCount;
			foreach(var v in m.vertices)
			{
				var tv = go.transform.TransformPoint(v);
				if(tv.y > maxHeight)
				{
					maxHeight = tv.y;
				}
				if(tv.y < minHeight)
				{
					minHeight = tv.y;
				}
			}
		}

		// 各オブジェクト毎に、地面であると判定される頂点リストを作成。
		List<List<int>> groundVertIntDict = new List<List<int>>(); 
		for(int i=0;i<meshobjs.Count;i++)
		{
			GameObject go = meshobjs[i];
			List<int> vlist = new List<int>();
			Mesh m = getMesh(go);
			if(m.vertices != null && m.vertices.Length > 0)
			{
				for(int j=0;j<m.vertices.Length;j++)
				{
					Vector3 v = m.vertices[j];
					Vector3 tv = go.transform.TransformPoint(v);
					// A vertex is ground when its world y is below minHeight + 0.5·ratioHeight,
					// e.g. minHeight 2.0 with ratioHeight 1 keeps y < 2.5; stored values are
					// indices into that mesh's own vertex array.
					if(tv.y < minHeight + 0.5f*ratioHeight)
					{
						vlist.Add(j);
					}
				}
			}
			groundVertIntDict.Add(vlist);
		}

		// 新規のメッシュを複数作る。
		List<Mesh> dstmeshes = new List<Mesh>();

		for(int i=0;i<meshobjs.Count;i++)
		{
			GameObject go = meshobjs[i];
			List<int> nums = groundVertIntDict[i];
			List<int> tmptrs = new List<int>();

			mesh = null;

			if(nums.Count != 0)
			{
				Mesh m = getMesh(go);
				
				int[] tlist = m.triangles;
				if(tlist == null || tlist.Length == 0)
				{
					tlist = m.GetTriangles(0);
				}
				
				for(int j=0;j<tlist.Length;j+=3)
				{
					int n0 = tlist[j];
					int n1 = tlist[j+1];
					int n2 = tlist[j+2];
					
					// A triangle is kept only when all three corners are ground vertices, and it
					// is stored as n0, n2, n1, which reverses its winding and so its facing in the
					// output mesh.
					if(nums.FindIndex((n)=>{return n == n0;}) >=0 && nums.FindIndex((n)=>{return n == n1;})>=0&&nums.FindIndex((n)=>{return n == n2;})>=0 )
					{
						tmptrs.Add(n0);
						tmptrs.Add(n2);
						tmptrs.Add(n1);
					}
				}

				if(tmptrs.Count != 0)
				{
					// 新規のメッシュを作る
					Vector3[] newverts = new Vector3[nums.Count];

					// New vertex k is original vertex nums[k], moved from the object's local space
					// to world and then into space's local space, so every output mesh shares one
					// frame.
					for(int k=0;k<nums.Count;k++)
					{
						Vector3 worldPos = go.transform.TransformPoint(m.vertices[nums[k]]);
						Vector3 localpos = space.transform.InverseTransformPoint(worldPos);
						newverts[k]= localpos;
					}
					int[] newtriangles = new int[tmptrs.Count];
					for(int k=0;k<tmptrs.Count;k++)
					{
						// Maps each original index to its position in nums, e.g. nums [4, 9, 12]
						// turns 9 into 1; every kept corner came from nums, so the lookup finds
						// it.
						int number = nums.FindIndex((n)=>{return n == tmptrs[k];});
						if(number < 0)
						{
							throw new Exception();
						}
						newtriangles[k] = number;
					}

					mesh = new Mesh();
					mesh.vertices = newverts;
					mesh.triangles = newtriangles;
					
					mesh.RecalculateNormals();
					mesh.RecalculateBounds();

					// Objects without a fully ground triangle add nothing, so the result can be
					// shorter than the object count or empty.
					dstmeshes.Add(mesh);
				}
			}
		}

		return dstmeshes;
	}

	// Mesh内の頂点を固まり単位で分割し、その固まりの座標の中心を付近を計算して、その領域を表すBoundsを生成する
	// 実機2.2からpublicメソッドに変更
	// パーツ毎の外接矩形を計算するため
	public static Bounds[] ListUpBounds(Mesh mesh)
	{
		List<Bounds> boundsList = new List<Bounds>();

		List<int> trslist = new List<int>();
		
		// Takes indices from the front of the working list; null once it is empty.
		Func<int?> popTriangle = () =>
		{
			if(trslist.Count == 0)return null;
			int num = trslist[0];
			trslist.RemoveAt(0);
			return num;
		};
		
		// Index source is the full triangles array, otherwise submesh 0, and submesh 1 only when
		// submesh 0 is empty.
		if(mesh.triangles != null && mesh.triangles.Length > 0)
		{
		  trslist.AddRange(mesh.triangles);
		}
		else if(mesh.subMeshCount > 0 && mesh.GetTriangles(0).Length > 0)
		{
			int[] trs = mesh.GetTriangles(0);
			trslist.AddRange(trs);
		}
		else if(mesh.subMeshCount > 1&& mesh.GetTriangles(1).Length > 0)
		{
			int[] trs = mesh.GetTriangles(1);
			trslist.AddRange(trs);
		}
		
		// With no triangles, one Bounds covers every vertex, seeded as a 0.001-unit box at the
		// first; a mesh without vertices yields a single default Bounds.
		if(trslist.Count == 0)
		{
			Bounds b = new Bounds();
			for(int j=0;j< mesh.vertexCount;j++)
			{
				Vector3 v = mesh.vertices[j];
				if(j==0)
				{
					b = new Bounds(v,Vector3.one*0.001f);
				}
				else
				{
					b.Encapsulate(v);
				}
			}
			boundsList.Add(b);
			return boundsList.ToArray();
		}

		while(trslist.Count > 0)
		{
			List<int> groupTrsList = new List<int>();
			
			Action<int> push_into_groupTrsList = (i) =>
			{
				if(groupTrsList.FindIndex((m)=>{return m == i;})<0)
				{
					groupTrsList.Add(i);
				}
			};
			
			// Each group is seeded with the next three indices, one triangle; an index count not
			// divisible by three ends in an exception.
			int? n0 = popTriangle();
			
			if(n0 == null)
			{
				throw new Exception();
			}
			
			int? n1 = popTriangle();
			
			if(n1 == null)
			{
				throw new Exception();
			}
			
			int? n2 = popTriangle();
			
			if(n2 == null)
			{
				throw new Exception();
			}
			
			push_into_groupTrsList((int)n0);
			push_into_groupTrsList((int)n1);
			push_into_groupTrsList((int)n2);
			
			// Flood fill: repeatedly find a remaining index equal to a group vertex, remove its
			// whole triangle and add its corners, until no remaining triangle touches the group;
			// the scan restarts after each hit because adding to groupTrsList inside its own
			// foreach would invalidate the enumerator.
			bool bloop = true;
			
			while(bloop)
			{
				bloop = false;
				
				foreach(var n in groupTrsList)
				{
					int index = trslist.FindIndex((i)=>{return i == n;});
					if(index >= 0)
					{
						bloop = true;

						//連続する３点の三角形の頂点を取得
						int triIndex = index/3*3;
						int v0 = trslist[triIndex];
						int v1 = trslist[triIndex+1];
						int v2 = trslist[triIndex+2];
						// Removed from the highest position down so earlier positions stay valid;
						// since whole triples leave the list, index/3*3 still finds triangle
						// starts, e.g. position 7 maps to 6.
						trslist.RemoveAt(triIndex+2);
						trslist.RemoveAt(triIndex+1);
						trslist.RemoveAt(triIndex);

						push_into_groupTrsList(v0);
						push_into_groupTrsList(v1);
						push_into_groupTrsList(v2);
						break;
					}
				}
			}
			
			// Box of the group's vertices in mesh space with the same 0.001 seed; e.g. a mesh of
			// two separate quads yields two Bounds.
			Bounds groupbounds = new Bounds();
			for(int i=0;i< groupTrsList.Count;i++)
			{
				Vector3 v = mesh.vertices[groupTrsList[i]];
				if(i==0)
				{
					groupbounds = new Bounds(v,Vector3.one*0.001f);
				}
				else
				{
					groupbounds.Encapsulate(v);
				}
			}
			boundsList.Add(groupbounds);
		}
		return boundsList.ToArray();
	}
	// LayeredMeshとしてクリッピング用のデータに使う
	// レイヤー単位の外接矩形を、レイヤーを構成するパーツメッシュ毎にListUpBoundsで計算し、
	// それらの境界を全て含むBoundsを作る	
  public static Bounds? GetModelMeshBounds(GameObject go)
  {
    // Null when no object in the tree has a renderer; a renderer with neither MeshFilter nor
    // SkinnedMeshRenderer contributes a default Bounds at the origin, which then gets
    // encapsulated.
    Bounds? rect=null;
		HierarchyUtility.TraverseGameObject(go.transform,(t) =>
		{
			if(t.renderer == null)
				return;
			Bounds tmpbounds = new Bounds();
			if(t.GetComponent<MeshFilter>()!=null)
			{
				MeshFilter mf = t.GetComponent<MeshFilter>();
      	tmpbounds = t.renderer.bounds;
			}
			else if(t.GetComponent<SkinnedMeshRenderer>()!=null)
			{
				SkinnedMeshRenderer smr = t.GetComponent<SkinnedMeshRenderer>();
				tmpbounds = smr.bounds;
			}
			if(!rect.HasValue)
			{
				rect=tmpbounds;
			}
			else
			{
				var tmpbounds2 = rect.Value; 
				tmpbounds2.Encapsulate(tmpbounds);
				rect=tmpbounds2;
			}
		});
    return rect;
  }

	/// <summary>
	/// アバター体型のストリング
	/// </summary>
	/// <returns>The avatar body type.</returns>
	/// <param name="i_str">I_str.</param>
	static string _CheckAvatarBodyStr(string i_str)
	{
		// Returns the input only for the listed two-letter codes and null for anything else,
		// including null input.
		if(i_str == "AM")return i_str;
		if(i_str == "AL")return i_str;
		if(i_str == "AB")return i_str;
		if(i_str == "AJ")return i_str;
		if(i_str == "AL")return i_str;
		return null;
	}

	
  /// <summary>
  /// マテリアル名を指定して任意のマテリアルを取得する
  /// </summary>
  /// <returns>The material by render.</returns>
  /// <param name="i_render">I_render.</param>
  /// <param name="i_material_name">I_material_name.</param>
  public static Material GetMaterialByRender( UnityEngine.Renderer i_render , string i_material_name)
  {
    // Returns the first material whose name matches exactly, or null.
    foreach(var mat in i_render.materials)
    {
      if(mat.name == i_material_name)
      {
        return mat;
      }
    }
    
    return null;
  }

	/// <summary>
	/// マテリアル名を取得するメソッド
	/// </summary>
	/// <returns>The material name.</returns>
	/// <param name="i_render">I_render.</param>
  public static string[] GetMaterialName( UnityEngine.Renderer i_render )
  {
    // One entry per material slot, in slot order.
    string[] materialNames1 =  new string[i_render.materials.Length];
    for(int i=0;i<i_render.materials.Length;++i)
    {
      materialNames1[i] = i_render.materials[i].name;
    }
    return materialNames1;
  }

	/// <summary>
	/// アバターモデルをパーツ大別できる名前に変換してからレイヤー管理する
	/// </summary>
	/// <param name="i_model">I_model.</param>
	public static void AvatarModelPartsVisibilityByLayer(GameObject i_model)
	{
		// レイヤー名のディクショナリ
		Dictionary<string, List<Renderer>> obj_layer_list = new Dictionary<string, List<Renderer>>();

		HierarchyUtility.TraverseRenderer(i_model.transform, (r) => 
		                                  {
			// ゲームオブジェクトの名前を元に、レイヤーを分類する。
			// 複数パーツ集めないと一つのレイヤー構築ができない部分はここで辞書を組む
			// アクセサリーがとりあえず
			var objName = r.gameObject.name.Split('_');
			// Only names with exactly four underscore fields and a recognised body code in field 0
			// take part; field 1 is the group key and field 2 the layer number, e.g.
			// "AM_hair_02_a" joins group "hair" at layer "02".
			if( objName.Length != 4)
			{
				return;
			}
			var bodyType = _CheckAvatarBodyStr(objName[0]);
			if(bodyType==null)
			{
				return;
			}
			var partsType = objName[1];
			var layerNumber = objName[2];
			var layerName = partsType;
			if(obj_layer_list.ContainsKey(layerName))
			{
				List<Renderer> outList = obj_layer_list[layerName];
				outList.Add(r);
			}
			else
			{
				List<Renderer> outList = new List<Renderer>();
				outList.Add(r);
				obj_layer_list.Add(layerName, outList);
			}
		});
		
		// 可視状態確認
		foreach(var kvp in obj_layer_list)
		{
			// Sorts each group by field 2 in descending string order, so "02" precedes "01";
			// numbers of different width compare as text.
			kvp.Value.Sort((a,b) => {
				var l = a.gameObject.name.Split('_');
				var r = b.gameObject.name.Split('_');
				var res = l[2].CompareTo(r[2]);
				return res*-1;
			});
			
			// Renderers sharing the first layer number stay as they are; from the first different
			// number on, bInvisible stays set and every later renderer is disabled and its
			// GameObject deactivated, e.g. layers 03, 03, 02, 01 keep both 03 and hide 02 and 01.
			bool bTop = true;
			bool bInvisible = false;
			string currentObjPartNumber=null;
			foreach(var layerr in kvp.Value)
			{
				var objName = layerr.gameObject.name.Split('_');
				var layerPartNumber = objName[2];

				// 次の細分化パーツに移ったらフラグを立てる
				if(bTop == false)
				{
					if(currentObjPartNumber!=layerPartNumber)
					{
						bInvisible = true;
					}
				}
				
				if(bInvisible == true)
				{
					layerr.gameObject.SetActive(false);
					layerr.enabled=false;
				}
				currentObjPartNumber=layerPartNumber;
				
				bTop = false;
			}
		}
	}
}
