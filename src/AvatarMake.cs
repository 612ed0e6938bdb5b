/*
 * Builds and edits one avatar GameObject: it instantiates a base model under
 * Global.staticObjectRoot, caches its bone and mesh transforms, then swaps in hair models, face
 * textures and skin-colour materials fetched through myLoder. Each loaded asset is stored in its
 * data index's loadedStrage under its object name, so a later request for the same name skips the
 * loader. Init must run before the other members, because only Init fills the index fields and
 * myLoder. DownloadOne waits on the hairLoadEnd, skinLoadEnd and faceLoadEnd flags, which the
 * loader callbacks set, and only then applies hair, hair colour and skin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class  AvatarMake
{
	
	/// <summary>
	/// Loader used for every asset request. Each Init call copies it again from
	/// avatarUtil.LoderInstance.
	/// </summary>
	public MakesBundleLoader myLoder;
	/// <summary>
	/// Coroutine built by DownloadOne once Init's base-model callback runs. Nothing in this class
	/// starts it, so the model is only built after a caller runs it.
	/// </summary>
	public IEnumerator assetBundleLoader;

	public List<List<HairModelData>>hairDatalist = new List<List<HairModelData>>();
	public List<List<FaceData>>faceDataList = new List<List<FaceData>>();

	/// <summary>
	/// Current avatar record. Its modelData holds the base model type, skin colour code, hair and
	/// face data, and its id is part of the hair material cache key.
	/// </summary>
	private AvatarModelData myData;

	public GameObject myModel;
	private AvatarDataIndex avatarDataIndex;
	private HairDataIndex hairDataIndex;
	private SkinDataIndex skinDataIndex;
	private FaceDataIndex faceDataIndex;

	/// <summary>
	/// Every transform under the bone root. SetSelectMesh uses it to rebind hair bones by name.
	/// </summary>
	private Transform[] myBoneList;
	private Transform myBoneRoot;
	/// <summary>
	/// Every transform under the mesh root, including the root itself. The code scans it for skin
	/// renderers and for the face mesh.
	/// </summary>
	private Transform[] myMeshs;
	private Transform myMeshRoot;

	private AvatarDataUtil avatarUtil = AvatarDataUtil.Instance;

	/// <summary>
	/// A mesh transform whose name contains this text is taken as the face renderer.
	/// </summary>
	private string FACE_MASH = "fce";

	private HairModelData myHairData;
	private Transform myHair;
	private Color32 myColor;
	private SkinnedMeshRenderer[] myHairMeshRenderers;
	/// <summary>
	/// Hair materials created by SetHairColor, keyed by myData.id plus renderer name. Later colour
	/// changes recolour these materials instead of creating new ones. The dictionary is replaced
	/// each time a new model is built.
	/// </summary>
	private Dictionary<string,Material[]> colorMaterialList;

	private SkinnedMeshRenderer myFace;
	private FaceData myFaceData;

	/// <summary>
	/// Completion flags that DownloadOne waits on. DownLoadOneCharacter sets one to true when
	/// nothing needs loading, and a loader callback sets it otherwise. DownloadOne resets all three
	/// to false when it finishes.
	/// </summary>
	private bool hairLoadEnd;
	private bool faceLoadEnd;
	private bool skinLoadEnd;

	/// <summary>
	/// Filled by DownloadOne. DownLoadOneCharacter and SetSkinColor build their own local lists
	/// with the same name.
	/// </summary>
	private List<string> oneSkinMaterialNames;
	private string oneFaceMaterialName;

	/// <summary>
	/// Root object name, also used by the GameObject.Find checks before a model is destroyed.
	/// </summary>
	private string BASE_MODEL_NAME = "PlayerModel";
	private string DEFAULT_HAIR = "AL_hir_X_0000";
	/// <summary>
	/// Appended to a base model type to name that model's built-in hair; for example "AL" gives
	/// "AL_hir_X_0000", which equals DEFAULT_HAIR.
	/// </summary>
	private string BASE_HAIR = "_hir_X_0000";

	/// <summary>
	/// Makes GetIndex run at most once per instance.
	/// </summary>
	private bool initFlg;

	/// <summary>
	/// With an empty name, only the indexes and loader are set up. Otherwise the avatar is looked
	/// up by name, and the base model is fetched asynchronously. The download coroutine is stored
	/// in the fetch callback.
	/// </summary>
	public void Init(string loadName = "")
	{
		if(!initFlg)
		{
			GetIndex();
			initFlg = true;
		}
		myLoder = avatarUtil.LoderInstance;
		if(string.IsNullOrEmpty(loadName))
		{
			return;
		}
		myData = avatarDataIndex.avatars[loadName];
		avatarUtil.GetBaseModel(myData.modelData.baseModelType, (e)=>
		                        {
			assetBundleLoader = DownloadOne(myData.modelData,e);
		});
	}

	/// <summary>
	/// Same as the named overload, but uses a record passed in instead of looking one up.
	/// </summary>
	public void Init(AvatarModelData makeData)
	{
		if(!initFlg)
		{
			GetIndex();
			initFlg = true;
		}
		myLoder = avatarUtil.LoderInstance;
		myData = makeData;
		avatarUtil.GetBaseModel(makeData.modelData.baseModelType, (e)=>
		                        {
			assetBundleLoader = DownloadOne(makeData.modelData, e);
		});
	}

	/// <summary>
	/// Initialises the utility's indexes, then copies references to them, so every later lookup
	/// here shares the utility's caches.
	/// </summary>
	private void GetIndex()
	{
		avatarUtil.IndexInit();
		avatarDataIndex = AvatarAssemblerAPI.AvatarsDatas;
		hairDataIndex = avatarUtil.hairDataIndex;
		faceDataIndex = avatarUtil.faceDataIndex;
		skinDataIndex = avatarUtil.avatarSkinDataIndex;
	}

	/// <summary>
	/// Instantiates the base model and finds its built-in hair root (type plus BASE_HAIR), bones
	/// and meshes. It hides the model, yields a frame, then requests the missing assets. It yields
	/// one frame per check until all three load flags are true. It then applies hair, hair colour
	/// and skin, hides the model again, yields a frame and runs the callback.
	/// </summary>
	private IEnumerator DownloadOne(AvatarModelStatus makeData, GameObject model,Action collback = null)
	{
		colorMaterialList = new Dictionary<string, Material[]> ();
		string myBaseModel = makeData.baseModelType;
		myModel = (GameObject)UnityEngine.Object.Instantiate(model, avatarUtil.POINT_ZEOR, avatarUtil.ROTATE_IDENTITY);
		myModel.SetActive(true);
		myModel.name = BASE_MODEL_NAME;
		myModel.transform.parent = Global.staticObjectRoot.transform;
		myHairData = makeData.hairData;
		myHair = myModel.transform.FindChild(avatarUtil.GetHairMeshRoot(myBaseModel, myBaseModel+BASE_HAIR));
		myHairMeshRenderers = myHair.GetComponentsInChildren<SkinnedMeshRenderer>();
		myBoneRoot = myModel.transform.FindChild(avatarUtil.AVATAR_BONE_ROOT + myBaseModel);
		myBoneList = myBoneRoot.gameObject.GetComponentsInChildren<Transform>();
		myMeshRoot = myModel.transform.FindChild(avatarUtil.GetAvatarMeshRoot(myBaseModel));
		myMeshs = myMeshRoot.GetComponentsInChildren<Transform>();
		myFaceData = makeData.faceData;
		string skinColorCode = makeData.skinColorCode;
		int myMeshsLength = myMeshs.Length;
		oneSkinMaterialNames = new List<string> ();
		// Transforms named after a SKIN_MESH member, and transforms without a SkinnedMeshRenderer,
		// are skipped. Of the rest, any whose name contains "fce" becomes myFace, and the last one
		// found wins.
		for(int i=0;i<myMeshsLength;i++)
		{
			if(Enum.IsDefined(typeof(AvatarDataUtil.SKIN_MESH), myMeshs[i].name))
			{
				continue;
			}
			SkinnedMeshRenderer mesh = myMeshs [i].GetComponent<SkinnedMeshRenderer> ();
			if(null == mesh)continue;
			if(myMeshs [i].name.Contains (FACE_MASH)) {
				myFace = mesh;
			}
			Material myMat = mesh.sharedMaterial;
			
			oneSkinMaterialNames.Add(avatarUtil.GetColorName(myMat.name,skinColorCode));
		}
		// The model stays hidden while its assets load.
		myModel.SetActive(false);
		yield return null;
		
		DownLoadOneCharacter();
		// The coroutine continues only after all three flags are true. The waiting order does not
		// matter.
		while(!hairLoadEnd)
		{
			yield return null;
		}
		while(!skinLoadEnd)
		{
			yield return null;
		}
		while(!faceLoadEnd)
		{
			yield return null;
		}

		// The model is active only while its parts are applied. Whether it ends up visible is left
		// to the callback; RundomMake's callback activates it.
		myModel.SetActive(true);
		if(myHairData != null)
		{
			SetBasePart(myHairData);
			SetHairColor(makeData.hairColor);
		}
		SetSkinColor(makeData.skinColorCode);
		myModel.SetActive(false);

		yield return null;

		if(collback != null)
		{
			collback();
		}
		// Resets the flags so the next DownloadOne waits for its own loads.
		hairLoadEnd = false;
		skinLoadEnd = false;
		faceLoadEnd = false;
	}

	/// <summary>
	/// If the hair index, its storage or the hair data is missing, hair and face are both marked
	/// done and no request is made. Otherwise hair and face are each requested only when not
	/// already cached. All uncached skin colour materials then go out in one batch, or skinLoadEnd
	/// is set at once when none are missing.
	/// </summary>
	private void DownLoadOneCharacter()
	{
		string loadModelType = myData.modelData.baseModelType;
		if(hairDataIndex == null)
		{
			hairLoadEnd = true;
			faceLoadEnd = true;
		}
		else if(hairDataIndex.loadedStrage == null)
		{
			hairLoadEnd = true;
			faceLoadEnd = true;
		}
		else if(myHairData == null)
		{
			hairLoadEnd = true;
			faceLoadEnd = true;
		}
		else
		{
			if(hairDataIndex.loadedStrage.ContainsKey(myHairData.modelName))
			{
				hairLoadEnd = true;
			}
			else
			{
				string assetPath = myData.modelData.baseModelType + "/" + myHairData.modelName;
				myLoder.RequestOneModel(SysDef.ModelType.AVATAR, assetPath, OneHairLoadend);
			}
			if(faceDataIndex.loadedStrage.ContainsKey(myFaceData.partType))
			{
				faceLoadEnd = true;
			}
			else
			{
				// The palette is the first two characters of partType, so partType must be at
				// least two characters long.
				string colorName = myFaceData.partType.Substring (0, 2);
				string path = avatarUtil.GetAssetPath(myFaceData.texturePath, colorName, avatarUtil.TYPE_MATERIAL);
				myLoder.RequestOneMaterial(path,myFaceData.partType , OneFaceLoadend);
			}

		}

		string skinColorCode = myData.modelData.skinColorCode;
		int myMeshsLength = myMeshs.Length;
		List<string> oneSkinMaterialNames = new List<string> ();
		List<string> assetPathList = new List<string> ();
		for (int i = 0; i < myMeshsLength; i++) {
			SkinnedMeshRenderer mesh = myMeshs [i].GetComponent<SkinnedMeshRenderer> ();
			if(null == mesh)continue;
			Material[] myMats = mesh.sharedMaterials;
			List<string> colorNames = skinDataIndex.GetColorNames(myMats,skinColorCode,SkinDataIndex.colorType._s);
			int colorNamesLength = colorNames.Count;
			for(int n=0;n<colorNamesLength;n++)
			{
				// Names already cached are left out of the batch. Duplicates across meshes are not
				// filtered out here.
				if(skinDataIndex.loadedStrage.ContainsKey(colorNames[n]))
				{
					continue;
				}
				string pallateType = colorNames[n].Substring(0,2);
				string assetPath = avatarUtil.GetAssetPath(colorNames[n],pallateType ,avatarUtil.TYPE_MATERIAL);
				assetPathList.Add(assetPath);
				oneSkinMaterialNames.Add(colorNames[n]);
			}
		}
		if(0 < oneSkinMaterialNames.Count)
		{
			myLoder.RequestSomeFiles(assetPathList,oneSkinMaterialNames, OneSkinLoadend);
		}
		else
		{
			skinLoadEnd = true;
		}
	}
	
	/// <summary>
	/// Stores the asset under its object name. Later cache checks use modelName or partType, so
	/// they hit only when the loaded name matches.
	/// </summary>
	private void OneHairLoadend(UnityEngine.Object obj)
	{
		hairDataIndex.loadedStrage[obj.name] = obj;
		hairLoadEnd = true;
	}
	private void OneFaceLoadend(UnityEngine.Object obj)
	{
		faceDataIndex.loadedStrage[obj.name] = obj;
		faceLoadEnd = true;
	}

	/// <summary>
	/// Caches each object under its name. The flag is set even if the list is empty.
	/// </summary>
	private void OneSkinLoadend(List<UnityEngine.Object> objs)
	{
		int objsCount = objs.Count;
		string assetName = string.Empty;
		for(int n=0;n<objsCount;n++)
		{
			assetName = objs[n].name;
			skinDataIndex.loadedStrage[assetName] = objs[n];
		}
		skinLoadEnd = true;
	}

	/// <summary>
	/// Destroys the model and clears every cached reference. When MakeEndFlg is true, the
	/// avatarUtil reference is cleared as well.
	/// </summary>
	public void AssemblerDestroy(bool MakeEndFlg = false)
	{
		if(MakeEndFlg)
		{
			avatarUtil = null;
		}
		if(null != myModel || null != GameObject.Find(BASE_MODEL_NAME))
		{
			UnityEngine.Object.Destroy(myModel);
			myModel = null;
		}
		myData = null;
		myHairData = null;
		myHair = null;
		myHairMeshRenderers = null;
		myBoneRoot = null;
		myBoneList = null;
		myMeshRoot = null;
		myMeshs = null;
		myFaceData = null;
	}
	/// <summary>
	/// For a known name, builds the model synchronously from the record's baseModel and its saved
	/// hair and face data. Otherwise it creates a default AL record with DEFAULT_SKIN and builds
	/// asynchronously from the MAN base model. That path picks the first face for the type and the
	/// DEFAULT_HAIR root, and leaves the model inactive.
	/// </summary>
	public void LoadAvatarData(string name = "")
	{
		if(null != myModel || GameObject.Find(BASE_MODEL_NAME) != null)
		{
			UnityEngine.Object.Destroy(myModel);
		}
		if(!string.IsNullOrEmpty(name) && avatarDataIndex.avatars.ContainsKey(name))
		{
			colorMaterialList = new Dictionary<string, Material[]> ();
			myData = avatarDataIndex.avatars[name];
			myModel = (GameObject)UnityEngine.Object.Instantiate(myData.modelData.baseModel, avatarUtil.POINT_ZEOR, avatarUtil.ROTATE_IDENTITY);
			myModel.SetActive(true);
			myModel.name = BASE_MODEL_NAME;
			myModel.transform.parent = Global.staticObjectRoot.transform;
			myBoneRoot = myModel.transform.FindChild(avatarUtil.AVATAR_BONE_ROOT + myData.modelData.baseModelType);
			myBoneList = myBoneRoot.gameObject.GetComponentsInChildren<Transform>();
			myMeshRoot = myModel.transform.FindChild(avatarUtil.GetAvatarMeshRoot(myData.modelData.baseModelType));
			myMeshs = myMeshRoot.GetComponentsInChildren<Transform>();
			myFaceData = myData.modelData.faceData;
			int myMeshsLength = myMeshs.Length;
			for(int i=0;i<myMeshsLength;i++)
			{
				// Only the first mesh whose name contains "fce" is used.
				if(myMeshs [i].name.Contains (FACE_MASH)) {
					myFace = myMeshs [i].GetComponent<SkinnedMeshRenderer> ();
					break;
				}
			}
			myHairData = myData.modelData.hairData;
			myHair = myModel.transform.FindChild(avatarUtil.GetHairMeshRoot(myData.modelData.baseModelType,myHairData.modelName));
			myHairMeshRenderers = myHair.GetComponentsInChildren<SkinnedMeshRenderer>();
		}
		else
		{
			colorMaterialList = new Dictionary<string, Material[]> ();
			myData = new AvatarModelData ();
			myData.modelData = new AvatarModelStatus();
			myData.modelData.baseModelType = MLConstantEnum.AVATAR_BODY_TYPE.AL.ToString();
			myData.modelData.skinColorCode = avatarUtil.DEFAULT_SKIN;
			avatarUtil.GetBaseModel((int)MLConstantEnum.GENDER.MAN, (e)=>{
				
				myModel = (GameObject)UnityEngine.Object.Instantiate(e, avatarUtil.POINT_ZEOR, avatarUtil.ROTATE_IDENTITY);
				myModel.name = BASE_MODEL_NAME;
				myModel.transform.parent = Global.staticObjectRoot.transform;
				myBoneRoot = myModel.transform.FindChild(avatarUtil.AVATAR_BONE_ROOT + myData.modelData.baseModelType);
				myBoneList = myBoneRoot.gameObject.GetComponentsInChildren<Transform>();
				myMeshRoot = myModel.transform.FindChild(avatarUtil.GetAvatarMeshRoot(myData.modelData.baseModelType));
				myMeshs = myMeshRoot.GetComponentsInChildren<Transform>();
				List<FaceData> faceDatas = faceDataIndex.GetFaceDatasOfType(myData.modelData.baseModelType);
				// The base model type must have at least one face entry.
				myFaceData = faceDatas[0];
				int myMeshsLength = myMeshs.Length;
				for(int i=0;i<myMeshsLength;i++)
				{
					if(myMeshs [i].name.Contains (FACE_MASH)) {
						myFace = myMeshs [i].GetComponent<SkinnedMeshRenderer> ();
						SetFaceType(myFaceData);
						break;
					}
				}
				// If DEFAULT_HAIR is not indexed, myHairData keeps its previous value. The hair
				// root is still looked up under DEFAULT_HAIR.
				if(hairDataIndex.index.ContainsKey(DEFAULT_HAIR))
				{
					myHairData = hairDataIndex.GetData(DEFAULT_HAIR);
				}
				myHair = myModel.transform.FindChild(avatarUtil.GetHairMeshRoot(myData.modelData.baseModelType,DEFAULT_HAIR));
				myHairMeshRenderers = myHair.GetComponentsInChildren<SkinnedMeshRenderer>();
			});
		}
	}

	/// <summary>
	/// If the same base type is already built, the callback runs at once. Otherwise the current
	/// model is destroyed and a fresh record with the default skin is created. The model is
	/// instantiated asynchronously, while input is blocked and loading is shown. The callback ends
	/// both the blocker and the loading display before calling back.
	/// </summary>
	public void ChengeBaseModel(string	modelType, Action collback)
	{
		if(myData != null && myData.modelData != null && modelType.Equals(myData.modelData.baseModelType) && null != myModel)
		{
			collback();
			return;
		}
		if(null != myModel || GameObject.Find(BASE_MODEL_NAME) != null)
		{
			UnityEngine.Object.Destroy(myModel);
		}
		InteractionBlocker.Start();
		MLLoading.Show(false);
		colorMaterialList = new Dictionary<string, Material[]> ();
		myData = new AvatarModelData ();
		myData.modelData = new AvatarModelStatus();
		myData.modelData.baseModelType = modelType;
		myData.modelData.skinColorCode = avatarUtil.DEFAULT_SKIN;
		avatarUtil.GetBaseModel(myData.modelData.baseModelType, (e)=>{
			
			myModel = (GameObject)UnityEngine.Object.Instantiate(e, avatarUtil.POINT_ZEOR, avatarUtil.ROTATE_IDENTITY);
			myModel.name = BASE_MODEL_NAME;
			myModel.transform.parent = Global.staticObjectRoot.transform;
			myBoneRoot = myModel.transform.FindChild(avatarUtil.AVATAR_BONE_ROOT + myData.modelData.baseModelType);
			myBoneList = myBoneRoot.gameObject.GetComponentsInChildren<Transform>();
			myMeshRoot = myModel.transform.FindChild(avatarUtil.GetAvatarMeshRoot(myData.modelData.baseModelType));
			myMeshs = myMeshRoot.GetComponentsInChildren<Transform>();
			List<FaceData> faceDatas = faceDataIndex.GetFaceDatasOfType(myData.modelData.baseModelType);
			myFaceData = faceDatas[0];
			int myMeshsLength = myMeshs.Length;
			for(int i=0;i<myMeshsLength;i++)
			{
				if(myMeshs [i].name.Contains (FACE_MASH)) {
					myFace = myMeshs [i].GetComponent<SkinnedMeshRenderer> ();
					SetFaceType(myFaceData);
					break;
				}
			}
			// For example, "AL" gives "AL_hir_X_0000". Hair data is replaced only when that key is
			// indexed.
			string hairResourcePath = modelType + BASE_HAIR;
			if(hairDataIndex.index.ContainsKey(hairResourcePath))
			{
				myHairData = hairDataIndex.GetData(hairResourcePath);
			}
			myHair = myModel.transform.FindChild(avatarUtil.GetHairMeshRoot(myData.modelData.baseModelType,hairResourcePath));
			myHairMeshRenderers = myHair.GetComponentsInChildren<SkinnedMeshRenderer>();
			myModel.animation.Play("XX_mapwait");
			MLLoading.Hide(false);
			InteractionBlocker.End();
			collback();
		});
	}

	/// <summary>
	/// Preloads, in one batch, every face entry whose partType contains "0000", skipping entries
	/// already cached or already queued. onFinish runs after the batch, or at once when nothing is
	/// missing.
	/// </summary>
	public void LoadFace_MakeFast(Action onFinish)
	{
		int myMeshsLength = myMeshs.Length;
		List<string> oneFaceMaterialNames = new List<string> ();
		List<string> assetPathList = new List<string> ();
		foreach(FaceData faceData in faceDataIndex.datas)
		{
			if(faceData.partType.Contains("0000"))
			{
				if(faceDataIndex.loadedStrage.ContainsKey(faceData.partType) || oneFaceMaterialNames.Contains(faceData.partType))
				{
					continue;
				}
				string pallateType = faceData.partType.Substring(0,2);
				string assetPath = avatarUtil.GetAssetPath(faceData.partType,pallateType ,avatarUtil.TYPE_MATERIAL);
				assetPathList.Add(assetPath);
				oneFaceMaterialNames.Add(faceData.partType);
			}
		}
		if(0 < oneFaceMaterialNames.Count)
		{
			myLoder.RequestSomeFiles(assetPathList,oneFaceMaterialNames, (objs)=>
			                         {
				int objsCount = objs.Count;
				for(int n=0;n<objsCount;n++)
				{
					UnityEngine.Texture textureData = null;
					// The loader can return either a Material or a Texture. Only the texture is
					// cached.
					if(objs[n] is Material)
					{
						Material mat = (Material)objs[n];
						textureData = mat.mainTexture;
					}
					else
					{
						textureData = (Texture)objs[n];
					}
					
					// Cached under the texture's own name. SetFaceType finds it later only if that
					// name equals the partType.
					faceDataIndex.loadedStrage[textureData.name] = textureData;
				}
				onFinish();
			});
		}
		else
		{
			onFinish();
		}
	}

	/// <summary>
	/// Only records the colour. LoadedBasePart applies it after the next hair swap.
	/// </summary>
	public void SetOnlyHairColor(Color32 color)
	{
		myColor = color;
	}

	/// <summary>
	/// A cached hair model is swapped in at once. Otherwise the loaded model is cached and applied
	/// only if its name still equals the selected hair, so a response for an earlier selection is
	/// stored but not shown.
	/// </summary>
	public void SetBasePart(HairModelData hairData)
	{
		if(myData == null || myData.modelData == null || null == myModel) return;
		myHairData = hairData;
		if(hairDataIndex.loadedStrage.ContainsKey(hairData.modelName))
		{
			GameObject hairModel = (GameObject)hairDataIndex.loadedStrage[hairData.modelName];
			LoadedBasePart(hairModel);
			return;
		}
		string assetPath = myData.modelData.baseModelType + "/" + myHairData.modelName;
		myLoder.RequestOneModel (SysDef.ModelType.AVATAR, assetPath, (e) => {
			hairDataIndex.loadedStrage[e.name] = e;
			if(!myHairData.modelName.Equals(e.name))return;
			LoadedBasePart((GameObject)e);
		});
	}

	/// <summary>
	/// Instantiates the hair model's dataPath child and rebinds each direct child's renderer to
	/// this avatar's bones. It places the new hair beside the mesh root, reapplies myColor, then
	/// destroys the previous hair object.
	/// </summary>
	private void LoadedBasePart(GameObject hairModel)
	{
		GameObject lodelPart = myHair.gameObject;
		Transform partMesh = hairModel.transform.FindChild(myHairData.dataPath);
		GameObject oneHair = (GameObject)UnityEngine.Object.Instantiate(partMesh.gameObject, avatarUtil.POINT_ZEOR, avatarUtil.ROTATE_IDENTITY);
		oneHair.name = hairModel.name;

		foreach(Transform child in oneHair.transform)
		{
			SkinnedMeshRenderer skinMesh = child.GetComponent<SkinnedMeshRenderer>();
			SetSelectMesh(skinMesh);
		}
		
		oneHair.transform.parent = myMeshRoot.parent;
		myHair = oneHair.transform;
		myHairMeshRenderers = myHair.GetComponentsInChildren<SkinnedMeshRenderer>();
		SetHairColor(myColor);
		UnityEngine.Object.Destroy(lodelPart);
	}

	/// <summary>
	/// Builds a new bone array by name. Each hair bone takes the first transform with the same name
	/// in myBoneList, and unmatched bones stay null. For example, a hair bone named "Head" binds to
	/// the first "Head" transform under the bone root. Bounds are updated off-screen as well, so
	/// the rebound mesh is not culled using stale bounds.
	/// </summary>
	private void SetSelectMesh (SkinnedMeshRenderer inMesh)
	{
		Transform[] inMeshBoneList = inMesh.bones;
		int inMeshBoneListLength = inMeshBoneList.Length;
		int meshBoneListLength = myBoneList.Length;
		Transform[] meshBoneList = new Transform[inMeshBoneListLength];
		
		for (int i = 0; i < inMeshBoneListLength; i++)
		{
			for (int j = 0; j < meshBoneListLength; j++)
			{
				try
				{
					if (inMeshBoneList[i].name.Equals(myBoneList[j].name))
					{
						meshBoneList[i] = myBoneList[j];
						break;
					}
				}
				catch(System.Exception)
				{
				}
			}
		}
		inMesh.bones = meshBoneList;
		inMesh.updateWhenOffscreen = true;
	}

	/// <summary>
	/// A cached entry may be a Texture or a Material; a Material contributes its mainTexture. On a
	/// cache miss, the loaded texture is cached and applied only if its name still equals the
	/// selected partType.
	/// </summary>
	public void SetFaceType(FaceData faceData)
	{
		if(myData == null || myData.modelData == null || null == myModel) return;
		myFaceData = faceData;
		if(faceDataIndex.loadedStrage.ContainsKey(faceData.partType))
		{
			Texture faceMat = null;
			object indexObj = faceDataIndex.loadedStrage[faceData.partType];
			if(indexObj is Texture)
			{
				faceMat = (Texture)indexObj;
			}
			else if(indexObj is Material)
			{
				faceMat = ((Material)indexObj).mainTexture;
			}
			LoadedFaceData(faceMat);
			return;
		}

		string colorName = faceData.partType.Substring(0,2);
		string path = avatarUtil.GetAssetPath(faceData.partType, colorName, avatarUtil.TYPE_MATERIAL);
		myLoder.RequestOneMaterial (path,faceData.partType, (e) => {
			Texture texturData = null;
			if(e is Material)
			{
				Material matData = (Material)e;
				texturData = matData.mainTexture;
			}
			else
			{
				texturData = (Texture)e;
			}
			
			faceDataIndex.loadedStrage[texturData.name] = texturData;
			if(!myFaceData.partType.Equals(texturData.name))return;
			LoadedFaceData(texturData);
		});
	}

	/// <summary>
	/// Creates one new material per face slot with the texture shader. Each copies the slot's name
	/// (without the " (Instance)" suffix) and main texture, and puts the face image in _FaceTex.
	/// Unused assets are then unloaded.
	/// </summary>
	private void LoadedFaceData(Texture faceTexture)
	{
		Material[] setMats;
		List<Material> oldFaceMat = new List<Material> ();
		if(null == myFace)
		{
			return;
		}
		setMats = myFace.materials;
		int setMatsLength = setMats.Length;
		List<Material> newMats = new List<Material> ();
		for(int i=0;i<setMatsLength;i++)
		{
			Material newMat = new Material(Shader.Find(avatarUtil.TEXTURE_SHADER_NAME));
			string newMatName = setMats[i].name;
			newMatName = newMatName.Replace(" (Instance)",string.Empty);
			newMat.name = newMatName;
			newMat.mainTexture = setMats[i].mainTexture;
			newMat.SetTexture("_FaceTex", faceTexture);
			newMats.Add(newMat);
			oldFaceMat.Add(setMats[i]);
		}
		myFace.materials = newMats.ToArray();
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Without a model or hair renderers, the colour is only stored for later. Otherwise each
	/// renderer gets a material array cached under myData.id plus the renderer name. For example,
	/// id "7" and renderer "hair01" give "7hair01". A cached array is recoloured; a missing one is
	/// built with the colour shader and an alpha cutoff of 0.3.
	/// </summary>
	public void SetHairColor(Color32 color)
	{
		if(myData == null || myData.modelData == null || null == myModel || myHairMeshRenderers == null)
		{
			myColor = color;
			return;
		}
		// The alpha is always forced to 128; for example, (200,50,50,255) becomes (200,50,50,128).
		if(color.a != 128)
		{
			color.a = 128;
		}
		int myHairsLength = myHairMeshRenderers.Length;
		for(int i=0;i<myHairsLength;i++)
		{
			string colorCodeKey = myData.id + myHairMeshRenderers[i].name;
			Material[] colorMat;
			if(colorMaterialList.ContainsKey(colorCodeKey))
			{
				colorMat = colorMaterialList[colorCodeKey];
				int colorMatLength = colorMat.Length;
				for(int n=0;n<colorMatLength;n++)
				{
					colorMat[n].SetColor("_MainColor", color);
				}
				myHairMeshRenderers[i].sharedMaterials = colorMat;
			}
			else
			{
				Material[] setMats = myHairMeshRenderers[i].sharedMaterials;
				int setMatsLength = setMats.Length;
				List<Material> newMats = new List<Material> ();
				for(int n=0;n<setMatsLength;n++)
				{
					Material newMat = new Material(Shader.Find(avatarUtil.COLOR_SHADER_NAME));
					newMat.name = setMats[n].name;
					newMat.mainTexture = setMats[n].mainTexture;
					newMat.SetColor("_Light", avatarUtil.BASE_COLOR);
					newMat.SetColor("_MainColor", color);
					newMat.SetFloat("_Cutoff", 0.3f);
					newMats.Add(newMat);
				}
				colorMat = newMats.ToArray();
				colorMaterialList[colorCodeKey] = colorMat;
				myHairMeshRenderers[i].sharedMaterials = colorMat;
			}
		}
		myColor = color;
	}

	/// <summary>
	/// Stores the colour code, then batches every uncached colour material, skipping duplicates.
	/// When nothing is missing, skin is applied at once.
	/// </summary>
	public void SetSkinColor(string colorCode)
	{
		if(null == myModel)return;
		myData.modelData.skinColorCode = colorCode;
		int myMeshsLength = myMeshs.Length;
		List<string> oneSkinMaterialNames = new List<string> ();
		List<string> assetPathList = new List<string> ();
		for (int i = 0; i < myMeshsLength; i++) {
			SkinnedMeshRenderer mesh = myMeshs [i].GetComponent<SkinnedMeshRenderer> ();
			if(null == mesh)continue;
			Material[] myMats = mesh.sharedMaterials;
			List<string> colorNames = skinDataIndex.GetColorNames(myMats,colorCode,SkinDataIndex.colorType._s);
			int colorNamesLength = colorNames.Count;
			for(int n=0;n<colorNamesLength;n++)
			{
				if(skinDataIndex.loadedStrage.ContainsKey(colorNames[n]) || oneSkinMaterialNames.Contains(colorNames[n]))
				{
					continue;
				}
				string pallateType = colorNames[n].Substring(0,2);
				string assetPath = avatarUtil.GetAssetPath(colorNames[n],pallateType ,avatarUtil.TYPE_MATERIAL);
				assetPathList.Add(assetPath);
				oneSkinMaterialNames.Add(colorNames[n]);
			}
		}
		if(0 < oneSkinMaterialNames.Count)
		{
			myLoder.RequestSomeFiles(assetPathList,oneSkinMaterialNames, (objs)=>
         	{
				int objsCount = objs.Count;
				string assetName = string.Empty;
				for(int n=0;n<objsCount;n++)
				{
					assetName = objs[n].name;
					skinDataIndex.loadedStrage[assetName] = objs[n];
				}
				// Compares the last loaded name's ending with the current code. With a
				// two-character code, its last two characters are checked, so a batch for an older
				// code is cached but not applied.
				string avatarSkinColorCode = myData.modelData.skinColorCode;
				int avatarSkinColorCodeLength = avatarSkinColorCode.Length;
				string avatarSkinColorPallate = assetName.Substring(assetName.Length -  avatarSkinColorCodeLength,avatarSkinColorCodeLength);
				if(avatarSkinColorCode.Equals(avatarSkinColorPallate))
				{
					LoadedSkinData(myData.modelData.skinColorCode);
				}
			});
		}
		else
		{
			LoadedSkinData(colorCode);
		}
	}

	/// <summary>
	/// Replaces every mesh's materials with the ones for the code. The face renderer is one of
	/// these meshes, so the face texture is reapplied afterwards unless faceChange is false.
	/// </summary>
	private void LoadedSkinData(string colorCode,bool faceChange = true)
	{
		int myMeshsLength = myMeshs.Length;
		for(int i = 0 ; i < myMeshsLength ; ++ i)
		{
			if(null == myMeshs[i])continue;
			SkinnedMeshRenderer mesh = myMeshs[i].GetComponent<SkinnedMeshRenderer>();
			if(null == mesh)continue;
			Material[] myMats = mesh.sharedMaterials;
			Material[] skinMats = skinDataIndex.GetColorDatasToCode(myMats,colorCode);
			mesh.materials = skinMats;
		}
		if(faceChange && myFaceData != null)
		{
			SetFaceType(myFaceData);
		}
	}

	/// <summary>
	/// Spins the model around its Y axis by rot times ROTATE_SPEED degrees; for example, rot 2 with
	/// a speed of 3 turns it 6 degrees.
	/// </summary>
	public void Rotater(float rot)
	{
		if(null != myModel)
		{
			myModel.transform.Rotate(0.0f, rot * avatarUtil.ROTATE_SPEED,0.0f);
		}
	}
	
	public void NameChange(string name)
	{
		myData.name = name;
	}
	
	/// <summary>
	/// Unlike AssemblerDestroy, this destroys the model but keeps the record and cached references.
	/// </summary>
	public void EndMake()
	{
		if(null != myModel || null!= GameObject.Find(BASE_MODEL_NAME))
		{
			UnityEngine.Object.Destroy(myModel);
			myModel = null;
		}
	}
	
	public void PoseMake()
	{
		if(myModel != null)
		{
			myModel.SetActive(false);
		}
	}
	
	/// <summary>
	/// With no model, Init runs with no name. That only refreshes the indexes and loader and does
	/// not build a model.
	/// </summary>
	public void StartMake()
	{
		if(myModel != null)
		{
			myModel.SetActive(true);
		}
		else
		{
			Init();
		}
	}

	/// <summary>
	/// An empty type falls back to the current model's base type, so myData must be set.
	/// </summary>
	public List<FaceData> GetFaceDatas_ByModel( string inModelType = "")
	{
		if(string.IsNullOrEmpty(inModelType))
		{
			inModelType = myData.modelData.baseModelType;
		}
		return faceDataIndex.GetFaceDatasOfType(inModelType);
	}

	public List<HairModelData> GetHairDatas_ByModel( string inModelType = "")
	{
		if(string.IsNullOrEmpty(inModelType))
		{
			inModelType = myData.modelData.baseModelType;
		}
		return hairDataIndex.GetDatasOfType(inModelType);
	}

	/// <summary>
	/// Destroys the current model and replaces myData.modelData, so myData must already exist.
	/// DownloadOne then runs on the given MonoBehaviour, and its callback activates the new model
	/// before calling back.
	/// </summary>
	public void RundomMake(AvatarModelStatus inData, MonoBehaviour mono,  Action collBack)
	{
		if(null != myModel || GameObject.Find(BASE_MODEL_NAME) != null)
		{
			UnityEngine.Object.Destroy(myModel);
		}
		myData.modelData = inData;
		avatarUtil.GetBaseModel(inData.baseModelType, delegate(GameObject e) {
			mono.StartCoroutine(
				DownloadOne(inData,e,()=>
				            {
					myModel.SetActive(true);
					collBack();
				})
			);
		});
	}
}
