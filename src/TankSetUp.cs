/*
 * Builds and edits one tank model in the scene. A base prefab is instantiated, and chassis, wheel
 * and turret bodies are attached under its named animation joints. Weapons and accessories are
 * then parented to slot joints found inside those bodies. Prefabs come either from the shared
 * loadedStrage caches or from asynchronous loader requests; the callbacks drop results that no
 * longer match the current selection. Weapons whose body is not built yet wait in a pending queue
 * until that body finishes. Init must run first so GetIndex fills the indexes, CleanSetUp resets
 * state per tank, and SaveTankData finalises the model and stores it through TankAssemblerAPI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TankSetUp
{
	/// <summary>
	/// Loader used for every asynchronous model, material and animation request; taken from
	/// TankDataUtil in GetIndex.
	/// </summary>
	private MakesBundleLoader myLoder;

	private TankDataUtil tankUtil = TankDataUtil.Instance;

	/// <summary>
	/// Saved tanks keyed by id: LoadTankData reads from it, and SaveTankData replaces the entry for
	/// an id.
	/// </summary>
	private TankDataIndex tankDataIndex;

	public Transform staticObject;

	/// <summary>
	/// Weapon and accessory data; its loadedStrage caches weapon prefabs by object name, and
	/// SetWeapons checks that cache before requesting a load.
	/// </summary>
	public BasePartsDataIndex partDataIndex;

	/// <summary>
	/// Body part data; its loadedStrage caches chassis, turret and wheel prefabs by object name,
	/// and its slot index gives the joints each body offers.
	/// </summary>
	public BasePartsDataIndex baseDataIndex;

	/// <summary>
	/// Loaded decal materials keyed by object name; the decal load callbacks fill it and later
	/// decal calls reuse it.
	/// </summary>
	public Dictionary<string, Material> decalDataIndex;

	/// <summary>
	/// Root instance of the base prefab, named BASE_MODEL_NAME while it is being edited and renamed
	/// to the tank id on save.
	/// </summary>
	public GameObject myTank;

	/// <summary>
	/// Record being edited; SaveTankData hands it the model and a fresh TankModelStatus.
	/// </summary>
	private TankModelData myData;

	private TankModelStatus myModelData;

	private Color32 myColor;

	/// <summary>
	/// Decal id of the tank; when it is empty, colorable parts get the plain color in myColor
	/// instead of a decal.
	/// </summary>
	private string myDecal;

	/// <summary>
	/// Per-renderer material arrays built by SetColorExect, keyed by myData.id plus the renderer
	/// name, so repeated recoloring edits the same material instances.
	/// </summary>
	private Dictionary<string, Material[]> colorMaterialList;

	/// <summary>
	/// Selected body part per body key (PART_CHASSIS, PART_TURRET, PART_WHEEL). LoadedBasePart and
	/// SetBasePartDecal read these entries through BASE_PARTS enum names, so those keys and names
	/// must agree.
	/// </summary>
	private Dictionary<string, PartData> bodyPartList;

	/// <summary>
	/// Chassis weapon and accessory selections keyed by slot joinPath; a null value marks a slot
	/// that was emptied.
	/// </summary>
	private Dictionary<string, PartData> chassisWeaponList;

	private Dictionary<string, PartData> turretWeaponList;

	private Dictionary<string, PartData> otherWeaponList;

	/// <summary>
	/// Slot definitions of the current chassis; each value gives a joinPath and, in slotData, the
	/// body type that mounts there.
	/// </summary>
	public Dictionary<string, PartSlotData> chassisSlot;

	public Dictionary<string, PartSlotData> turretSlot;

	public Dictionary<string, PartSlotData> otherSlot;

	private GameObject tankBase;

	/// <summary>
	/// Child transforms of the base instance whose names are BASE_PARTS members; each body instance
	/// is parented to the one matching its type.
	/// </summary>
	private Dictionary<string, Transform> tankAnimaionJoint;

	/// <summary>
	/// Instantiated body per body key. A key is present only once its body is built, and that
	/// presence decides whether a weapon is placed now or queued.
	/// </summary>
	private Dictionary<string, GameObject> bodyObject;

	/// <summary>
	/// Transforms inside the chassis instance keyed by slot joinPath; turretJoint and otherJoint do
	/// the same for turret and wheel.
	/// </summary>
	private Dictionary<string, Transform> chassisJoint;

	private Dictionary<string, Transform> turretJoint;

	private Dictionary<string, Transform> otherJoint;

	/// <summary>
	/// Weapon instances keyed by slot joinPath; each slot holds at most one, because
	/// LoadedWeaponData removes the old instance first.
	/// </summary>
	public Dictionary<string, GameObject> chassisWeaponObjList;

	public Dictionary<string, GameObject> turretWeaponObjList;

	public Dictionary<string, GameObject> otherWeaponObjList;

	/// <summary>
	/// Renderers of color-changeable weapons, keyed by user_tank_parts_id for user parts or by the
	/// prefab's instance id for master parts.
	/// </summary>
	private Dictionary<long, Renderer> cannonColorMashs = new Dictionary<long, Renderer>();

	/// <summary>
	/// First renderer of the chassis instance; SaveTankData sizes the collider from its bounds,
	/// extended by turretMesh.
	/// </summary>
	private Renderer chassisMesh;

	private Renderer turretMesh;

	/// <summary>
	/// Renderers that take color and decals. Each one is null when its body is absent or its
	/// PartData has colorFlg false.
	/// </summary>
	private Renderer chassisColorMesh;

	private Renderer turretColorMesh;

	private Renderer wheelColorMesh;

	/// <summary>
	/// Set only on a GetIndex call made after tankBase is already loaded, so the first call loads
	/// the prefab and a later call marks the setup done.
	/// </summary>
	private bool initFlg;

	/// <summary>
	/// Weapon requests waiting for the loader; the load callback takes the first entry whose model
	/// name matches the loaded object.
	/// </summary>
	private List<SetWeaponData> loadWeaponOrder = new List<SetWeaponData>();

	/// <summary>
	/// Weapons whose prefab is ready but whose body is not built yet; SetPendingWeapons replays
	/// them when that body is built.
	/// </summary>
	private List<SetWeaponData> pendingWeaponOrder = new List<SetWeaponData>();

	private string BASE_MODEL_NAME = "TankModel";

	/// <summary>
	/// Id that LoadTankData accepts even without a saved entry: the current model is destroyed and
	/// nothing is built.
	/// </summary>
	private string NOETANK = "neoTank";

	/// <summary>
	/// Rotation of myTank kept while a wheel body is swapped; LoadedBasePart restores it and resets
	/// this field to identity.
	/// </summary>
	private Quaternion baseRotateCacha = Quaternion.identity;

	/// <summary>
	/// When set, SetDecal resolves weapon parts through it instead of through Global.param.user.
	/// </summary>
	public SummaryStatusParam summaryUserParam;

	public TankSetUp()
	{
	}

	/// <summary>
	/// Loads a saved tank by id. State is reset only inside LoadTankData, and only when the id is
	/// found.
	/// </summary>
	public void Init(string id)
	{
		if (!this.initFlg)
		{
			this.GetIndex();
		}
		this.LoadTankData(id);
	}

	/// <summary>
	/// Builds a tank from the given data after a full reset. summaryUserParam is replaced only when
	/// the data carries one, so otherwise an earlier value stays.
	/// </summary>
	public void Init(TankModelData tank)
	{
		if (!this.initFlg)
		{
			this.GetIndex();
		}
		this.CleanSetUp();
		this.LoadTank(tank);
		if (tank.summaryStatusParam != null)
		{
			this.summaryUserParam = tank.summaryStatusParam;
		}
	}

	/// <summary>
	/// Copies the shared indexes and loader from TankDataUtil. It must run before any load, because
	/// every other method reads these fields.
	/// </summary>
	private void GetIndex()
	{
		this.tankUtil.IndexInit();
		this.tankDataIndex = TankAssemblerAPI.TankDatas;
		this.partDataIndex = this.tankUtil.partDataIndex;
		this.baseDataIndex = this.tankUtil.baseDataIndex;
		this.decalDataIndex = this.tankUtil.decalDataIndex;
		this.myLoder = this.tankUtil.LoderInstance;
		if (null == this.tankBase)
		{
			this.tankBase = Resources.Load<GameObject>(this.tankUtil.RESOCES_DATA_PATH + "AvatarBase/Tank");
		}
		else
		{
			this.initFlg = true;
		}
	}

	/// <summary>
	/// An unknown id other than NOETANK returns without touching the scene. NOETANK only removes
	/// the current model.
	/// </summary>
	public void LoadTankData(string id)
	{
		if (!this.tankDataIndex.tanks.ContainsKey(id) && !this.NOETANK.Equals(id))
		{
			return;
		}
		// GameObject.Find returns only an active object with that name, so an inactive leftover
		// model is not destroyed here.
		GameObject gameObject = GameObject.Find(this.BASE_MODEL_NAME);
		if (gameObject != null)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		if (this.tankDataIndex.tanks.ContainsKey(id))
		{
			this.CleanSetUp();
			this.LoadTank(this.tankDataIndex.tanks[id]);
		}
	}

	/// <summary>
	/// Builds in a fixed order: chassis, chassis weapons, accessories, wheel, turret, turret
	/// weapons. Bodies may load asynchronously, so weapons requested before their body exists end
	/// up in pendingWeaponOrder and are placed later.
	/// </summary>
	private void LoadTank(TankModelData loadData)
	{
		this.myData = loadData;
		this.myModelData = new TankModelStatus();
		this.myColor = loadData.modelData.myColor;
		// The decal comes from the summary data when present, otherwise from the cached user tank
		// data for the tank's user data id.
		if (loadData.summaryStatusParam != null)
		{
			this.myDecal = loadData.summaryStatusParam.UserTank.tank_decal_id;
		}
		else
		{
			this.myDecal = Global.param.user.GetUserTankData(loadData.tankParam.userDataCache.id, true).tank_decal_id;
		}
		this.myTank = (GameObject)UnityEngine.Object.Instantiate(this.tankBase, this.tankUtil.POINT_ZEOR, this.tankUtil.ROTATE_IDENTITY);
		this.myTank.name = this.BASE_MODEL_NAME;
		this.myTank.transform.parent = Global.staticObjectRoot.transform;
		// Collects the base prefab's joints whose names are BASE_PARTS members; LoadedBasePart
		// parents each body to one of these.
		Transform[] componentsInChildren = this.myTank.GetComponentsInChildren<Transform>();
		int num = componentsInChildren.Length;
		for (int i = 0; i < num; i++)
		{
			if (Enum.IsDefined(typeof(TankDataUtil.BASE_PARTS), componentsInChildren[i].name))
			{
				this.tankAnimaionJoint[componentsInChildren[i].name] = componentsInChildren[i];
			}
		}
		Dictionary<string, PartData> bodyPartList = loadData.modelData.bodyPartList;
		if (bodyPartList.ContainsKey(this.tankUtil.PART_CHASSIS) && bodyPartList[this.tankUtil.PART_CHASSIS] != null)
		{
			this.SetBasePart(bodyPartList[this.tankUtil.PART_CHASSIS], string.Empty);
			// The Keys and Values of one Dictionary enumerate in the same order, so list[j] is the
			// slot path of list2[j].
			List<string> list = new List<string>(loadData.modelData.chassisWeaponList.Keys);
			List<PartData> list2 = new List<PartData>(loadData.modelData.chassisWeaponList.Values);
			num = list2.Count;
			for (int j = 0; j < num; j++)
			{
				this.SetWeapons(list2[j], list[j], this.tankUtil.PART_CH);
			}
			// Accessory ids from the equipment map are resolved to PartData. Each is mounted on
			// the chassis slot for its part type and treated as a chassis weapon. Empty ids and
			// unknown parts are skipped.
			List<string> list3 = new List<string>(loadData.tankParam.GetAccEquip.Values);
			num = list3.Count;
			for (int k = 0; k < num; k++)
			{
				if (!string.IsNullOrEmpty(list3[k]))
				{
					PartData data = this.partDataIndex.GetData(list3[k]);
					if (data != null)
					{
						PartSlotData slot = this.partDataIndex.partSlotDataIndex.GetData(bodyPartList[this.tankUtil.PART_CHASSIS].modelName, data.partType);
						this.SetAccs(data, slot);
					}
				}
			}
		}
		// The wheel is set after the chassis. SetBasePartPoint runs on each body load, so the
		// chassis is moved onto the wheel's chassis joint whichever finishes last.
		if (bodyPartList.ContainsKey(this.tankUtil.PART_WHEEL) && bodyPartList[this.tankUtil.PART_WHEEL] != null)
		{
			this.SetBasePart(bodyPartList[this.tankUtil.PART_WHEEL], string.Empty);
		}
		// The turret goes last; turret weapons requested before the turret body exists wait in the
		// pending queue.
		if (bodyPartList.ContainsKey(this.tankUtil.PART_TURRET) && bodyPartList[this.tankUtil.PART_TURRET] != null)
		{
			this.SetBasePart(bodyPartList[this.tankUtil.PART_TURRET], string.Empty);
			List<string> list4 = new List<string>(loadData.modelData.turretWeaponList.Keys);
			List<PartData> list5 = new List<PartData>(loadData.modelData.turretWeaponList.Values);
			num = list5.Count;
			for (int l = 0; l < num; l++)
			{
				this.SetWeapons(list5[l], list4[l], this.tankUtil.PART_TU);
			}
		}
	}

	/// <summary>
	/// Replaces any saved tank with this id, destroying its model. It then finalises the current
	/// one: bodies are positioned, animations attached, status rebuilt, the layer set, a collider
	/// added and the result stored.
	/// </summary>
	public void SaveTankData(string id)
	{
		if (this.tankDataIndex.tanks.ContainsKey(id))
		{
			UnityEngine.Object.Destroy(this.tankDataIndex.tanks[id].model);
			this.tankDataIndex.tanks.Remove(id);
		}
		this.SetBasePartPoint();
		this.SetAnimation();
		this.myTank.name = id;
		this.myData.model = this.myTank;
		// Weapon data is listed chassis first, then turret, then other. Slots emptied with null
		// keep null entries, so the list can contain nulls.
		this.myModelData.weaponDataList = new List<PartData>(this.chassisWeaponList.Values);
		this.myModelData.weaponDataList.AddRange(this.turretWeaponList.Values);
		this.myModelData.weaponDataList.AddRange(this.otherWeaponList.Values);
		this.myModelData.bodyPartList = this.bodyPartList;
		this.myModelData.chassisWeaponList = this.chassisWeaponList;
		this.myModelData.turretWeaponList = this.turretWeaponList;
		this.myModelData.otherWeaponList = this.otherWeaponList;
		this.myModelData.myColor = this.myColor;
		this.myModelData.colorMaterials = this.colorMaterialList;
		Transform[] componentsInChildren = this.myTank.transform.GetComponentsInChildren<Transform>();
		foreach (Transform transform in componentsInChildren)
		{
			// Every transform in the model, including weapons already attached, is moved to the
			// MLCharacter layer.
			transform.gameObject.layer = LayerMask.NameToLayer("MLCharacter");
		}
		this.myData.modelData = this.myModelData;
		// Requires a built chassis, since chassisMesh is read directly. The turret bounds are
		// added only when a turret instance exists.
		Bounds bounds = this.chassisMesh.bounds;
		if (this.turretMesh != null)
		{
			bounds.Encapsulate(this.turretMesh.bounds);
		}
		BoxCollider boxCollider = this.myTank.AddComponent<BoxCollider>();
		boxCollider.size = bounds.size;
		boxCollider.center = bounds.center;
		TankAssemblerAPI.SaveData(id, this.myData);
	}

	/// <summary>
	/// For each of wheel, chassis and turret, it uses the cached animation prefab when present and
	/// otherwise requests it; either way LoadedAnimation copies the clips. TankMove is added to the
	/// wheel body only if it lacks one, so Init runs once per body.
	/// </summary>
	private void SetAnimation()
	{
		if (this.baseDataIndex.loadedStrage.ContainsKey(this.tankUtil.ANIM_WHEEL))
		{
			this.LoadedAnimation((GameObject)this.baseDataIndex.loadedStrage[this.tankUtil.ANIM_WHEEL], SysDef.ModelType.TANK_WHEEL);
		}
		else
		{
			this.myLoder.RequestOneFile(this.tankUtil.ANIM_PATH, this.tankUtil.ANIM_WHEEL, delegate(UnityEngine.Object e)
			{
				this.partDataIndex.loadedStrage[e.name] = e;
				this.LoadedAnimation((GameObject)e, SysDef.ModelType.TANK_WHEEL);
			});
		}
		if (this.bodyObject.ContainsKey(this.tankUtil.PART_WHEEL))
		{
			GameObject gameObject = this.bodyObject[this.tankUtil.PART_WHEEL];
			TankMove tankMove = gameObject.GetComponent<TankMove>();
			if (null == tankMove)
			{
				tankMove = gameObject.AddComponent<TankMove>();
				tankMove.Init();
			}
		}
		if (this.baseDataIndex.loadedStrage.ContainsKey(this.tankUtil.ANIM_CHASSIS))
		{
			this.LoadedAnimation((GameObject)this.baseDataIndex.loadedStrage[this.tankUtil.ANIM_CHASSIS], SysDef.ModelType.TANK_CHASSIS);
		}
		else
		{
			this.myLoder.RequestOneFile(this.tankUtil.ANIM_PATH, this.tankUtil.ANIM_CHASSIS, delegate(UnityEngine.Object e)
			{
				this.partDataIndex.loadedStrage[e.name] = e;
				this.LoadedAnimation((GameObject)e, SysDef.ModelType.TANK_CHASSIS);
			});
		}
		if (this.baseDataIndex.loadedStrage.ContainsKey(this.tankUtil.ANIM_TURRET))
		{
			this.LoadedAnimation((GameObject)this.baseDataIndex.loadedStrage[this.tankUtil.ANIM_TURRET], SysDef.ModelType.TANK_TURRET);
		}
		else
		{
			this.myLoder.RequestOneFile(this.tankUtil.ANIM_PATH, this.tankUtil.ANIM_TURRET, delegate(UnityEngine.Object e)
			{
				this.partDataIndex.loadedStrage[e.name] = e;
				this.LoadedAnimation((GameObject)e, SysDef.ModelType.TANK_TURRET);
			});
		}
	}

	/// <summary>
	/// Returns when the tank was destroyed before an asynchronous animation load finished. Each
	/// model type maps to the child named by its ANIM_PARTS member and to that name plus an
	/// underscore, which is removed from clip names.
	/// </summary>
	private void LoadedAnimation(GameObject obj, SysDef.ModelType type)
	{
		if (null == this.myTank)
		{
			return;
		}
		Transform transform = null;
		string replaceString = string.Empty;
		switch (type)
		{
		case SysDef.ModelType.TANK_WHEEL:
			transform = this.myTank.transform.FindChild(TankDataUtil.ANIM_PARTS.Tank_all.ToString());
			replaceString = TankDataUtil.ANIM_PARTS.Tank_all + "_";
			break;
		case SysDef.ModelType.TANK_CHASSIS:
			transform = this.myTank.transform.FindChild(TankDataUtil.ANIM_PARTS.Tank_chassis.ToString());
			replaceString = TankDataUtil.ANIM_PARTS.Tank_chassis + "_";
			break;
		case SysDef.ModelType.TANK_TURRET:
			transform = this.myTank.transform.FindChild(TankDataUtil.ANIM_PARTS.Tank_turret.ToString());
			replaceString = TankDataUtil.ANIM_PARTS.Tank_turret + "_";
			break;
		}
		if (null != transform)
		{
			this.AttachAnimation(obj, transform.gameObject, replaceString);
		}
	}

	/// <summary>
	/// Copies every clip of the source Animation onto the target, adding an Animation component if
	/// needed. Each clip name has the prefix removed, for example "Tank_chassis_move" becomes
	/// "move". Replace removes every occurrence, not only a leading one.
	/// </summary>
	private void AttachAnimation(GameObject inObj, GameObject outObj, string replaceString)
	{
		Animation animation = outObj.GetComponent<Animation>();
		if (null == animation)
		{
			animation = outObj.AddComponent<Animation>();
		}
		foreach (object obj in inObj.animation)
		{
			AnimationState animationState = (AnimationState)obj;
			string name = animationState.clip.name;
			string newName = name.Replace(replaceString, string.Empty);
			animation.AddClip(animationState.clip, newName);
		}
	}

	/// <summary>
	/// Recolors each colorable body that is built and each registered weapon renderer. It stores
	/// the color so parts loaded later get it too.
	/// </summary>
	public void SetColor(Color32 color)
	{
		if (null != this.chassisColorMesh && this.bodyObject.ContainsKey(this.tankUtil.PART_CHASSIS))
		{
			this.SetColorExect(this.chassisColorMesh, color);
		}
		if (null != this.turretColorMesh && this.bodyObject.ContainsKey(this.tankUtil.PART_TURRET))
		{
			this.SetColorExect(this.turretColorMesh, color);
		}
		if (null != this.wheelColorMesh && this.bodyObject.ContainsKey(this.tankUtil.PART_WHEEL))
		{
			this.SetColorExect(this.wheelColorMesh, color);
		}
		if (this.cannonColorMashs != null && 0 < this.cannonColorMashs.Count)
		{
			List<Renderer> list = new List<Renderer>(this.cannonColorMashs.Values);
			int count = list.Count;
			for (int i = 0; i < count; i++)
			{
				this.SetColorExect(list[i], color);
			}
		}
		this.myColor = color;
	}

	/// <summary>
	/// On the first call for a renderer, materials whose name contains "_color" keep their shared
	/// instance and get the cutout shader. Every other material is replaced by a new material with
	/// COLOR_SHADER_NAME that carries the original texture, BASE_COLOR as _Light and the color as
	/// _MainColor. The array is cached, so later calls edit those same instances instead of
	/// creating more.
	/// </summary>
	private void SetColorExect(Renderer mesh, Color32 color)
	{
		Material[] array;
		if (this.colorMaterialList.ContainsKey(this.myData.id + mesh.name))
		{
			array = this.colorMaterialList[this.myData.id + mesh.name];
			int num = array.Length;
			for (int i = 0; i < num; i++)
			{
				if (array[i].name.Contains("_color"))
				{
					array[i].shader = Shader.Find(AvatarDataUtil.Instance.CATUOT_SHADER_NAME);
				}
				else
				{
					// The shader is set again only when it differs, which covers a decal pass that
					// switched it to the overlay shader.
					if (!array[i].shader.name.Equals("Custom/MLUnlitSetColor"))
					{
						array[i].shader = Shader.Find("Custom/MLUnlitSetColor");
					}
					array[i].SetColor("_MainColor", color);
				}
			}
		}
		else
		{
			array = mesh.sharedMaterials;
			int num2 = array.Length;
			List<Material> list = new List<Material>();
			for (int j = 0; j < num2; j++)
			{
				if (array[j].name.Contains("_color"))
				{
					array[j].shader = Shader.Find(AvatarDataUtil.Instance.CATUOT_SHADER_NAME);
					Material item = array[j];
					list.Add(item);
				}
				else
				{
					Material material = new Material(Shader.Find(this.tankUtil.COLOR_SHADER_NAME));
					material.name = array[j].name;
					material.mainTexture = array[j].mainTexture;
					material.SetColor("_Light", this.tankUtil.BASE_COLOR);
					material.SetColor("_MainColor", color);
					list.Add(material);
				}
			}
			array = list.ToArray();
			this.colorMaterialList[this.myData.id + mesh.name] = array;
		}
		mesh.sharedMaterials = array;
	}

	/// <summary>
	/// Applies the decal to each body that is built and has part data. It then handles each
	/// registered weapon renderer whose part has a positive color_change; parts with zero or less
	/// are skipped.
	/// </summary>
	public void SetDecal(NR_parts_mst_tank_decal decal)
	{
		if (this.bodyObject.ContainsKey(this.tankUtil.PART_CHASSIS) && this.bodyPartList.ContainsKey(this.tankUtil.PART_CHASSIS) && this.bodyPartList[this.tankUtil.PART_CHASSIS] != null)
		{
			this.SetBasePartDecal(TankDataUtil.BASE_PARTS.Anm_chassis, decal.decal_code);
		}
		if (this.bodyObject.ContainsKey(this.tankUtil.PART_TURRET) && this.bodyPartList.ContainsKey(this.tankUtil.PART_TURRET) && this.bodyPartList[this.tankUtil.PART_TURRET] != null)
		{
			this.SetBasePartDecal(TankDataUtil.BASE_PARTS.Anm_turret, decal.decal_code);
		}
		if (this.bodyObject.ContainsKey(this.tankUtil.PART_WHEEL) && this.bodyPartList.ContainsKey(this.tankUtil.PART_WHEEL) && this.bodyPartList[this.tankUtil.PART_WHEEL] != null)
		{
			this.SetBasePartDecal(TankDataUtil.BASE_PARTS.Anm_tank_root, decal.decal_code);
		}
		List<long> list = new List<long>(this.cannonColorMashs.Keys);
		int count = list.Count;
		for (int i = 0; i < count; i++)
		{
			NR_parts_user_tank_parts nr_parts_user_tank_parts = null;
			if (this.summaryUserParam != null)
			{
				nr_parts_user_tank_parts = this.summaryUserParam.GetTankParts(list[i]);
			}
			else
			{
				nr_parts_user_tank_parts = Global.param.user.GetUserTankPartsData(list[i], true);
			}
			if (0 >= nr_parts_user_tank_parts.master_data.color_change)
			{
				continue;
			}
			this.DecalLoad_Cannon(nr_parts_user_tank_parts, decal.decal_code);
		}
	}

	/// <summary>
	/// Picks the body's color renderer and the callback that applies the loaded decal to it. It
	/// returns when there is no color renderer or the part's colorFlg is false. A cached decal is
	/// applied at once; otherwise the loader is asked for it.
	/// </summary>
	private void SetBasePartDecal(TankDataUtil.BASE_PARTS type, string decal_code)
	{
		Renderer renderer = null;
		MakesBundleLoader.onFinish onload = null;
		switch (type)
		{
		case TankDataUtil.BASE_PARTS.Anm_chassis:
			renderer = this.chassisColorMesh;
			onload = new MakesBundleLoader.onFinish(this.DecalLoadEmd_Chssies);
			break;
		case TankDataUtil.BASE_PARTS.Anm_turret:
			renderer = this.turretColorMesh;
			onload = new MakesBundleLoader.onFinish(this.DecalLoadEmd_Turret);
			break;
		case TankDataUtil.BASE_PARTS.Anm_tank_root:
			renderer = this.wheelColorMesh;
			onload = new MakesBundleLoader.onFinish(this.DecalLoadEmd_Wheel);
			break;
		}
		if (null == renderer)
		{
			return;
		}
		// Reads bodyPartList with the BASE_PARTS name, which relies on the key rule noted on
		// bodyPartList.
		PartData partData = this.bodyPartList[type.ToString()];
		string decalFileName = this.tankUtil.GetDecalFileName(decal_code);
		if (!partData.colorFlg)
		{
			return;
		}
		if (!this.decalDataIndex.ContainsKey(decalFileName))
		{
			this.myLoder.RequestOneMaterial(this.tankUtil.GetDecalPath, decalFileName, onload);
		}
		else
		{
			this.SetDecalExect(renderer, this.decalDataIndex[decalFileName]);
		}
	}

	/// <summary>
	/// If the decal is not cached, it requests the decal and leaves the rest to
	/// DecalLoadEmd_Cannon. Otherwise it applies the cached decal to every renderer in
	/// cannonColorMashs, not only to the part passed in.
	/// </summary>
	private void DecalLoad_Cannon(NR_Base inData, string decal_code)
	{
		string decalFileName = this.tankUtil.GetDecalFileName(decal_code);
		if (inData is NR_parts_user_tank_parts)
		{
			NR_parts_user_tank_parts nr_parts_user_tank_parts = (NR_parts_user_tank_parts)inData;
			if (!this.decalDataIndex.ContainsKey(decalFileName))
			{
				this.myLoder.RequestOneMaterial(this.tankUtil.GetDecalPath, decalFileName, new MakesBundleLoader.onFinish(this.DecalLoadEmd_Cannon));
				return;
			}
		}
		else if (inData is NR_parts_mst_tank_parts)
		{
			NR_parts_mst_tank_parts nr_parts_mst_tank_parts = (NR_parts_mst_tank_parts)inData;
			if (!this.decalDataIndex.ContainsKey(decalFileName))
			{
				this.myLoder.RequestOneMaterial(this.tankUtil.GetDecalPath, decalFileName, new MakesBundleLoader.onFinish(this.DecalLoadEmd_Cannon));
				return;
			}
		}
		Material decal = this.decalDataIndex[decalFileName];
		List<long> list = new List<long>(this.cannonColorMashs.Keys);
		int count = list.Count;
		for (int i = 0; i < count; i++)
		{
			this.SetDecalExect(this.cannonColorMashs[list[i]], decal);
		}
	}

	/// <summary>
	/// Runs when a chassis decal finishes loading. It applies the decal to the chassis color
	/// renderer that is current at that moment, and to nothing if the chassis was removed or is not
	/// colorable.
	/// </summary>
	private void DecalLoadEmd_Chssies(UnityEngine.Object obj)
	{
		Material material = this.CheckLoadedDecalUse(this.chassisColorMesh, obj);
		if (null != material)
		{
			this.SetDecalExect(this.chassisColorMesh, material);
		}
	}

	private void DecalLoadEmd_Turret(UnityEngine.Object obj)
	{
		Material material = this.CheckLoadedDecalUse(this.turretColorMesh, obj);
		if (null != material)
		{
			this.SetDecalExect(this.turretColorMesh, material);
		}
	}

	private void DecalLoadEmd_Wheel(UnityEngine.Object obj)
	{
		Material material = this.CheckLoadedDecalUse(this.wheelColorMesh, obj);
		if (null != material)
		{
			this.SetDecalExect(this.wheelColorMesh, material);
		}
	}

	/// <summary>
	/// Caches the loaded decal by name and applies it to every weapon renderer registered when the
	/// load completes.
	/// </summary>
	private void DecalLoadEmd_Cannon(UnityEngine.Object obj)
	{
		Material material = (Material)obj;
		this.decalDataIndex[obj.name] = material;
		string b = obj.name.Substring(obj.name.Length - 7, 7);
		if (!b.Equals(b))
		{
			return;
		}
		List<long> list = new List<long>(this.cannonColorMashs.Keys);
		int count = list.Count;
		for (int i = 0; i < count; i++)
		{
			this.SetDecalExect(this.cannonColorMashs[list[i]], material);
		}
	}

	/// <summary>
	/// Caches the loaded material under its object name and returns it only when the target
	/// renderer still exists.
	/// </summary>
	private Material CheckLoadedDecalUse(Renderer mesh, UnityEngine.Object obj)
	{
		Material material = (Material)obj;
		this.decalDataIndex[obj.name] = material;
		string b = obj.name.Substring(obj.name.Length - 7, 7);
		if (b.Equals(b) && null != mesh)
		{
			return material;
		}
		return null;
	}

	/// <summary>
	/// Edits the renderer's shared materials in place, so every renderer sharing them changes too.
	/// Materials named with "_color" get the cutout shader. All others are switched to the overlay
	/// shader if needed and get the decal's _MainTex as _Detail.
	/// </summary>
	private void SetDecalExect(Renderer mesh, Material decal)
	{
		Material[] sharedMaterials = mesh.sharedMaterials;
		int num = sharedMaterials.Length;
		for (int i = 0; i < num; i++)
		{
			if (null != sharedMaterials[i])
			{
				if (sharedMaterials[i].name.Contains("_color"))
				{
					sharedMaterials[i].shader = Shader.Find(AvatarDataUtil.Instance.CATUOT_SHADER_NAME);
				}
				else if (sharedMaterials[i].shader.name.Equals("Custom/MLUnlitOverlayTexture"))
				{
					sharedMaterials[i].SetTexture("_Detail", decal.GetTexture("_MainTex"));
				}
				else
				{
					sharedMaterials[i].shader = Shader.Find("Custom/MLUnlitOverlayTexture");
					sharedMaterials[i].SetTexture("_Detail", decal.GetTexture("_MainTex"));
				}
			}
		}
	}

	/// <summary>
	/// selectPartType overrides partData.partType. To clear a body, pass null with a type, because
	/// an empty type makes the method read partData.partType. The old body is removed first, then
	/// the new one is placed from cache or requested.
	/// </summary>
	public void SetBasePart(PartData partData, string selectPartType = "")
	{
		string text = selectPartType;
		if (string.IsNullOrEmpty(text))
		{
			text = partData.partType;
		}
		this.RemoveBasePart(text);
		// PART_CH selects the chassis, PART_TU the turret, and any WHEEL_TYPE member name the
		// wheel. Any other type only goes through RemoveBasePart, which also ignores it.
		if (this.tankUtil.PART_CH.Equals(text))
		{
			this.bodyPartList[this.tankUtil.PART_CHASSIS] = partData;
			if (partData != null)
			{
				this.chassisSlot = this.baseDataIndex.partSlotDataIndex.GetDatasOfPaetAndJoinType(partData.modelName);
				if (this.baseDataIndex.loadedStrage.ContainsKey(partData.modelName))
				{
					GameObject part = (GameObject)this.baseDataIndex.loadedStrage[partData.modelName];
					this.LoadedBasePart(TankDataUtil.BASE_PARTS.Anm_chassis, part);
				}
				else
				{
					// The loaded prefab is cached under its name before LoadedBasePart, which
					// drops it if another chassis was selected meanwhile.
					this.myLoder.RequestOneModel(SysDef.ModelType.TANK_CHASSIS, partData.modelName, delegate(UnityEngine.Object e)
					{
						this.baseDataIndex.loadedStrage[e.name] = e;
						this.LoadedBasePart(TankDataUtil.BASE_PARTS.Anm_chassis, (GameObject)e);
					});
				}
			}
		}
		else if (this.tankUtil.PART_TU.Equals(text))
		{
			this.bodyPartList[this.tankUtil.PART_TURRET] = partData;
			if (partData != null)
			{
				this.turretSlot = this.baseDataIndex.partSlotDataIndex.GetDatasOfPaetAndJoinType(partData.modelName);
				if (this.baseDataIndex.loadedStrage.ContainsKey(partData.modelName))
				{
					GameObject part2 = (GameObject)this.baseDataIndex.loadedStrage[partData.modelName];
					this.LoadedBasePart(TankDataUtil.BASE_PARTS.Anm_turret, part2);
				}
				else
				{
					this.myLoder.RequestOneModel(SysDef.ModelType.TANK_TURRET, partData.modelName, delegate(UnityEngine.Object e)
					{
						this.baseDataIndex.loadedStrage[e.name] = e;
						this.LoadedBasePart(TankDataUtil.BASE_PARTS.Anm_turret, (GameObject)e);
					});
				}
			}
		}
		else if (Enum.IsDefined(typeof(TankDataUtil.WHEEL_TYPE), text))
		{
			this.bodyPartList[this.tankUtil.PART_WHEEL] = partData;
			// Keeps a non-identity root rotation so LoadedBasePart can place the new wheel on an
			// unrotated root and then restore the rotation.
			if (!this.myTank.transform.localRotation.Equals(this.tankUtil.ROTATE_IDENTITY))
			{
				this.baseRotateCacha = this.myTank.transform.localRotation;
			}
			if (partData != null)
			{
				this.otherSlot = this.baseDataIndex.partSlotDataIndex.GetDatasOfPaetAndJoinType(partData.modelName);
				if (this.baseDataIndex.loadedStrage.ContainsKey(partData.modelName))
				{
					GameObject part3 = (GameObject)this.baseDataIndex.loadedStrage[partData.modelName];
					this.LoadedBasePart(TankDataUtil.BASE_PARTS.Anm_tank_root, part3);
				}
				else
				{
					this.myLoder.RequestOneModel(SysDef.ModelType.TANK_WHEEL, partData.modelName, delegate(UnityEngine.Object e)
					{
						this.baseDataIndex.loadedStrage[e.name] = e;
						this.LoadedBasePart(TankDataUtil.BASE_PARTS.Anm_tank_root, (GameObject)e);
					});
				}
			}
		}
	}

	/// <summary>
	/// Drops a prefab whose name no longer matches the selected model for this body, so a late load
	/// cannot replace a newer choice. Otherwise it instantiates the body, handles color or unlit
	/// shaders, parents it and records its joints. It then repositions the bodies and places any
	/// pending weapons for this body.
	/// </summary>
	private void LoadedBasePart(TankDataUtil.BASE_PARTS type, GameObject obj)
	{
		Dictionary<string, PartSlotData> dictionary = null;
		Dictionary<string, Transform> dictionary2 = null;
		Renderer renderer = null;
		string text = type.ToString();
		if (!obj.name.Equals(this.bodyPartList[text].modelName))
		{
			return;
		}
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(obj, this.tankUtil.POINT_ZEOR, this.tankUtil.ROTATE_IDENTITY);
		switch (type)
		{
		case TankDataUtil.BASE_PARTS.Anm_chassis:
			dictionary = this.chassisSlot;
			dictionary2 = this.chassisJoint;
			this.chassisMesh = gameObject.GetComponentInChildren<Renderer>();
			// Non-colorable bodies get the unlit shader on their shared materials and have no
			// color renderer, so SetColor and SetDecal skip them.
			if (this.bodyPartList[text].colorFlg)
			{
				this.chassisColorMesh = this.chassisMesh;
				renderer = this.chassisColorMesh;
			}
			else
			{
				foreach (Material material in this.chassisMesh.sharedMaterials)
				{
					material.shader = Shader.Find(this.tankUtil.UNLIT_SHADER_NAME);
				}
				this.chassisColorMesh = null;
			}
			break;
		case TankDataUtil.BASE_PARTS.Anm_turret:
			dictionary = this.turretSlot;
			dictionary2 = this.turretJoint;
			this.turretMesh = gameObject.GetComponentInChildren<Renderer>();
			if (this.bodyPartList[text].colorFlg)
			{
				this.turretColorMesh = this.turretMesh;
				renderer = this.turretColorMesh;
			}
			else
			{
				foreach (Material material2 in this.turretMesh.sharedMaterials)
				{
					material2.shader = Shader.Find(this.tankUtil.UNLIT_SHADER_NAME);
				}
				this.turretColorMesh = null;
			}
			break;
		case TankDataUtil.BASE_PARTS.Anm_tank_root:
			// Setting parent keeps the world pose. The root is unrotated here so the instance,
			// created with identity rotation, lines up with the tank's frame once parented.
			this.myTank.transform.localRotation = this.tankUtil.ROTATE_IDENTITY;
			dictionary = this.otherSlot;
			dictionary2 = this.otherJoint;
			Renderer[] componentsInChildren = gameObject.GetComponentsInChildren<Renderer>();
			if (componentsInChildren == null)
			{
				return;
			}
			// Only the first wheel renderer takes color and decals, while the unlit branch changes
			// every renderer of the wheel.
			this.wheelColorMesh = componentsInChildren[0];
			if (this.bodyPartList[text].colorFlg)
			{
				renderer = this.wheelColorMesh;
			}
			else
			{
				foreach (Renderer renderer2 in componentsInChildren)
				{
					foreach (Material material3 in renderer2.sharedMaterials)
					{
						material3.shader = Shader.Find(this.tankUtil.UNLIT_SHADER_NAME);
					}
				}
				this.wheelColorMesh = null;
			}
			break;
		}
		if (null != renderer)
		{
			// A tank with a decal id gets the decal instead of the plain color. If the decal
			// master data is missing, neither is applied.
			if (string.IsNullOrEmpty(this.myDecal))
			{
				this.SetColorExect(renderer, this.myColor);
			}
			else
			{
				NR_parts_mst_tank_decal mstTankDecalData = Global.param.master.GetMstTankDecalData(this.myDecal, false);
				if (mstTankDecalData != null)
				{
					this.SetBasePartDecal(type, mstTankDecalData.decal_code);
				}
			}
		}
		gameObject.transform.parent = this.tankAnimaionJoint[text];
		gameObject.name = obj.name;
		this.bodyObject[text] = gameObject;
		// Maps each slot's joinPath to the transform at that path inside the new instance. Find
		// returns null when the path is absent.
		List<string> list = new List<string>(dictionary.Keys);
		int count = list.Count;
		for (int j = 0; j < count; j++)
		{
			dictionary2[dictionary[list[j]].joinPath] = gameObject.transform.Find(dictionary[list[j]].joinPath);
		}
		// Repositioning runs before the rotation is restored, so the chain of joints is applied in
		// the tank's unrotated frame.
		this.SetBasePartPoint();
		if (TankDataUtil.BASE_PARTS.Anm_tank_root.Equals(type))
		{
			this.myTank.transform.localRotation = this.baseRotateCacha;
			this.baseRotateCacha = this.tankUtil.ROTATE_IDENTITY;
		}
		// Places weapons that were waiting for this body, now that its joints exist.
		this.SetPendingWeapons(text);
	}

	/// <summary>
	/// Maps a base part type to its body key: PART_CH gives PART_CHASSIS, PART_TU gives
	/// PART_TURRET, and any other value gives PART_WHEEL.
	/// </summary>
	private string WeaponBaseKey(string basePartType)
	{
		if (this.tankUtil.PART_CH.Equals(basePartType))
		{
			return this.tankUtil.PART_CHASSIS;
		}
		if (this.tankUtil.PART_TU.Equals(basePartType))
		{
			return this.tankUtil.PART_TURRET;
		}
		return this.tankUtil.PART_WHEEL;
	}

	/// <summary>
	/// Takes the queued weapons for this body out of the queue. Each is replayed only if its slot
	/// still holds the same PartData, so a weapon replaced or cleared while waiting is dropped. The
	/// replay goes through SetWeapons and may queue it again.
	/// </summary>
	private void SetPendingWeapons(string bodyKey)
	{
		List<SetWeaponData> list = this.pendingWeaponOrder.FindAll((SetWeaponData w) => bodyKey.Equals(this.WeaponBaseKey(w.myBaseType)));
		this.pendingWeaponOrder.RemoveAll((SetWeaponData w) => bodyKey.Equals(this.WeaponBaseKey(w.myBaseType)));
		foreach (SetWeaponData item in list)
		{
			Dictionary<string, PartData> weaponList = this.tankUtil.PART_CH.Equals(item.myBaseType) ? this.chassisWeaponList : (this.tankUtil.PART_TU.Equals(item.myBaseType) ? this.turretWeaponList : this.otherWeaponList);
			PartData data;
			if (weaponList.TryGetValue(item.mySlotData.joinPath, out data) && data == item.myData)
			{
				this.SetWeapons(item.myData, item.mySlotData, item.myBaseType);
			}
		}
	}

	/// <summary>
	/// Destroys the body instance for the given type and the per-renderer materials SetColorExect
	/// made for it, then empties its slot and joint maps. Only the turret branch also discards
	/// weapons.
	/// </summary>
	private void RemoveBasePart(string patrType)
	{
		if (this.tankUtil.PART_CH.Equals(patrType))
		{
			if (this.bodyObject.ContainsKey(this.tankUtil.PART_CHASSIS))
			{
				GameObject obj = this.bodyObject[this.tankUtil.PART_CHASSIS];
				if (null != obj)
				{
					UnityEngine.Object.Destroy(obj);
					string key = this.myData.id + this.chassisMesh.name;
					if (null != this.chassisMesh && this.colorMaterialList.ContainsKey(key))
					{
						Material[] array = this.colorMaterialList[key];
						int num = array.Length;
						for (int i = 0; i < num; i++)
						{
							UnityEngine.Object.Destroy(array[i]);
						}
						this.colorMaterialList.Remove(key);
					}
				}
				this.bodyObject.Remove(this.tankUtil.PART_CHASSIS);
			}
			if (this.chassisSlot == null)
			{
				this.chassisSlot = new Dictionary<string, PartSlotData>();
			}
			else
			{
				this.chassisSlot.Clear();
			}
			if (this.chassisJoint == null)
			{
				this.chassisJoint = new Dictionary<string, Transform>();
			}
			else
			{
				this.chassisJoint.Clear();
			}
			// With the chassis gone, SetBasePartPoint finds no turret joint and leaves the turret
			// where it is.
			this.SetBasePartPoint();
		}
		if (this.tankUtil.PART_TU.Equals(patrType))
		{
			if (this.bodyObject.ContainsKey(this.tankUtil.PART_TURRET))
			{
				GameObject obj2 = this.bodyObject[this.tankUtil.PART_TURRET];
				if (null != obj2 && null != this.turretMesh)
				{
					UnityEngine.Object.Destroy(obj2);
					string key2 = this.myData.id + this.turretMesh.name;
					if (this.colorMaterialList.ContainsKey(key2))
					{
						Material[] array2 = this.colorMaterialList[key2];
						int num2 = array2.Length;
						for (int j = 0; j < num2; j++)
						{
							UnityEngine.Object.Destroy(array2[j]);
						}
						this.colorMaterialList.Remove(key2);
					}
				}
				this.bodyObject.Remove(this.tankUtil.PART_TURRET);
			}
			// Replacing the turret discards every turret weapon, both data and objects, because
			// their mount points belonged to the old turret.
			this.turretWeaponList.Clear();
			foreach (GameObject obj4 in this.turretWeaponObjList.Values)
			{
				if (null != obj4)
				{
					UnityEngine.Object.Destroy(obj4);
				}
			}
			this.turretWeaponObjList.Clear();
			if (this.turretSlot == null)
			{
				this.turretSlot = new Dictionary<string, PartSlotData>();
			}
			else
			{
				this.turretSlot.Clear();
			}
			if (this.turretJoint == null)
			{
				this.turretJoint = new Dictionary<string, Transform>();
			}
			else
			{
				this.turretJoint.Clear();
			}
			this.SetBasePartPoint();
		}
		if (Enum.IsDefined(typeof(TankDataUtil.WHEEL_TYPE), patrType))
		{
			if (this.bodyObject.ContainsKey(this.tankUtil.PART_WHEEL))
			{
				GameObject obj3 = this.bodyObject[this.tankUtil.PART_WHEEL];
				if (null != obj3)
				{
					UnityEngine.Object.Destroy(obj3);
				}
				this.bodyObject.Remove(this.tankUtil.PART_WHEEL);
			}
			if (this.otherSlot == null)
			{
				this.otherSlot = new Dictionary<string, PartSlotData>();
			}
			else
			{
				this.otherSlot.Clear();
			}
			if (this.otherJoint == null)
			{
				this.otherJoint = new Dictionary<string, Transform>();
			}
			else
			{
				this.otherJoint.Clear();
			}
		}
	}

	/// <summary>
	/// Chains the bodies: the chassis is moved to the world pose of the first wheel slot whose
	/// slotData is PART_CH. The turret is moved to the first chassis slot whose slotData is
	/// PART_TU. A missing link leaves the body downstream of it unmoved.
	/// </summary>
	private void SetBasePartPoint()
	{
		Transform transform = null;
		if (this.bodyObject.ContainsKey(this.tankUtil.PART_WHEEL))
		{
			List<string> list = new List<string>(this.otherSlot.Keys);
			int count = list.Count;
			for (int i = 0; i < count; i++)
			{
				if (this.tankUtil.PART_CH.Equals(this.otherSlot[list[i]].slotData))
				{
					transform = this.otherJoint[this.otherSlot[list[i]].joinPath];
					break;
				}
			}
		}
		Transform transform2 = null;
		if (this.bodyObject.ContainsKey(this.tankUtil.PART_CHASSIS))
		{
			if (null != this.chassisJoint && null != transform)
			{
				this.bodyObject[this.tankUtil.PART_CHASSIS].transform.position = transform.position;
				this.bodyObject[this.tankUtil.PART_CHASSIS].transform.rotation = transform.rotation;
			}
			List<string> list2 = new List<string>(this.chassisSlot.Keys);
			int count = list2.Count;
			for (int i = 0; i < count; i++)
			{
				if (this.tankUtil.PART_TU.Equals(this.chassisSlot[list2[i]].slotData))
				{
					transform2 = this.chassisJoint[this.chassisSlot[list2[i]].joinPath];
					break;
				}
			}
		}
		if (this.bodyObject.ContainsKey(this.tankUtil.PART_TURRET) && null != transform2)
		{
			this.bodyObject[this.tankUtil.PART_TURRET].transform.position = transform2.position;
			this.bodyObject[this.tankUtil.PART_TURRET].transform.rotation = transform2.rotation;
		}
	}

	/// <summary>
	/// Resolves the slot by path through the weapon slot index and places the part there.
	/// </summary>
	public void SetWeapons(PartData partData, string slotPath, string inBasePartType)
	{
		PartSlotData slot = this.partDataIndex.partSlotDataIndex.GetData(slotPath);
		this.SetWeapons(partData, slot, inBasePartType);
	}

	/// <summary>
	/// Records the selection under the slot's joinPath in the list for the base type; null removes
	/// the slot's instance and stops. Otherwise a cached prefab is placed at once, or queued as
	/// pending when its body is not built. Uncached prefabs, or params of neither known type, go to
	/// a loader request.
	/// </summary>
	public void SetWeapons(PartData partData, PartSlotData slotData, string inBasePartType)
	{
		if (this.tankUtil.PART_CH.Equals(inBasePartType))
		{
			this.chassisWeaponList[slotData.joinPath] = partData;
			if (partData == null)
			{
				this.RemoveWeaponPart(slotData, this.chassisWeaponObjList);
				return;
			}
		}
		else if (this.tankUtil.PART_TU.Equals(inBasePartType))
		{
			this.turretWeaponList[slotData.joinPath] = partData;
			if (partData == null)
			{
				this.RemoveWeaponPart(slotData, this.turretWeaponObjList);
				return;
			}
		}
		else
		{
			this.otherWeaponList[slotData.joinPath] = partData;
			if (partData == null)
			{
				this.RemoveWeaponPart(slotData, this.otherWeaponObjList);
				return;
			}
		}
		// Added before the cache check, so the load callback below can find this request by model
		// name.
		this.loadWeaponOrder.Add(new SetWeaponData(partData, slotData, inBasePartType));
		if (this.partDataIndex.loadedStrage.ContainsKey(partData.modelName))
		{
			if (!this.bodyObject.ContainsKey(this.WeaponBaseKey(inBasePartType)))
			{
				this.pendingWeaponOrder.Add(new SetWeaponData(partData, slotData, inBasePartType));
				return;
			}
			if (partData.param is NR_parts_user_tank_parts)
			{
				NR_parts_user_tank_parts part = (NR_parts_user_tank_parts)partData.param;
				this.LoadedWeaponData((GameObject)this.partDataIndex.loadedStrage[partData.modelName], slotData, inBasePartType, part);
				return;
			}
			if (partData.param is NR_parts_mst_tank_parts)
			{
				NR_parts_mst_tank_parts part2 = (NR_parts_mst_tank_parts)partData.param;
				this.LoadedWeaponData((GameObject)this.partDataIndex.loadedStrage[partData.modelName], slotData, inBasePartType, part2);
				return;
			}
		}
		// Each callback handles only the first queued entry whose model name matches, so several
		// requests for one model are served in request order. An entry whose slot is no longer
		// selected is dropped, and one whose body is missing goes to the pending queue.
		this.myLoder.RequestOneModel(SysDef.ModelType.TANK_WEAPON, partData.modelName, delegate(UnityEngine.Object e)
		{
			this.partDataIndex.loadedStrage[e.name] = e;
			int count = this.loadWeaponOrder.Count;
			SetWeaponData setWeaponData = null;
			int i = 0;
			while (i < count)
			{
				if (this.loadWeaponOrder[i].myData.modelName.Equals(e.name))
				{
					setWeaponData = this.loadWeaponOrder[i];
					this.loadWeaponOrder.RemoveAt(i);
					if (setWeaponData != null)
					{
						string myBaseType = setWeaponData.myBaseType;
						if (this.tankUtil.PART_CH.Equals(myBaseType))
						{
							if (!this.chassisWeaponList.ContainsKey(setWeaponData.mySlotData.joinPath))
							{
								return;
							}
						}
						else if (this.tankUtil.PART_TU.Equals(myBaseType))
						{
							if (!this.turretWeaponList.ContainsKey(setWeaponData.mySlotData.joinPath))
							{
								return;
							}
						}
						else if (!this.otherWeaponList.ContainsKey(setWeaponData.mySlotData.joinPath))
						{
							return;
						}
						if (!this.bodyObject.ContainsKey(this.WeaponBaseKey(myBaseType)))
						{
							this.pendingWeaponOrder.Add(setWeaponData);
							return;
						}
						if (setWeaponData.myData.param is NR_parts_user_tank_parts)
						{
							NR_parts_user_tank_parts part4 = (NR_parts_user_tank_parts)setWeaponData.myData.param;
							this.LoadedWeaponData((GameObject)e, setWeaponData.mySlotData, myBaseType, part4);
						}
						else if (setWeaponData.myData.param is NR_parts_mst_tank_parts)
						{
							NR_parts_mst_tank_parts part5 = (NR_parts_mst_tank_parts)setWeaponData.myData.param;
							this.LoadedWeaponData((GameObject)e, setWeaponData.mySlotData, myBaseType, part5);
						}
						return;
					}
					return;
				}
				else
				{
					i++;
				}
			}
		});
	}

	/// <summary>
	/// Instantiates a weapon prefab on the slot's joint in the matching body, replacing any
	/// previous instance there. Colorable parts are registered for color and decal; the rest get
	/// the cutout shader. slotNo must name a member of the slot enum for chassis and turret, or
	/// Enum.Parse throws.
	/// </summary>
	public void LoadedWeaponData(GameObject part, PartSlotData slotData, string basePartType, NR_Base partData)
	{
		Dictionary<string, GameObject> dictionary = null;
		GameObject gameObject = null;
		int num = 0;
		string a = string.Empty;
		if (this.tankUtil.PART_CH.Equals(basePartType))
		{
			dictionary = this.chassisWeaponObjList;
			gameObject = this.bodyObject[this.tankUtil.PART_CHASSIS];
			num = (int)Enum.Parse(typeof(TankDataUtil.SLOT_NO_CHASSIS), slotData.slotNo);
			a = TankDataUtil.WEAPON_NAME_BASE_TYPE.WP_CO.ToString();
		}
		else if (this.tankUtil.PART_TU.Equals(basePartType))
		{
			dictionary = this.turretWeaponObjList;
			gameObject = this.bodyObject[this.tankUtil.PART_TURRET];
			num = (int)Enum.Parse(typeof(TankDataUtil.SLOT_NO_TURRET), slotData.slotNo);
			a = TankDataUtil.WEAPON_NAME_BASE_TYPE.WP_TO.ToString();
		}
		else
		{
			dictionary = this.otherWeaponObjList;
			gameObject = this.bodyObject[this.tankUtil.PART_WHEEL];
		}
		this.RemoveWeaponPart(slotData, dictionary);
		// Created at the origin and then snapped to the joint's world position and rotation after
		// parenting, so it sits exactly on the mount point.
		GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(part, Vector3.zero, Quaternion.identity);
		Transform transform = gameObject.transform.Find(slotData.joinPath);
		gameObject2.transform.parent = transform;
		gameObject2.transform.position = transform.position;
		gameObject2.transform.rotation = transform.rotation;
		dictionary[slotData.joinPath] = gameObject2;
		// User parts are keyed by their part id and named "TW" plus that id, for example "TW1234".
		// Master parts are keyed by the prefab's instance id, so two instances of one master
		// prefab share a key and the later renderer replaces the earlier.
		int num2 = 0;
		long key = 0L;
		if (partData is NR_parts_user_tank_parts)
		{
			num2 = ((NR_parts_user_tank_parts)partData).master_data.color_change;
			key = ((NR_parts_user_tank_parts)partData).user_tank_parts_id;
			gameObject2.name = WeaponAction.WeaponType.TW.ToString() + ((NR_parts_user_tank_parts)partData).user_tank_parts_id.ToString();
		}
		else if (partData is NR_parts_mst_tank_parts)
		{
			num2 = ((NR_parts_mst_tank_parts)partData).color_change;
			key = (long)part.GetInstanceID();
		}
		if (0 < num2)
		{
			Renderer renderer = gameObject2.GetComponentInChildren<Renderer>();
			this.cannonColorMashs[key] = renderer;
			if (string.IsNullOrEmpty(this.myDecal))
			{
				this.SetColorExect(renderer, this.myColor);
			}
			else
			{
				NR_parts_mst_tank_decal mstTankDecalData = Global.param.master.GetMstTankDecalData(this.myDecal, false);
				if (mstTankDecalData != null)
				{
					this.DecalLoad_Cannon(partData, mstTankDecalData.decal_code);
				}
			}
		}
		else
		{
			// Non-colorable weapons change the shader on their shared materials, which affects
			// every instance of that prefab.
			Renderer componentInChildren = gameObject2.GetComponentInChildren<Renderer>();
			foreach (Material material in componentInChildren.sharedMaterials)
			{
				material.shader = Shader.Find(this.tankUtil.CATUOT_SHADER_NAME);
			}
		}
	}

	/// <summary>
	/// Removes the slot's entry and destroys its object. A slot with no entry is left alone.
	/// </summary>
	private void RemoveWeaponPart(PartSlotData slotData, Dictionary<string, GameObject> setOrderHash)
	{
		GameObject gameObject = null;
		if (setOrderHash.ContainsKey(slotData.joinPath))
		{
			gameObject = setOrderHash[slotData.joinPath];
			setOrderHash.Remove(slotData.joinPath);
		}
		if (null != gameObject)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	/// <summary>
	/// Accessories are stored and placed exactly like chassis weapons, in chassisWeaponList keyed
	/// by the slot joinPath.
	/// </summary>
	public void SetAccs(PartData partData, PartSlotData slot)
	{
		this.SetWeapons(partData, slot, this.tankUtil.PART_CH);
	}

	/// <summary>
	/// Does nothing until a tank record has been loaded.
	/// </summary>
	public void SetName(string name)
	{
		if (this.myData != null)
		{
			this.myData.name = name;
		}
	}

	/// <summary>
	/// Selection and material maps are replaced rather than cleared, since SaveTankData hands the
	/// old dictionaries to the saved status. Object and joint maps are cleared in place. No
	/// GameObject is destroyed here.
	/// </summary>
	private void CleanSetUp()
	{
		this.colorMaterialList = new Dictionary<string, Material[]>();
		this.bodyPartList = new Dictionary<string, PartData>();
		this.tankAnimaionJoint = new Dictionary<string, Transform>();
		this.chassisWeaponList = new Dictionary<string, PartData>();
		this.turretWeaponList = new Dictionary<string, PartData>();
		this.otherWeaponList = new Dictionary<string, PartData>();
		this.pendingWeaponOrder.Clear();
		if (this.bodyObject == null)
		{
			this.bodyObject = new Dictionary<string, GameObject>();
		}
		this.bodyObject.Clear();
		if (this.chassisJoint == null)
		{
			this.chassisJoint = new Dictionary<string, Transform>();
		}
		this.chassisJoint.Clear();
		if (this.turretJoint == null)
		{
			this.turretJoint = new Dictionary<string, Transform>();
		}
		this.turretJoint.Clear();
		if (this.otherJoint == null)
		{
			this.otherJoint = new Dictionary<string, Transform>();
		}
		this.otherJoint.Clear();
		if (this.chassisWeaponObjList == null)
		{
			this.chassisWeaponObjList = new Dictionary<string, GameObject>();
		}
		this.chassisWeaponObjList.Clear();
		if (this.turretWeaponObjList == null)
		{
			this.turretWeaponObjList = new Dictionary<string, GameObject>();
		}
		this.turretWeaponObjList.Clear();
		if (this.otherWeaponObjList == null)
		{
			this.otherWeaponObjList = new Dictionary<string, GameObject>();
		}
		this.otherWeaponObjList.Clear();
		if (this.cannonColorMashs == null)
		{
			this.cannonColorMashs = new Dictionary<long, Renderer>();
		}
		this.cannonColorMashs.Clear();
		this.chassisColorMesh = null;
		this.turretColorMesh = null;
		this.wheelColorMesh = null;
		this.chassisMesh = null;
		this.turretMesh = null;
	}

	/// <summary>
	/// Resets state and destroys the active model found by name. initFlg is cleared so the next
	/// Init runs GetIndex again.
	/// </summary>
	public void AssemblerDestroy()
	{
		this.CleanSetUp();
		foreach (GameObject obj in this.bodyObject.Values)
		{
			UnityEngine.Object.Destroy(obj);
		}
		GameObject gameObject = GameObject.Find(this.BASE_MODEL_NAME);
		if (gameObject != null)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		this.initFlg = false;
	}
}
