/*
 * Creates and keeps one avatar model instance and the weapon attached to its joint. The first Init
 * fetches the shared indices, loader and an AnimalMake helper. An Init given a name or model data
 * then stores assetBundleLoader, a coroutine the caller must run: it waits for AnimalMake when the
 * model has to be built, instantiates it, and passes the avatar id to loadEndFunc. LoadAvatar
 * instead clones an already indexed base model at once. A live instance is found through the fixed
 * name "PlayerModel", and weapons are loaded, cached in weaponDataIndex and parented to the joint.
 */
using System.Collections;
using UnityEngine;
public class AnimalSetUp {

	public Transform staticObject;

	AnimalMake make;

	public MakesBundleLoader myLoder;

	AvatarDataIndex avatarDataIndex;
	public ClothesDataIndex clothesDataIndex;
	public WeaponDataIndex weaponDataIndex;
	
	AvatarModelData myData;

	public GameObject myModel;
	GameObject myWeapon;
	NR_parts_mst_character_weapon myWeaponData;

	AvatarDataUtil avatarUtil = AvatarDataUtil.Instance;

	Transform myJoint;
	public IEnumerator assetBundleLoader;

	System.Action<string> loadEndFunc;

	/// <summary>
	/// GameObject.Find uses this name to check for a live instance; SaveAvatar renames and
	/// deactivates the model, after which that check no longer finds it.
	/// </summary>
	string BASE_MODEL_NAME = "PlayerModel";

	bool initFlg = false;

	/// <summary>
	/// Without a name this only fetches the indices. makeFlg is true when the avatar is not
	/// indexed, or lacks model data or a base model; AnimalMake then builds it. The name must be a
	/// key of avatarDataIndex.avatars, since that entry is handed to DownloadOne.
	/// </summary>
	public void Init(string loadName = "") {

		if (!initFlg) {
			GetIndex();
			initFlg = true;
		}

		if (!string.IsNullOrEmpty(loadName)) {
			bool makeFlg = !avatarDataIndex.avatars.ContainsKey(loadName) || avatarDataIndex.avatars[loadName].modelData == null ||
				null == avatarDataIndex.avatars[loadName].modelData.baseModel;

			if (makeFlg) {
				make.Init(loadName);
			}

			loadEndFunc = new System.Action<string>(SaveAvatar);
			assetBundleLoader = DownloadOne(avatarDataIndex.avatars[loadName], makeFlg);
		}
	}

	/// <summary>
	/// Always builds through AnimalMake and reports completion to the given callback instead of
	/// SaveAvatar.
	/// </summary>
	public void Init(AvatarModelData modelData, System.Action<string> onFinish) {
		if( ! initFlg) {
			GetIndex();
			initFlg = true;
		}

		make.Init(modelData);
		loadEndFunc = onFinish;
		assetBundleLoader = DownloadOne(modelData , true);
	}

	void GetIndex() {
		avatarUtil.IndexInit();
		avatarDataIndex = AvatarAssemblerAPI.AvatarsDatas;
		clothesDataIndex = avatarUtil.clothesDataIndex;
		weaponDataIndex = avatarUtil.weaponDataIndex;
		myLoder = avatarUtil.LoderInstance;
		make = new AnimalMake();
	}

	/// <summary>
	/// When building, this loop itself steps make.assetBundleLoader each frame until it exists and
	/// finishes. The base model comes from AnimalMake or from the indexed data, and is cloned under
	/// Global.staticObjectRoot.
	/// </summary>
	IEnumerator DownloadOne(AvatarModelData loadData , bool makeFlg) {
		while (makeFlg && (null == make.assetBundleLoader || make.assetBundleLoader.MoveNext())) {
			yield return null;
		}

		myData = loadData;

		GameObject baseModel = null;

		if (makeFlg) {
			baseModel = make.myModel;
		}
		else {
			baseModel = loadData.modelData.baseModel;
		}

		myModel = (GameObject)GameObject.Instantiate(baseModel , avatarUtil.POINT_ZEOR , avatarUtil.ROTATE_IDENTITY);
		myModel.SetActive(true);
		myModel.name = BASE_MODEL_NAME;
		myModel.transform.parent = Global.staticObjectRoot.transform;

		// The joint lookup runs one frame after instantiation, and the callback runs after that.
		yield return null;
		myJoint = AvatarAssemblerAPI.GetJoint(myModel.transform);

		loadEndFunc(myData.id);
		yield return null;
	}

	/// <summary>
	/// Clears avatarUtil; LoadAvatar fetches it again if needed.
	/// </summary>
	public void AssemblerDestroy() {
		avatarUtil = null;

		if (null != GameObject.Find(BASE_MODEL_NAME)) {
			GameObject.Destroy(myModel);
		}
	}

	public void LoadAvatar(string name) {
		if (null != GameObject.Find(BASE_MODEL_NAME)) {
			// myModel is cleared before Destroy, so an unknown name below leaves no model
			// reference.
			GameObject work = myModel;
			myModel = null;

			GameObject.Destroy(work);
		}

		if (avatarUtil == null) {
			avatarUtil = AvatarDataUtil.Instance;
		}

		if (avatarDataIndex.avatars.ContainsKey(name)) {
			AvatarModelData target = avatarDataIndex.avatars[name];
			myData = target;

			myModel = (GameObject)GameObject.Instantiate(target.modelData.baseModel, avatarUtil.POINT_ZEOR, avatarUtil.ROTATE_IDENTITY);
			myModel.SetActive(true);
			myModel.name = BASE_MODEL_NAME;
			myModel.transform.parent = Global.staticObjectRoot.transform;
			myJoint = AvatarAssemblerAPI.GetJoint(myModel.transform);
		}
	}

	/// <summary>
	/// An older stored instance for this id is destroyed only if it is neither the new model nor
	/// the base model. Both objects are then stored, hidden and saved to the index, and any
	/// attached weapon is dropped.
	/// </summary>
	public void SaveAvatar(string avatarId) {
		if (avatarDataIndex.avatars.ContainsKey(avatarId) && null != avatarDataIndex.avatars[avatarId].model &&
			avatarDataIndex.avatars[avatarId].model.GetInstanceID() != myModel.GetInstanceID() &&
			avatarDataIndex.avatars[avatarId].modelData.baseModel.GetInstanceID() != avatarDataIndex.avatars[avatarId].model.GetInstanceID()) {
			GameObject.Destroy(avatarDataIndex.avatars[avatarId].model);
		}

		myData.model = myModel;

		if (null == myData.modelData.baseModel) {
			myData.modelData.baseModel = make.myModel;
		}

		myData.weaponJoint = myJoint;

		myData.modelData.baseModel.SetActive(false);
		myData.modelData.baseModel.name = avatarId + "_base";

		myModel.name = avatarId;

		myModel.SetActive(false);

		avatarDataIndex.Save(avatarId, myData);

		if ( null != staticObject) {
			myModel.transform.parent = staticObject;
			myData.modelData.baseModel.transform.parent = staticObject;
		}

		if (null != myWeapon) {
			GameObject.Destroy(myWeapon);
			myWeapon = null;
			myWeaponData = null;
		}
	}

	/// <summary>
	/// A null weapon or one with an empty model name removes the weapon; data.master_data must not
	/// be null.
	/// </summary>
	public void SetWeaponPart(NR_parts_user_character_weapon data) {
		if (null == data || string.IsNullOrEmpty(data.master_data.model)) {
			myWeaponData = null;
			GameObject.Destroy(myWeapon);
			return;
		}

		SetWeaponModel(data.master_data);
	}

	public void SetWeaponModel(NR_parts_mst_character_weapon weapon) {
		myWeaponData = weapon;

		// Cached weapon objects are keyed by model name.
		if (weaponDataIndex.loadedStrage.ContainsKey(weapon.model)) {
			GameObject weaponObj = (GameObject)weaponDataIndex.loadedStrage[weapon.model];
			LoadedWeapon(weaponObj);
		}
		else {
			if (null == weapon || string.IsNullOrEmpty(weapon.model)) { return; }

			myLoder.RequestOneModel(SysDef.ModelType.HUMAN_WEAPON, weapon.model, (UnityEngine.Object e) => {
				weaponDataIndex.loadedStrage[e.name] = e;

				// The loaded object is cached under its own name but attached only if it is still
				// the selected weapon, so a reply for an earlier selection is not shown.
				if (null != myWeaponData && myWeaponData.model.Equals(e.name)) {
					LoadedWeapon((GameObject)e);
				}
			});
		}
	}

	void LoadedWeapon(GameObject obj) {

		if (null != myWeapon) {
			GameObject.Destroy(myWeapon);
			myWeapon = null;
		}

		if (null == obj) {
			return;
		}

		if (null == myJoint) {
			myJoint = AvatarAssemblerAPI.GetJoint(myModel.transform);
		}
		// The clone is placed and parented at the joint, so it follows the model's weapon bone.
		GameObject weapon = (GameObject)GameObject.Instantiate(obj, myJoint.position, myJoint.rotation);
		myWeapon = weapon;

		weapon.transform.parent = myJoint;
		weapon.transform.position = myJoint.position;
		weapon.transform.rotation = myJoint.rotation;

		string CATUOT_SHADER_NAME = AvatarDataUtil.Instance.CATUOT_SHADER_NAME;
		Renderer r = weapon.GetComponentInChildren<Renderer>();
		// These are shared materials, so a shader swapped here also changes every other object
		// using those materials.
		Material[] ms = r.sharedMaterials;
		foreach (var m in ms) {
			if (!(m.shader.name.Equals(CATUOT_SHADER_NAME))) {
				m.shader = Shader.Find(CATUOT_SHADER_NAME);
			}
		}
	}

	/// <summary>
	/// The animation source is looked up in clothesDataIndex.loadedStrage by its path and loaded on
	/// a cache miss.
	/// </summary>
	void SetAnimation(System.Action finishFunc = null) {
		string path = avatarUtil.ANIMAION_PATH + myData.modelData.baseModelType;

		if (clothesDataIndex.loadedStrage.ContainsKey(path)) {
			GameObject animation = (GameObject)clothesDataIndex.loadedStrage[path];
			LoadedAnimation(animation, finishFunc);
		}
		else {
			myLoder.RequestOneModel(SysDef.ModelType.AVATAR, path, (UnityEngine.Object e) => {
				clothesDataIndex.loadedStrage[e.name] = e;
				LoadedAnimation((GameObject)e, finishFunc);
			});
		}
	}

	void LoadedAnimation(GameObject obj, System.Action finishFunc = null) { 
		if (null == myModel) {
			return;
		}

		Animation myAnimation = myModel.animation;
		if (null != myAnimation) {
			GameObject.Destroy(myModel.animation);
		}

		myAnimation = myModel.AddComponent<Animation>();

		// Clips are renamed without their model-type prefix: with baseModelType "A", the clip
		// "avatar_A_run" becomes "run".
		foreach (AnimationState item in obj.animation) {
			string itemName = item.clip.name;

			string trim = "avatar_" + myData.modelData.baseModelType + "_";
			string next = itemName.Replace(trim, string.Empty);
			myAnimation.AddClip(item.clip, next);
		}

		myAnimation.playAutomatically = false;

		if (null != finishFunc) {
			finishFunc();
		}
	}

	/// <summary>
	/// Turns the model about the Y axis by rot times ROTATE_SPEED; does nothing without a model.
	/// </summary>
	public void Rotater(float rot) {
		if (null != myModel) {
			myModel.transform.Rotate(0, rot * avatarUtil.ROTATE_SPEED, 0);
		}
	}

	/// <summary>
	/// Destroys myModel only while an object named "PlayerModel" exists, and leaves the field
	/// pointing at it.
	/// </summary>
	public void AvatarDestroy() {
		if (null != GameObject.Find(BASE_MODEL_NAME)) {
			GameObject.Destroy(myModel);
		}
	}
}
