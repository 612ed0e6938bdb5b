/*
 * Builds a slowly spinning preview of one item under this object, either from a single
 * loader-cached model or as an avatar outfit dressed onto the brownie skeleton. The string Create
 * path asks the sibling GarageModelLoader for the model, and when the load finishes the string
 * overload of CreateModelObject instantiates, recentres, scales and tilts it. The armor Create
 * path loads an outfit prefab, the ClothesData overload copies each piece onto the brownie's
 * bones, and SetSkinColor then loads any missing skin materials, hiding the model and blocking
 * input until LoadSkinColor applies them. Both paths replace m_obj_model through
 * DestroyModelObject, and Destroy clears m_callback so a load that finishes afterwards builds
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class GarageItemModel : MonoBehaviour
{
	private const float m_startRotateY = 90f;

	private GameObject m_obj_model;
	private GarageModelLoader m_loader;
	/// <summary>
	/// Outfit prefab from the armor load; the ClothesData overload of CreateModelObject looks up
	/// every piece under it, so it must be set before that overload runs.
	/// </summary>
	private GameObject m_obj_loaded;
	
	/// <summary>
	/// Set by each Create and cleared by Destroy; both load callbacks check it, so clearing it
	/// cancels a build whose load is still pending.
	/// </summary>
	private System.Action<string, float, float, GarageItemModelCreateFlags> m_callback;

	/// <summary>
	/// Names of skin materials whose load has already been started, checked by SetSkinColor so one
	/// material is not requested twice.
	/// </summary>
	List<string> loadStartMaterialNames;
	
	// grab reference to the brownie
	public GameObject brownie;
	private GameObject myModel = null;					// 前回ロードしたアバターモデル

	// AVATAR_MODEL_UPDATE追加
	private Transform myBoneRoot = null;				// ボーンの参照
	/// <summary>
	/// Every transform under the brownie's bone root, filled by InitBrownie and searched by name
	/// when outfit pieces are rebound.
	/// </summary>
	private Transform[] myBoneList;						// ボーンリスト
	/// <summary>
	/// One entry per instantiated outfit piece, walked by LoadedSkinData to apply colours once the
	/// skin materials are available.
	/// </summary>
	private List<RenderPriority> renderList;			// 適応レンダラリスト

	/// <summary>
	/// Bits combine with |, so createSimpleModel can add or remove each one; Default asks for no
	/// shader swap and no recentring.
	/// </summary>
	[System.Flags]
	public enum GarageItemModelCreateFlags
	{
		Default = 0,
		isChangeShader = 1,
		isAjustPos = 2,
		isAjustIgnoreZ = 4,
	}
	
	// Use this for initialization
	private void Start ()
	{
		// Create depends on this reference and SetSkinColor on the list, so neither should be
		// called before Start has run.
		m_loader = GetComponent<GarageModelLoader>();
		loadStartMaterialNames = new List<string> ();
	}
	
	// Update is called once per frame
	private void Update ()
	{
		// The holder and the brownie each turn one degree about Y per frame, so the spin speed
		// follows the frame rate.
		transform.Rotate(0,1,0);
		brownie.transform.Rotate(0,1,0);
	}
	
	private void OnDestroy()
	{
		DestroyModelObject();
	}
	
	public void Create(string model_name, float scale, float pos_y, GarageItemModelCreateFlags create_flags)
	{
		// Set before the request so the completion lambda can tell whether Destroy was called
		// while the load was running.
		m_callback = CreateModelObject;
		this.m_loader.Request(model_name, ()=>
		{
			if (m_callback != null)
			{
				m_callback(model_name, scale, pos_y, create_flags);
			}
		});
	}


	/// <summary>
	/// AVATAR_MODEL_UPDATE – キャラクター装備モデル作成
	///
	/// </summary>
	/// <param name="mst_character_armor">キャラクター装備マスターデータ</param>
	public void Create(NR_parts_mst_character_armor mst_character_armor)
	{
		// _/_/_/_/ コールバック
		m_callback = CreateModelObject;
		// _/_/_/_/ アバターデータIndex初期化
		AvatarDataUtil.Instance.IndexInit();
		// _/_/_/_/ 装備データ取得
		var clothesData = AvatarDataUtil.Instance.clothesDataIndex.GetData(mst_character_armor.model_ab, mst_character_armor, MLConstantEnum.AVATAR_BODY_TYPE.AB.ToString(), null);
		// _/_/_/_/ モデル名作成
		var path = clothesData.baseModelType + "/" + clothesData.modelName;
		// _/_/_/_/ モデルを読み込む
		AvatarDataUtil.Instance.LoderInstance.RequestOneModel(SysDef.ModelType.AVATAR, path, (Object e) => {
				m_obj_loaded = e as GameObject;
                // The ClothesData overload is called directly; m_callback here only shows that
                // Destroy has not run since this Create.
                if (m_callback != null)
                {
                    CreateModelObject(clothesData);
                }
		});
	}
	
	public void Destroy()
	{
		DestroyModelObject();
		// Cleared after the model is removed so a load still in flight returns without building a
		// new model.
		m_callback = null;
	}
	
	private void CreateModelObject(string model_name, float scale, float pos_y, GarageItemModelCreateFlags create_flags)
	{
		bool is_change_shader = ((create_flags & GarageItemModelCreateFlags.isChangeShader) != 0);
		bool is_ajust_pos = ((create_flags & GarageItemModelCreateFlags.isAjustPos) != 0);
		bool is_ajust_ignore_z =  ((create_flags & GarageItemModelCreateFlags.isAjustIgnoreZ) != 0);
		
		// Removing the old model and resetting scale and rotation first means the bounds below are
		// measured unscaled, and the old model, now inactive, is skipped by
		// GetComponentInChildren, which ignores inactive objects.
		this.DestroyModelObject();
		transform.localScale = Vector3.one;
		transform.localRotation = Quaternion.Euler(Vector3.zero);
		
		//モデル生成
		GameObject obj = m_loader.GetObject(model_name) as GameObject;

		m_obj_model = ModelUtility.InstantiateObject(obj) as GameObject;
		m_obj_model.transform.parent = transform;
		m_obj_model.transform.localPosition = Vector3.zero;
		
		if (is_change_shader)
		{
			HierarchyUtility.TraverseSetShader(m_obj_model.transform, Shader.Find("Unlit/Transparent Cutout"));
		}
		
		// ダンジョンルーム！
		
		if (model_name.StartsWith("DungeonRoom_"))
		{
			// shader设置
			foreach(Transform material in m_obj_model.transform)
			{
				// Only direct children are checked, and only these three names get the vertex
				// coloured mobile shader; all other children keep theirs.
				if (material.name == "cmn_item_in")
				{
					Material mtl = material.gameObject.renderer.material;
					if (mtl!=null)
					{
						mtl.shader = Shader.Find("Mobile/Vertex Colored");
					}
				}
				else if (material.name == "door_L")
				{
					Material mtl = material.gameObject.renderer.material;
					if (mtl!=null )
					{
						mtl.shader = Shader.Find("Mobile/Vertex Colored");
					}
				}
				else if (material.name == "door_R")
				{
					Material mtl = material.gameObject.renderer.material;
					if (mtl!=null)
					{
						mtl.shader = Shader.Find("Mobile/Vertex Colored");
					}
				}
			}
		}

		Animation animation = m_obj_model.GetComponent<Animation>();
		if (animation != null) 
		{
			// With autoplay off and playback stopped, the model holds still while the holder does
			// the spinning.
			animation.playAutomatically = false;
			animation.Stop();
		}
		
		// 위치 보정
		if (is_ajust_pos)
		{
			//* 中央値作成
			Vector3 med = Vector3.zero;
			
			// A skinned mesh is preferred and a MeshRenderer is used only when none exists; with
			// neither, the model stays at the origin plus pos_y.
			SkinnedMeshRenderer skinnedMesh = transform.GetComponentInChildren<SkinnedMeshRenderer> ();
			
			if (skinnedMesh != null) 
			{
				Mesh mesh = skinnedMesh.sharedMesh;
				Vector3 orgMeshCenter = skinnedMesh.bounds.center;
				Vector3 meshSize = skinnedMesh.localBounds.extents;

				Vector3 correct = -orgMeshCenter / 1.0f;
				
				// Large models are shrunk so their extents magnitude becomes 8: scale 1 with
				// magnitude 16 gives 1 * 8 / 16 = 0.5. A scale below 1 is left as given.
				if (meshSize.magnitude > 8 && scale >= 1) {
					scale = scale * 8 / meshSize.magnitude;
				}

				if (is_ajust_ignore_z)
				{
					// With isAjustIgnoreZ the model keeps its depth and is recentred only in X and
					// Y.
					correct.z = 0;
				}
				
				med += correct;
			} else {
				MeshRenderer meshRender = transform.GetComponentInChildren<MeshRenderer> ();
			
				if (meshRender != null) 
				{
					MeshFilter meshFiter = transform.GetComponentInChildren<MeshFilter> ();
					Mesh mesh = meshFiter.mesh;
					Vector3 meshSize = meshRender.bounds.extents;
					
					Vector3 orgMeshCenter = meshRender.bounds.center;
					Vector3 correct = -orgMeshCenter / 1.0f;
				
					if (meshSize.magnitude > 8 && scale >= 1) {
						scale = scale * 8 / meshSize.magnitude;
					}

					if (is_ajust_ignore_z)
					{
						correct.z = 0;
					}
					
					med += correct;
				}
			}
			
			// The negated bounds centre is applied as a world position while the holder is still
			// unscaled and unrotated.
			m_obj_model.transform.position = new Vector3 (med.x, med.y, med.z);
		}
		
		// pos_y is added whether or not recentring ran, for example -2 for melee weapons from
		// GarageItemViewer.
		m_obj_model.transform.position += new Vector3 (0f, pos_y, 0f);

		transform.localScale = new Vector3(scale, scale, scale);
		transform.localPosition = new Vector3(0,0,0);
		
		// Final pose: holder back at its local origin, tilted 15 degrees about X, then turned 180
		// degrees about Y.
		transform.localRotation = Quaternion.Euler(new Vector3(-15f, 0.0f, 0f));
		transform.Rotate(0, 180, 0);
	}
	
	// ModelしているModelの中央値取得
	private Vector3 getVerticesToMedianPos(Vector3[] vertices)
	{
		// max and min start at zero, so the box always contains the origin: x values 2 and 4 give
		// (4 + 0) / 2 = 2. Because of else if, a vertex that raises max is not also tested against
		// min.
		Vector3 median = Vector3.zero;
		Vector3 max = Vector3.zero;
		Vector3 min = Vector3.zero;

		int length = vertices.Length;
		for (int index =0; index < length; index ++) 
		{
			Vector3 dot = vertices[index];
			
			if (max.x < dot.x) {
				max.x = dot.x;
			} else if (min.x > dot.x) {
				min.x = dot.x;
			}

			if (max.y < dot.y) {
				max.y = dot.y;
			} else if (min.y > dot.y) {
				min.y = dot.y;
			}

			if (max.z < dot.z) {
				max.z = dot.z;
			} else if (min.z > dot.z) {
				min.z = dot.z;
			}
		}

		median = (max + min)/2f;

		return median;
	}


	// AVATAR_MODEL_UPDATE追加
	/// <summary>
	/// ボーン・レイヤー初期化
	/// </summary>
	public void InitBrownie()
	{
		// The bone root is the child named AVATAR_BONE_ROOT plus the AB body type, and the next
		// line needs it to exist.
		myBoneRoot = brownie.transform.FindChild(AvatarDataUtil.Instance.AVATAR_BONE_ROOT + MLConstantEnum.AVATAR_BODY_TYPE.AB.ToString());
		// GetComponentsInChildren includes the root itself, so it can be matched by name as well.
		myBoneList = myBoneRoot.gameObject.GetComponentsInChildren<Transform>();
		AvatarDataUtil.Instance.IndexInit();
		renderList = new List<RenderPriority>();
	}
	/// <summary>
	/// アバターをセットアップ
	/// </summary>
	/// <param name="clothesData">clothes定義</param>
	private void CreateModelObject(ClothesData clothesData)
	{
		this.DestroyModelObject();
		// Bones are collected lazily, the first time an outfit is built.
		if (null == myBoneRoot)
		{
			InitBrownie();
		}
		
		renderList = new List<RenderPriority>();
		List<SkinnedMeshRenderer> skinnedMeshRendererList = new List<SkinnedMeshRenderer>();
		List<ClothesModelData> clothesModelDataList = AvatarDataUtil.Instance.GetClothesModelDataList(clothesData);
		
		List<GameObject> loadedObjectList = new List<GameObject>();
		
		Vector3 median = Vector3.zero;
		Vector3 vertices = Vector3.zero;
		
		// One empty container under the brownie holds every piece, so DestroyModelObject removes
		// the whole outfit at once.
		m_obj_model = new GameObject();
		m_obj_model.transform.parent = brownie.transform;
		foreach(ClothesModelData clothesModelData in clothesModelDataList)
		{
			// _/_/_/_/ 各装備ファイルの名前を作っている
			var clothesTransform = m_obj_loaded.transform.FindChild(clothesModelData.dataPath + "/" + clothesModelData.clothesModelId);
			
			// _/_/_/_/ Transfromの情報をアバターにコピー
			var loadedCharacter = (GameObject)Object.Instantiate(clothesTransform.gameObject);
			loadedCharacter.transform.parent = m_obj_model.transform;
			if (null == loadedCharacter)
			{
				continue;
			}
			
			// _/_/_/_/ 描画優先度
			RenderPriority rp = new RenderPriority(loadedCharacter.gameObject, 0);
			// The colour code is stored now and applied later by LoadedSkinData, after the skin
			// materials exist.
			rp.SetColorCode(clothesData.colorCode, string.Empty);
			renderList.Add(rp);
			
			// _/_/_/_/ スキンメッシュ
			SkinnedMeshRenderer skinnedMeshRenderer = loadedCharacter.GetComponent<SkinnedMeshRenderer>();
			skinnedMeshRendererList.Add(skinnedMeshRenderer);
			
			// _/_/_/_/ ボーンの骨組みがしくじるのを防止
			Transform[] bones = skinnedMeshRenderer.bones;
			int bonesLength = bones.Length;
			int myBoneListLength = myBoneList.Length;
			Transform[] bonesNew = new Transform[bonesLength];
			
			// Each bone of the piece is replaced by the brownie transform of the same name, so the
			// clothing follows the brownie skeleton; bones with no match stay null and exceptions
			// from the comparison are ignored.
			for(int boneIndex = 0 ; boneIndex < bonesLength ; boneIndex++)
			{
				for(int myBoneIndex = 0; myBoneIndex < myBoneListLength; myBoneIndex++)
				{
					try
					{
						if(bones[boneIndex].name.Equals(myBoneList[myBoneIndex].name))
						{
							bonesNew[boneIndex] = myBoneList[myBoneIndex];
							break;
						}
					} catch (System.Exception)
					{
					}
				}
			}
			
			if (null == m_obj_model)
			{
				return;	// 強制破棄されたとき用
			}

			skinnedMeshRenderer.bones = bonesNew;
			skinnedMeshRenderer.updateWhenOffscreen = true;
			median = median + skinnedMeshRenderer.bounds.center;
	
		}

		// _/_/_/_/ 表示中心位置調整
		median = median / clothesModelDataList.Count;
		median.z = 0f;
		median.x = 0f;
		
		brownie.transform.position += -median;

		// _/_/_/_/ 顔・首・足の皮膚の色を作成して再びBodyへ当て直す
		foreach (SkinnedMeshRenderer e in skinnedMeshRendererList) 
		{
			// Pieces go through SetSkinColor one by one, sharing loadStartMaterialNames so each
			// material is requested once.
			SetSkinColor(e, clothesData);
		}
	}
	
	
	public void SetSkinColor(SkinnedMeshRenderer inMesh, ClothesData clothesData)
	{
		List<string> loadPaths = new List<string>();
		List<string> loadMaterialNames = new List<string>();
		
		// _/_/_/_/ 皮膚は、目元作るときにみた
		Material[] materials = inMesh.sharedMaterials;
		SkinDataIndex skinDataIndex = AvatarDataUtil.Instance.avatarSkinDataIndex;
		// Names for the default s1 skin colour and for the outfit's colour code are gathered into
		// one list.
		List<string> materialNames = skinDataIndex.GetColorNames(materials,
			                                                         AvatarDataUtil.SKIN_COLOR_CODE.s1.ToString(),
			                                                         SkinDataIndex.colorType._s);
		
		materialNames.AddRange(skinDataIndex.GetColorNames(materials, clothesData.colorCode, SkinDataIndex.colorType._c));
		
		
		int materialNamesLength = materialNames.Count;
		for (int index = 0; index < materialNamesLength; index++)
		{
			string materialName = materialNames[index];
			
			int idx = this.loadStartMaterialNames.FindIndex((string e)=>
			                                                {
				return e.Contains(materialName);
			});
			// _/_/_/_/ すでにストレージにある場合
			if (skinDataIndex.loadedStrage.ContainsKey(materialName) ||
			    this.loadStartMaterialNames.FindIndex((string e)=>
			                                          {
				return e.Contains(materialName);
			}) >= 0)
			{
				continue;
			}
			
			// The first two characters of the material name are passed as the colour part of the
			// asset path.
			string skinColor = materialName.Substring(0, 2);
			string loadPath =                                 AvatarDataUtil.Instance.GetAssetPath(materialName, 
			                                 skinColor, 
			                                 AvatarDataUtil.Instance.TYPE_MATERIAL);
			loadPaths.Add(loadPath);
			loadMaterialNames.Add(materialName);
			
			this.loadStartMaterialNames.Add(materialName);
		}
		
		// _/_/_/_/ ロード処理
		if (0 < loadMaterialNames.Count)
		{
			// The model is hidden, the loading indicator shown and input blocked; LoadSkinColor
			// undoes all three when the request completes.
			AvatarDataUtil.Instance.LoderInstance.RequestSomeFiles(loadPaths, loadMaterialNames, LoadSkinColor);
			if (m_obj_model != null) {
				m_obj_model.SetActive(false);			//前回のLoadを破棄して読み出すようにする
			}
			
			// ロード演出感じだす
			MLLoading.Show(false);
			
			InteractionBlocker.Start();
		}	else {
			// Every needed material is already stored, so colours are applied at once.
			LoadedSkinData();
		}
	}
	
	// ロードされた素材をIndexに入れる
	// 胴体と顔セットでコールバックされる
	public void LoadSkinColor(List<Object> skinMaterials)
	{
		int length = skinMaterials.Count;
		string msg = string.Empty;
		
		for (int index = 0; index < length; index ++) 
		{
			Object obj = skinMaterials[index];
			msg = obj.name ;
			// Stored under the loaded object's name, which must equal the requested material name
			// for later ContainsKey checks to hit.
			AvatarDataUtil.Instance.avatarSkinDataIndex.loadedStrage[msg] = skinMaterials[index];
		}
		
		LoadedSkinData ();
		
		// 모델 화면 잠깐 다시 보이기
		if (m_obj_model != null) {
			m_obj_model.SetActive(true);			//前回のLoadを破棄して読み出すようにする
		}
		
		MLLoading.Hide (false);
		
		InteractionBlocker.End();
	}
	
	// indexから素材を取り出し
	private void LoadedSkinData()
	{
		int renderCnt = renderList.Count;
		
		for(int index = 0; index < renderCnt; index++)
		{

			// Applies, to every piece in renderList, the colour code set in CreateModelObject.
			renderList[index].SetColor(string.Empty);
		}
	}
	

	/// <summary>
	/// モデルの削除
	/// </summary>
	private void DestroyModelObject()
	{
		if (m_obj_model != null)
		{
			// Destruction waits two seconds, but the object is deactivated at once so it vanishes
			// now and drops out of active-only searches; clearing the field makes repeat calls do
			// nothing.
			GameObject.Destroy(m_obj_model, 2f);
			m_obj_model.SetActive(false);
			m_obj_model = null;			
		}
	}
	
	private void setScale(float scale)
	{
		transform.localScale = new Vector3 (scale, scale, scale);
	}
}
