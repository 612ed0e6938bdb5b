/*
 * Builds one avatar model in the scene and edits it: it instantiates a base model, finds the body
 * SkinnedMeshRenderer, and swaps its skin materials by color code. Init fetches the shared indexes
 * once through GetIndex. It then either builds a default or named model through LoadAvatarData, or
 * waits for the base model callback and stores the DownloadOne coroutine in assetBundleLoader.
 * Every skin change collects the material names missing from skinDataIndex.loadedStrage, requests
 * them through myLoder, and applies materials only once all needed names are cached. Each model is
 * named BASE_MODEL_NAME and parented under Global.staticObjectRoot, and the cleanup methods look
 * it up by that name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimalMake
{
	/// <summary>
	/// Taken from avatarUtil.LoderInstance in GetIndex; it asynchronously fetches the skin material
	/// files that are not yet cached.
	/// </summary>
	public MakesBundleLoader myLoder;
	public AvatarModelData myData;
	public GameObject myModel;

	private AvatarDataIndex avatarDataIndex;
	private SkinDataIndex skinDataIndex;
	private WeaponDataIndex weaponDataIndex;
	private ClothesDataIndex clothesDataIndex;

	private List<NR_parts_user_character_weapon> weaponDatalist;
	/// <summary>
	/// Found under the child path that GetAnimalMeshRoot returns for the current base model type;
	/// every skin change reads its sharedMaterials and writes its materials.
	/// </summary>
	private SkinnedMeshRenderer myBodyMesh;
	public AvatarDataUtil avatarUtil = AvatarDataUtil.Instance;

	/// <summary>
	/// Every instantiated model gets this name, and AssemblerDestroy, LoadAvatarData,
	/// ChengeAnimalModel and EndMake test for it with GameObject.Find.
	/// </summary>
	private string BASE_MODEL_NAME = "PlayerModel";	// モデルの名前
	private string DEFAULT_HAIR = "0000";
	private string DEFAULT_SKIN = "0000";	

	/// <summary>
	/// Holds the enumerator that DownloadOne creates; this class stores it but never iterates it,
	/// so the build advances only when something else runs it.
	/// </summary>
	public System.Collections.IEnumerator assetBundleLoader;
	/// <summary>
	/// DownLoadOneCharacter sets this when nothing needs loading, and OneSkinLoadend sets it after
	/// a request completes; DownloadOne waits on it and resets it afterwards so the next build
	/// waits again.
	/// </summary>
	private bool skinLoadEnd = false;

	/// <summary>
	/// Keeps GetIndex to one run per instance, whichever Init overload is called first.
	/// </summary>
	public bool initFlg = false;

	public void Init( string loadName = "" )
	{
		if (!this.initFlg) {
			this.GetIndex();
			this.initFlg = true;
		}

		// An empty name falls through to LoadAvatarData, which builds the default model.
		if( string.IsNullOrEmpty( loadName ) ) {
			this.LoadAvatarData (string.Empty);
		} else {
			AvatarModelData avatarData = avatarDataIndex.avatars [loadName];
			avatarUtil.GetBaseModel(
				avatarData.modelData.baseModelType,
				(baseModel)=> {
					// The coroutine is created only after the base model for the stored type
					// arrives.
					assetBundleLoader = DownloadOne(avatarData, baseModel);
				}
			);
		}
	}

	public void Init( AvatarModelData makeData )
	{
		if (!this.initFlg) {
			this.GetIndex ();
			this.initFlg = true;
		}

		this.avatarUtil.GetBaseModel(
			makeData.modelData.baseModelType,
			(baseModel) => {
				this.assetBundleLoader = this.DownloadOne( makeData, baseModel);
			}
		);
	}

	private void GetIndex()
	{
		// IndexInit must run before avatarSkinDataIndex and LoderInstance are read from the util.
		this.avatarUtil.IndexInit ();
		this.avatarDataIndex = AvatarAssemblerAPI.AvatarsDatas;
		this.skinDataIndex = this.avatarUtil.avatarSkinDataIndex;
		this.myLoder = this.avatarUtil.LoderInstance;
	}

	/// <summary>
	/// Sequence: instantiate the base model, find the body mesh, start the material request, yield
	/// each frame until skinLoadEnd, apply the stored color, then hide the model.
	/// </summary>
	private IEnumerator DownloadOne(AvatarModelData makeData, GameObject baseModel)
	{
		this.myData = makeData;

		this.myModel = GameObject.Instantiate (baseModel, this.avatarUtil.POINT_ZEOR, this.avatarUtil.ROTATE_IDENTITY) as GameObject;
		this.myModel.SetActive (true);
		this.myModel.name = BASE_MODEL_NAME;
		this.myModel.transform.parent = Global.staticObjectRoot.transform;

		this.myBodyMesh = this.myModel.transform.FindChild (this.avatarUtil.GetAnimalMeshRoot (this.myData.modelData.baseModelType)).GetComponent<SkinnedMeshRenderer> ();

		this.DownLoadOneCharacter ();

		while (!skinLoadEnd) {
			yield return null;
		}

		// With the materials cached by the loop above, SetSkinColor can apply them without waiting
		// for another request.
		this.SetSkinColor( this.myData.modelData.skinColorCode );

		// The finished model is left inactive; StartMake shows it again.
		this.myModel.SetActive (false);
		yield return null;
		this.skinLoadEnd= false;
	
	}	//private IEnumerator DownloadOne(AvatarModelData makeData, GameObject baseModel)

	/// <summary>
	/// Same collection as in SetSkinColor, but the request completes through OneSkinLoadend, which
	/// only raises skinLoadEnd for DownloadOne.
	/// </summary>
	private void DownLoadOneCharacter()
	{
		string skinColorCode = this.myData.modelData.skinColorCode; 

		List<string> forLoadNames = new List<string> ();
		List<string> forLoadPaths = new List<string> ();

		SkinnedMeshRenderer fokBodyMeshs = this.myBodyMesh.GetComponent<SkinnedMeshRenderer> ();
		Material[] makeMaterials = fokBodyMeshs.sharedMaterials;
		List<string> bodySkinPartsNames = this.skinDataIndex.GetColorNames (makeMaterials, skinColorCode, SkinDataIndex.colorType._s);

		for(int i = 0, max = bodySkinPartsNames.Count; i< max; i++)
		{
			if( this.skinDataIndex.loadedStrage.ContainsKey( bodySkinPartsNames[i] ) ) {
				continue;
			}
			// The first two characters of a material name pick its asset folder type; for example,
			// a name "ab1203" gives partsType "ab", so every name must be at least two characters
			// long.
			string partsType = bodySkinPartsNames[i].Substring(0, 2);
			string forLoadPath = this.avatarUtil.GetAssetPath (bodySkinPartsNames [i], partsType, avatarUtil.TYPE_MATERIAL);
			forLoadPaths.Add (forLoadPath);
			forLoadNames.Add (bodySkinPartsNames[i]);
		}

		// With nothing to fetch, the flag is raised at once so DownloadOne does not wait.
		if (0 < forLoadNames.Count) {
			this.myLoder.RequestSomeFiles (forLoadPaths, forLoadNames, this.OneSkinLoadend);
		} else {
			this.skinLoadEnd = true;
		}
	}	//private void DownLoadOneCharacter()
	
	private void OneSkinLoadend(List<UnityEngine.Object> objs)
	{
		int max = objs.Count;
		string objName = string.Empty;
		for(int i = 0; i < max; i++)
		{
			objName = objs[i].name;
			// Each object is cached under its own name, and a later object with the same name
			// replaces the earlier one.
			this.skinDataIndex.loadedStrage[objName] = objs[i];
		}

		this.skinLoadEnd = true;
	}	//private void OneSkinLoadend(List<UnityEngine.Object> objs)
	
	/// <summary>
	/// データの破棄
	/// </summary>
	public void AssemblerDestroy(bool MakeEndFlg = false)
	{
		// Passing true also drops the util reference, so the instance cannot build again
		// afterwards.
		if (MakeEndFlg) {
			this.avatarUtil = null;
		}
		if (GameObject.Find (this.BASE_MODEL_NAME) != null) {
			GameObject.Destroy (this.myModel);
			this.myModel = null;
		}
	}

	/// <summary>
	/// アバターの作成・生成処理(編集用モデル)
	/// ここから始める
	/// </summary>
	public void LoadAvatarData(string name = "")
	{
		// The previous model is destroyed before a new one is built, which keeps only one object
		// named BASE_MODEL_NAME in the scene.
		if (null != this.myModel || GameObject.Find (this.BASE_MODEL_NAME) != null) {
			GameObject.Destroy (this.myModel);
		}

		if (!string.IsNullOrEmpty (name) && this.avatarDataIndex.avatars.ContainsKey (name)) {
			this.myData = this.avatarDataIndex.avatars [name];
			// A known name builds synchronously from the stored data's baseModel; an unknown or
			// empty name builds the default model.
			this.myModel = GameObject.Instantiate (this.myData.modelData.baseModel, Vector3.zero, Quaternion.identity) as GameObject;
			this.myModel.SetActive (true);
			this.myModel.name = BASE_MODEL_NAME;
			this.myModel.transform.parent = Global.staticObjectRoot.transform;
			this.myBodyMesh = this.myModel.transform.FindChild (this.avatarUtil.GetAnimalMeshRoot(this.myData.modelData.baseModelType)).GetComponent<SkinnedMeshRenderer> ();
		} else {

			this.myData = new AvatarModelData ();
			this.myData.modelData = new AvatarModelStatus ();
			this.myData.modelData.baseModelType = MLConstantEnum.AVATAR_BODY_TYPE.DG.ToString ();
			this.myData.modelData.skinColorCode = this.avatarUtil.DEFAULT_SKIN;
			// myData is set synchronously before the asynchronous request, so callers such as
			// ChengeAnimalModel can read its fields at once.
			AvatarModelData requestData = this.myData;
			this.avatarUtil.GetBaseModel(
				100,
				(baseModel)=>{
					// A callback for data that has since been replaced builds nothing.
					if (requestData != this.myData) {
						return;
					}
					this.myModel = GameObject.Instantiate (baseModel, Vector3.zero, Quaternion.identity) as GameObject;
					this.myModel.name = BASE_MODEL_NAME;
					this.myModel.transform.parent = Global.staticObjectRoot.transform;

					AvatarAssemblerAPI.PlayAnimation (this.myModel, "XX_wait");

					this.myBodyMesh = this.myModel.transform.FindChild (this.avatarUtil.GetAnimalMeshRoot(this.myData.modelData.baseModelType)).GetComponent<SkinnedMeshRenderer> ();
					this.myData.name = "ぽち";
				}
			);
		}
	}	//public void LoadAvatarData(string name = "")

	/// <summary>
	/// ベースモデルの変更
	/// </summary>
	/// <param name="model"></param>
	public void ChengeAnimalModel(string model)
	{
		if ( null == this.myData ||  null == this.myData.modelData || null == this.myModel ) {
			this.LoadAvatarData();
		}
		if (this.myData.modelData.baseModelType.Equals (model)) {
			return;
		}

		if (null != this.myModel || GameObject.Find (this.BASE_MODEL_NAME) != null) {
			GameObject.Destroy (this.myModel);
		}

		this.myData = new AvatarModelData ();
		this.myData.modelData = new AvatarModelStatus ();
		this.myData.modelData.baseModelType = model;
		this.myData.modelData.skinColorCode = this.avatarUtil.DEFAULT_SKIN;
		this.myModel = GameObject.Instantiate (Resources.Load( this.avatarUtil.RESOCES_DATA_PATH + this.avatarUtil.AVATAR_BASE_FOLDER + this.myData.modelData.baseModelType + "/" +this.myData.modelData.baseModelType, typeof(GameObject) ) as GameObject, 
		                                       Vector3.zero, Quaternion.identity) as GameObject;
		this.myModel.name = BASE_MODEL_NAME;
		this.myModel.transform.parent = Global.staticObjectRoot.transform;

		this.myBodyMesh = this.myModel.transform.FindChild (this.avatarUtil.GetAnimalMeshRoot (this.myData.modelData.baseModelType)).GetComponent<SkinnedMeshRenderer> ();
	}	//public void ChengeAnimalModel(string model)
	
	/// <summary>
	/// カラーコードの変更
	/// </summary>
	/// <param name="colorCode"></param>
	public void SetSkinColor(AvatarDataUtil.SKIN_COLOR_CODE colorCode)
	{
		// The enum member's name is used as the color code string.
		this.SetSkinColor(colorCode.ToString());
	}
	
	//ボタン用
	public void SetSkinColor( string colorCode )
	{
		if( null == this.myData || null == this.myModel ) {
			return;
		}

		// The requested code is stored first, so LoadSkinColor can tell whether the materials that
		// arrive still match the latest choice.
		this.myData.modelData.skinColorCode = colorCode;

		List<string> forLoadNames = new List<string> ();
		List<string> forLoadPaths = new List<string> ();

		Material[] makeMaterials = this.myBodyMesh.sharedMaterials;
		List<string> bodySkinPartsNames = this.skinDataIndex.GetColorNames (makeMaterials, colorCode, SkinDataIndex.colorType._s);

		for(int i = 0, max = bodySkinPartsNames.Count; i< max; i++)
		{
			if( this.skinDataIndex.loadedStrage.ContainsKey( bodySkinPartsNames[i] ) ) {
				continue;
			}
			string partsType = bodySkinPartsNames[i].Substring(0, 2);
			string forLoadPath = this.avatarUtil.GetAssetPath (bodySkinPartsNames [i], partsType, avatarUtil.TYPE_MATERIAL);
			forLoadPaths.Add (forLoadPath);
			forLoadNames.Add (bodySkinPartsNames[i]);
		}
		
		if (0 < forLoadNames.Count) {
			this.myLoder.RequestSomeFiles (forLoadPaths, forLoadNames, this.LoadSkinColor);
		} else {
			// When every material is already cached, the materials are applied synchronously.
			this.LoadedSkinData( colorCode );
		}
	}	//public void SetSkinColor( string colorCode )
	
	/// <summary>
	/// カラーパレットにある色を選んだ際に取得.
	/// </summary>
	/// <param name="skinMaterials"></param>
	private void LoadSkinColor(List<UnityEngine.Object> skinMaterials)
	{
		int max = skinMaterials.Count;
		string objName = string.Empty;
		for (int i = 0; i < max; i++) {
			objName = skinMaterials [i].name;
			this.skinDataIndex.loadedStrage [objName] =  skinMaterials [i];
		}

		string modelSkinCode = this.myData.modelData.skinColorCode;
		int mscLength = modelSkinCode.Length;
		string loadedSkinCode = objName.Substring (objName.Length - mscLength , mscLength);
		if( modelSkinCode.Equals( loadedSkinCode ) ) {
			this.LoadedSkinData(this.myData.modelData.skinColorCode);
		}
	}	//private void LoadSkinColor(List<UnityEngine.Object> skinMaterials)
	
	/// <summary>
	/// Returns without change if any needed material is still missing from the cache; otherwise it
	/// assigns the code's materials to the renderer and records the code.
	/// </summary>
	private void LoadedSkinData(string colorCode)
	{
		Material[] bodyMaterials = this.myBodyMesh.sharedMaterials;
		List<string> bodySkinPartsNames = this.skinDataIndex.GetColorNames (bodyMaterials, colorCode, SkinDataIndex.colorType._s);
		int max = bodySkinPartsNames.Count;
		for(int i = 0; i< max; i++)
		{
			if ( ! this.skinDataIndex.loadedStrage.ContainsKey (bodySkinPartsNames[i]) ) {
				return;
			}
		}
		Material[] bodyDatas = this.skinDataIndex.GetColorDatasToCode (bodyMaterials, colorCode);
		
		this.myBodyMesh.materials = bodyDatas;
		this.myData.modelData.skinColorCode = colorCode;
	}	//private void LoadedSkinData(string colorCode)

	/// <summary>
	/// 表示キャラクターの向き変更
	/// </summary>
	/// <param name="rot"></param>
	public void Rotater(float rot)
	{
		if (null != this.myModel) {
			// Turns the model about its Y axis by the input scaled by ROTATE_SPEED.
			this.myModel.transform.Rotate( 0f, rot * this.avatarUtil.ROTATE_SPEED, 0f );
		}
	}
	
	public void NameChange(string name)
	{
		// myData must already exist; no null check is made here.
		this.myData.name = name;
	}

	public void EndMake(){
		if (null != this.myModel || GameObject.Find (this.BASE_MODEL_NAME) != null) {
			GameObject.Destroy (this.myModel);
			this.myModel = null;
		}
	}	
	
	/// <summary>
	/// 装備画面に移る際のモデル保持状態
	/// </summary>
	public void PoseMake()
	{
		if (this.myModel != null) {
			// Only hides the model, keeping it and its data for StartMake.
			this.myModel.SetActive( false );
		}
	}
	public void StartMake()
	{
		if ( this.myModel != null) {
			this.myModel.SetActive( true );
			AvatarAssemblerAPI.PlayAnimation (this.myModel, "XX_wait");
		} else {
			// With no model kept, Init with no name builds the default model.
			this.Init();
		}
	}
}	//public class AnimalMake
