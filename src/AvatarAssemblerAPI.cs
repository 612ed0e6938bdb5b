/*
 * Static helpers that keep one shared index of avatar models, hand out cached models or build them
 * through a loader, and park unused models under a hidden holder object. LoadData passes a cached
 * model straight to its callback, or passes the request to a loader that is created once;
 * ReturnModel reparents a model under the holder, and IsUse checks whether a model is parented
 * there. GetWeapon instantiates a weapon under the joint that GetJoint finds and stores a
 * WeaponAction under model name plus weapon model name, which PlayWeaponAnimation and
 * GetEffectHelper look up later. GetPlayAnimation builds clip names from weapon name parts and the
 * animation type, then tries several fallback names. Several members read avatarDataIndex
 * directly, so it must already be loaded through AvatarsDatas, LoadData or Clean.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// AvatarAssemblerAPI
/// </summary>
public class AvatarAssemblerAPI
{
		/// <summary>
		/// Each member name, through ToString, is appended to a weapon or XX prefix to form an
		/// animation state name, so renaming a member changes which clip is found.
		/// </summary>
		public enum AnimationType
		{
				//直接入力でも行けます。
				_attack,
				_posewin,
				_hoe02,
				_weaponget,
				_weaponwait,
				_mapwait,
				_posedead,
				_run,
				_throwing,
				_useitem,
				_wait,
				_walk,
		}

		/// <summary>
		/// Master means modelName is a master weapon key that is resolved to its model name through
		/// master data; Model means modelName is already the weapon model name.
		/// </summary>
		public enum GetWeaponType
		{
				Master,
				Model,
		}

		/// <summary>
		/// Receives the avatar model GameObject once it is available.
		/// </summary>
		public delegate void onComplete (GameObject obj);

		//STATAC_OBJ_NAME
		private static string STATAC_OBJ_NAME = "StaticAvatarModels";

		//WEAPON_JOINT
		public static string WEAPON_JOINT = "Bhlp_Ha_a";

		//位置とか回転とかを初期化する用☆
		private static Vector3 POINT_ZEOR = Vector3.zero;
		private static Quaternion ROTATE_IDENTITY = Quaternion.identity;
		/// <summary>
		/// Local rotation that PlayAnimation applies to the root bone each time it starts a clip.
		/// </summary>
		private static Quaternion rootQ = new Quaternion (-0.7f, 0.0f, 0.0f, 0.7f);

		//どの武器でも定球ボーン
		public static string NONE_WEAPON = "XX";

		//avatarのモデルをストックしておく☆
		private static AvatarDataIndex avatarDataIndex;

		/// <summary>
		/// Created on the first cache miss in LoadData and reused for every later load.
		/// </summary>
		private static AvatarLoad loader;
		private static GameObject lodarObj;
		/// <summary>
		/// Cached transform of the holder object; a model parented to it counts as not in use.
		/// </summary>
		private static Transform static_object;

		/// <summary>
		/// Loads the index from Resources on first access and caches it. LoadData and Clean use the
		/// same path and the same field, so every caller shares one instance.
		/// </summary>
		public static AvatarDataIndex AvatarsDatas {
				get {
						if (null == avatarDataIndex) {
								avatarDataIndex = Resources.Load ("Prefabs/9200_Make/Indexes/AvatarDataIndex") as AvatarDataIndex;
						}
		
						return avatarDataIndex;
				}
		}

		public static AvatarModelData GetAvatarData (long id)
		{

				return GetAvatarData (id.ToString ());
		}

		/// <summary>
		/// Returns null when id is not a key. The long overload converts with ToString, so 42 looks
		/// up "42".
		/// </summary>
		public static AvatarModelData GetAvatarData (string id)
		{
				if (AvatarsDatas.avatars.ContainsKey (id)) {
						return avatarDataIndex.avatars [id];
				}
				return null;
		}

		/// <summary>
		/// Awake this instance.初期化
		/// </summary>
		void Awake ()
		{
				if (null == avatarDataIndex) {
						avatarDataIndex = Resources.Load ("Prefabs/9200_Make/Indexes/AvatarDataIndex") as AvatarDataIndex;
				}
		}

		/// <summary>
		/// Loads the data 指定のアバターをロードします。
		/// </summary>
		/// <param name="name">Name ユーザーIDを入れて下さい</param>
		/// <param name="collBack">CollBack　完了時に呼ばれます☆</param>
		public static void LoadData (string name, onComplete collBack, bool activeFlg = true)
		{
				if (null == avatarDataIndex) {
						avatarDataIndex = Resources.Load ("Prefabs/9200_Make/Indexes/AvatarDataIndex") as AvatarDataIndex;
				}
		
				GameObject obj = null;
				// A cache hit needs the dictionary, the key and a non-null model. On a hit the
				// callback runs synchronously, before LoadData returns.
				if (avatarDataIndex.avatars != null && avatarDataIndex.avatars.ContainsKey (name) && null != avatarDataIndex.avatars [name].model) {
						obj = avatarDataIndex.avatars [name].model;
						
						// With activeFlg false, a cached model keeps its current active state, for
						// example inactive after ReturnModel.
						if (activeFlg) {
								obj.SetActive (true);
						}
				} else {
						//ローダー取得
						if (null == loader) {

								// The loader prefab is instantiated only on the first miss and is
								// parented under the static root so that it persists with it.
								GameObject obb = GameObject.Instantiate (Resources.Load ("Prefabs/9200_Make/AvatarLoad"), POINT_ZEOR, ROTATE_IDENTITY) as GameObject;
								loader = obb.GetComponent<AvatarLoad> ();
								obb.transform.parent = Global.staticObjectRoot.transform;
						}
				
						//ローダーに渡します。
						loader.LoadAvatar (name, collBack);
			// On a miss the loader owns the callback, so returning here keeps it from also being
			// invoked with the null obj below.
			return;
				}
		
				collBack.Invoke (obj);
		}

		/// <summary>
		/// Returns the model 指定したアバターをAvatarDataに一時保存しておきます
		/// 指定したアバターがWindowシーンから外/下に移動するときには必ず実行して下さい！！
		/// </summary>
		/// <param name="model">Model.</param>
		public static void ReturnModel (string id)
		{
				// An unknown id does nothing. A known id whose model is null still resolves the
				// holder before returning.
				AvatarDataIndex _di = AvatarsDatas;
				if (_di.avatars.ContainsKey (id)) {
						ReturnModel (_di.avatars [id].model);
				}

		}

		/// <summary>
		/// Returns the model 指定したアバターをAvatarDataに一時保存しておきます
		/// 指定したアバターがWindowシーンから外/下に移動するときには必ず実行して下さい！！
		/// </summary>
		/// <param name="model">Model.</param>
		public static void ReturnModel (GameObject model)
		{
				// The holder is resolved lazily: it is found by name under the static root, or
				// created and placed at ST_OBJ_OPNT. This happens even when model is null.
				if (null == (static_object)) {

						Transform st = Global.staticObjectRoot.transform;
						GameObject so = HierarchyUtility.FindGameObject (st, STATAC_OBJ_NAME);
			
						if (null == so) {
								so = new GameObject ();
								so.name = STATAC_OBJ_NAME;
								so.transform.position = AvatarDataUtil.Instance.ST_OBJ_OPNT;
						}
						static_object = so.transform;
				}

				if (null == model) {
						return;
				}

				//あたり判定シャドウを除去する。
				MonsterModelAPI.RemoveShadow (model);
		
				//モデルオブジェクトをAvatarDataIndexにかえす。
				model.transform.parent = static_object;

				//pos initializing
				model.transform.localPosition = POINT_ZEOR;
				// Position is reset relative to the holder, but rotation is set in world space.
				model.transform.rotation = ROTATE_IDENTITY;
				// The model is deactivated while parked; LoadData reactivates it when activeFlg is
				// true.
				model.SetActive (false);
		}

		public static bool IsUse (string id)
		{
		
				// False when the id is unknown or its model is null; otherwise the answer depends
				// on the model's parent.
				return avatarDataIndex.avatars.ContainsKey (id) && null != avatarDataIndex.avatars [id].model && IsUse (avatarDataIndex.avatars [id].model);
		}

		public static bool IsUse (GameObject model)
		{
				// A model with no parent counts as in use.
				if (null == model.transform.parent) {
						return true;
				}
				if (null == (static_object)) {
						// If the holder is not cached yet, it is looked up among direct children
						// and hidden. If it does not exist, static_object stays null and any
						// parented model counts as in use.
						static_object = Global.staticObjectRoot.transform.FindChild (STATAC_OBJ_NAME);
						if (null != static_object) {
								static_object.gameObject.SetActive (false);
						}
				}
		
				return !model.transform.parent.Equals (static_object);
		}

		/// <summary>
		/// Cloans the chath avatar本体以外のデータを削除する。
		/// </summary>
		public static void CloanChath ()
		{

				// Values are copied into a list first, so DeleteData does not run while the
				// dictionary itself is being enumerated.
				List<AvatarModelData> id_list = new List<AvatarModelData> (avatarDataIndex.avatars.Values);
				int max = id_list.Count;

				for (int i = 0; i < max; i++) {
						if (!_IsMainPT (id_list [i].id)) { 
								avatarDataIndex.DeleteData (id_list [i].id);
						}
				}

		}

		/// <summary>
		/// True when the id parses as a long and is the main team's leader or one of its two
		/// members, or when the character has a nonzero helper_user_id. Non-numeric ids and missing
		/// team or character data give false, so CloanChath deletes those entries; for example
		/// "abc" is deleted.
		/// </summary>
		private static bool _IsMainPT (string id)
		{
				long id_l = 0;
				if (string.IsNullOrEmpty (id) || !long.TryParse (id, out id_l)) {
						return false;
				}

				NR_parts_user_team team = Global.param.user.GetUserMainTeam ();
				NR_parts_user_character chara = Global.param.user.GetUserCharacterData (id_l);
		
				if (null == team || null == chara) {
						return false;
				}
		
				return id_l.Equals (team.leader_user_character_id) || id_l.Equals (team.member1_user_character_id) || id_l.Equals (team.member2_user_character_id) || !chara.helper_user_id.Equals (0);
				
		}

		public static void HideWeapon (long id)
		{
				HideWeapon (id.ToString ());
		}

		public static void HideWeapon (string id)
		{
				// An unknown id does nothing. If no weapon joint exists, GetJoint returns the
				// model itself, so its direct children are searched instead.
				if (avatarDataIndex.avatars.ContainsKey (id)) {
						GameObject model = avatarDataIndex.avatars [id].model;
						Transform weaponJoint = GetJoint (model.transform);
						HideWeapon (model, weaponJoint);
				}
		}

		public static void HideWeapon (GameObject model)
		{
				if (null == model) {
						return;
				}
				Transform weaponJoint = GetJoint (model.transform);
				HideWeapon (model, weaponJoint);
		}

		public static void HideWeapon (GameObject model, Transform weaponJoint)
		{
				// Only the first child whose name contains "wp" is destroyed, because of the
				// break. GameObject.Destroy takes effect at the end of the frame, so the old
				// weapon still exists when GetWeapon attaches the new one right after.
				if (null != weaponJoint && 0 < weaponJoint.childCount) {
						//武器を取り出す
						int max = weaponJoint.childCount;
				
						for (int j = 0; j < max; j++) {
								Transform child = weaponJoint.GetChild (j);
						
								//もし武器だったら消します
								if (null != child && child.name.Contains ("wp")) {
										GameObject.Destroy (child.gameObject);
										string action_id = model.name + child.name;
										if (weaponActions.ContainsKey (action_id)) {
												weaponActions.Remove (action_id);
										}
										break;
								}
						}
				}
		}

		//weaponActions 武器のActionようデータ調整クラスを格納
		private static Dictionary <string, WeaponAction> weaponActions;

		public static void GetWeapon (long id, string modelName, System.Action collback)
		{

				// The long overload treats modelName as a weapon model name, not as a master key.
				GetWeapon (id.ToString (), modelName, GetWeaponType.Model, collback);

		}

		public static void GetWeapon (string id, string modelName, GetWeaponType type, System.Action collback)
		{
				if (avatarDataIndex.avatars.ContainsKey (id)) {
						GameObject model = avatarDataIndex.avatars [id].model;
						GetWeapon (model, modelName, type, collback);
				}

		}

		public static void GetWeapon (GameObject model, string modelName, GetWeaponType type, System.Action collback)
		{
				Transform weaponJoint = GetJoint (model.transform);
				// If the master lookup fails, modelName is kept as given. An empty name becomes
				// NONE_WEAPON, which means no weapon: the current one is removed and the callback
				// runs.
				if (GetWeaponType.Master.Equals (type)) {
						NR_parts_mst_character_weapon weapon = Global.param.master.GetMstCharacterWeaponData (modelName);
						if (weapon != null) {
								modelName = weapon.model;
						}
				}
				if (string.IsNullOrEmpty (modelName)) {
						modelName = NONE_WEAPON;
				}
				GetWeapon (model, weaponJoint, modelName, collback);
		}
	
		/// <summary>
		/// There are three paths. NONE_WEAPON removes the current weapon and calls back at once. A
		/// weapon already in loadedStrage is instantiated synchronously, with the callback before
		/// return. Otherwise the asset is requested from the bundle loader, and the same attach
		/// steps run inside its callback.
		/// </summary>
		public static void GetWeapon (GameObject model, Transform weaponJoint, string modelName, System.Action collback)
		{

				if (null == weaponActions) {
						weaponActions = new Dictionary <string, WeaponAction> ();
				}

				// For example, model "1001" and weapon "wp_sw_01" give "1001wp_sw_01".
				// PlayWeaponAnimation builds id + modelName, so the keys match when the model is
				// named with its avatar id.
				string id = model.name + modelName;

				//まずは武器をはずします
				//nullだったら殴る武器
				if (modelName.Equals(NONE_WEAPON)) {
						HideWeapon (model, weaponJoint);
						collback.Invoke ();
						return;
				}

				//武器を生成しアニメーションをさせます
				GameObject loadObjct = null;
				GameObject nowWeapon = null;

				//保持
				WeaponDataIndex wp_index = AvatarDataUtil.Instance.weaponDataIndex;
	
				if (wp_index.loadedStrage.ContainsKey (modelName)) {
						//取り外す
						HideWeapon (model, weaponJoint);
		
						loadObjct = wp_index.loadedStrage [modelName] as GameObject;
		
						nowWeapon = GameObject.Instantiate (loadObjct, weaponJoint.position, weaponJoint.rotation) as GameObject;
						nowWeapon.transform.parent = weaponJoint;
						// The parent is set with world position and rotation already matching the
						// joint, so only the scale needs resetting.
						nowWeapon.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
						nowWeapon.name = id;
		
						Transform[] ts = nowWeapon.transform.GetComponentsInChildren<Transform> (true);
		
						foreach (Transform t in ts) {
								// Every descendant, including inactive ones, moves to the
								// MLCharacter layer.
								t.gameObject.layer = LayerMask.NameToLayer ("MLCharacter");
						}
		
						weaponActions [id] = new WeaponAction (nowWeapon);
						Renderer[] rs = nowWeapon.GetComponentsInChildren<Renderer> (true);
						if (null == rs) {
								collback.Invoke ();
								return;
						}
		
						if (null != rs) {
								foreach (Renderer r in rs) {
										Material[] ms = r.sharedMaterials;
										foreach (Material m in ms) {
												// sharedMaterials are changed, so the shader swap
												// affects every renderer that uses those materials,
												// not only this instance.
												if (m.shader.name.Equals ("Diffuse") || m.shader.name.Equals ("Hidden/InternalErrorShader")) {
														m.shader = Shader.Find ("Mobile/Unlit (Supports Lightmap)");
												}
										}
								}
						}
						collback.Invoke ();
						return;
				}
		
				if (string.IsNullOrEmpty (modelName)) {
						return;
				}

				//武器のデータをロードして取り付ける
				MakesBundleLoader loader = AvatarDataUtil.Instance.LoderInstance;
				loader.RequestOneModel (SysDef.ModelType.HUMAN_WEAPON, modelName, (result) => {

						//取り外す
						HideWeapon (model, weaponJoint);
			
						// The asset is cached under its own name; a later call finds it only if
						// that name equals the requested modelName.
						wp_index.loadedStrage [result.name] = result;
						
						loadObjct = (GameObject)result;
						
						nowWeapon = GameObject.Instantiate (loadObjct, weaponJoint.position, weaponJoint.rotation) as GameObject;
						nowWeapon.transform.parent = weaponJoint;
						nowWeapon.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);

			nowWeapon.name = id;

			Transform[] ts = nowWeapon.transform.GetComponentsInChildren<Transform>(true);
			
			foreach (Transform t in ts) {
				t.gameObject.layer = LayerMask.NameToLayer("MLCharacter");
			}

						weaponActions [id] = new WeaponAction (nowWeapon);

						string shaderName = AvatarDataUtil.Instance.CATUOT_SHADER_NAME;

						Renderer[] rs = nowWeapon.GetComponentsInChildren<Renderer> (true);
						if (null != rs) {

								foreach (Renderer r in rs) {
										Material[] ms = r.sharedMaterials;
										foreach (Material m in ms) {
												if (m.shader.name.Equals ("Diffuse") || m.shader.name.Equals ("Hidden/InternalErrorShader")) {
														m.shader = Shader.Find ("Mobile/Unlit (Supports Lightmap)");
												}
										}
								}
						}
						collback.Invoke ();
						return;
				});
		}

		/// <summary>
		/// Searches the model and all its descendants, including inactive ones, and returns the
		/// first transform named WEAPON_JOINT. It falls back to the model itself, so it never
		/// returns null.
		/// </summary>
		public static Transform GetJoint (Transform model)
		{
				Transform[] ts = model.GetComponentsInChildren<Transform> (true);
		
				for (int i = 0, max = ts.Length; i < max; i++) {
						if (WEAPON_JOINT.Equals (ts [i].name)) {
								return ts [i];
						}
				}
		
				return model;
		}

		public static void PlayAnimation (long id, AnimationType animationType, string weaponModelName = "XX")
		{
				PlayAnimation (id.ToString (), animationType, weaponModelName);
		}

		public static void PlayAnimation (string id, AnimationType animationType, string weaponModelName = "XX")
		{
				// Nothing plays when the id is unknown, the model is null, or GetPlayAnimation
				// finds no clip.
				if (avatarDataIndex.avatars.ContainsKey (id)) {

						if (null == avatarDataIndex.avatars [id].model) {
								return;
						}
						GameObject model = avatarDataIndex.avatars [id].model;
						AnimationClip clip = GetPlayAnimation (model.animation, animationType, weaponModelName);
						
						if (null != clip) {

								PlayAnimation (model, clip.name);
						}
				}

		}

		public static void PlayAnimation (string id, string animationName)
		{
				if (avatarDataIndex.avatars.ContainsKey (id) && null != avatarDataIndex.avatars [id].model) {
						PlayAnimation (avatarDataIndex.avatars [id].model, animationName);
				}
		}


		public static void PlayAnimation (GameObject model, AnimationType animationType, string weaponModelName = "XX")
		{
				AnimationClip clip = GetPlayAnimation (model.animation, animationType, weaponModelName);
			
				if (null != clip) {
						PlayAnimation (model, clip.name);
				}
		}

		public static void PlayAnimation (GameObject model, string animationName)
		{
				//アニメーションコンポーネントからおなじ名前のアニメーションをさがして再生を始める

				IEnumerator states = model.animation.GetEnumerator ();
				while (states.MoveNext ()) {
						AnimationState state = (AnimationState)states.Current;
						
						// Clips are started by state name, so a clip that is not registered as a
						// state on the Animation component is ignored.
						if (animationName.Equals (state.name)) {
								//animationをリセットする
								model.animation [animationName].time = 0.0f;

								//アニメーションをループさせるのかどうか
								if (animationName.Contains ("wait") || animationName.Contains ("walk") || animationName.Contains ("run")) {
										model.animation [animationName].wrapMode = WrapMode.Loop;
								} else {
										model.animation [animationName].wrapMode = WrapMode.Once;
								}

								model.animation.Play (animationName);

								// FindChild searches direct children only. If neither root exists,
								// root is null.
								Transform root = model.transform.FindChild ("Avatar_Root_0000");
								if (null == root) {
										root = model.transform.FindChild ("Animal_Root_0000");
								}
						
								// The root rotation is set right after Play on every start.
								root.localRotation = rootQ;
						
								break;
						}
				}
		}

		//引数からプレイするアニメーションを選び出すメソッド
		public static AnimationClip GetPlayAnimation (Animation animation, AnimationType type, string weaponModelName = "XX")
		{
				//クリップの初期化
				AnimationClip clip = null;
				
				if (string.IsNullOrEmpty (weaponModelName)) {
						weaponModelName = NONE_WEAPON;
				}
		
				//装備している武器がNULL以外だったらthrowingかattackしかないから範囲を絞る
				if (!string.IsNullOrEmpty (weaponModelName) && !NONE_WEAPON.Equals (weaponModelName)) {
						//アニメーションで必要となるアニメ名に付け替える
						string[] data = weaponModelName.Split ('_');
						// A name without exactly three underscore-separated parts, such as
						// "wp_sword", returns the first enumerated state's clip, or null if there
						// is none, and skips every fallback.
						if (data == null || !data.Length.Equals (3)) {
								IEnumerator states = animation.GetEnumerator ();
								while (states.MoveNext ()) {
										AnimationState state = (AnimationState)states.Current;
										clip = state.clip;
										break;
								}
								return clip;
						}

						//検索するアニメーション名を武器名に変換する
						string animationName = data [1] + data [2] + type.ToString ();
			
						//無い場合はnullで帰ってくる
						IEnumerator states2 = animation.GetEnumerator ();
						while (states2.MoveNext ()) {
								AnimationState state = (AnimationState)states2.Current;
								if (animationName.Equals (state.name)) {
										clip = state.clip;
										break;
								}
						}

						//null かつ武器が装備されていたら武器無しで判定する
						if (null == clip && !NONE_WEAPON.Equals (weaponModelName)) {
								animationName = data [1] + type.ToString ();
				
								//無い場合はnullで帰ってくる
								IEnumerator states3 = animation.GetEnumerator ();
								while (states3.MoveNext ()) {
										AnimationState state = (AnimationState)states3.Current;
										if (animationName.Equals (state.name)) {
												clip = state.clip;
												break;
										}
								}
						}

						//それでも無い場合はすべて定球のボーンのアニメーションのみにいれかえて検索する
						if (null == clip) {
								animationName = "XX" + type.ToString ();
				
								//無い場合はnullで帰ってくる
								IEnumerator states4 = animation.GetEnumerator ();
								while (states4.MoveNext ()) {
										AnimationState state = (AnimationState)states4.Current;
										if (animationName.Equals (state.name)) {
												clip = state.clip;
												break;
										}
								}
						}

				} else {
						//アニメーションで必要となるアニメ名に付け端子を装備していないから定球描画
						//アニメーションを取得
						if (AnimationType._weaponwait.Equals (type)) {
								type = AnimationType._wait;
						}
		
						string animationName = weaponModelName + type.ToString ();
			
						//無い場合はnullで帰ってくる
						IEnumerator states1 = animation.GetEnumerator ();
						while (states1.MoveNext ()) {
								AnimationState state = (AnimationState)states1.Current;
								if (animationName.Equals (state.name)) {
										clip = state.clip;
										break;
								}
						}
				}

				// If nothing matched, _mapwait and _weaponwait retry as "<weaponModelName>_wait"
				// and then "XX_wait". Every other type goes straight to the Take search, and the
				// result can still be null.
				if (null == clip) {
						//アニメーションで必要となるアニメ名に付け替える
						//mapwaitはweaponwait
						//weaponwaitはwait
						//それでも無いものは定球で描画
						//どうしても無い場合はTake
				
						switch (type) {
						case AnimationType._mapwait:
						case AnimationType._weaponwait:
								type = AnimationType._wait;
				
								string animationName = weaponModelName + type.ToString ();
				
								//無い場合はnullで帰ってくる
								IEnumerator states = animation.GetEnumerator ();
								while (states.MoveNext ()) {
										AnimationState state = (AnimationState)states.Current;
										if (animationName.Equals (state.name)) {
												clip = state.clip;
												break;
										}
								}

								//返却
								if (null != clip) {
										return clip;
								}
				
								//まだ無い場合はすべて定球のボーンのアニメーションのみにいれかえて検索する
								animationName = "XX" + type.ToString ();
				
								//無い場合はnullで帰ってくる
								IEnumerator states2 = animation.GetEnumerator ();
								while (states2.MoveNext ()) {
										AnimationState state = (AnimationState)states2.Current;
										if (animationName.Equals (state.name)) {
												clip = state.clip;
												break;
										}
								}

								//返却
								if (null != clip) {
										return clip;
								}

								break;
						}

						//データが入ってないので停止時などは仕方なくTKを返却
						//Takeしかない時にはTake.001とかショットカットキーを邪魔するものになるのでforで検索して一致するものがあったら設定する＾＾；

						IEnumerator states3 = animation.GetEnumerator ();
						while (states3.MoveNext ()) {
								AnimationState state = (AnimationState)states3.Current;
								// The match is exact, so states such as "Take.001" are not picked.
								if (state.name.Equals ("Take")) {
										clip = state.clip;
										break;
								}
						}
		
				}


				return clip;
		}


		//飛ばす武器アニメーションメソッド
		public static void PlayWeaponAnimation (long id, long weaponId)
		{

				//まずはモデルネームでユーザー武器を取得
				NR_parts_user_character_weapon weapon = Global.param.user.GetUserCharacterWeaponData (weaponId);
				if (weapon != null) {
						// Resolves the user's weapon to its master model name; an unknown weaponId
						// does nothing.
						PlayWeaponAnimation (id.ToString (), weapon.master_data.model);
				}
		}

		//飛ばす武器アニメーションメソッド
		public static void PlayWeaponAnimation (long id, string modelName)
		{
				PlayWeaponAnimation (id.ToString (), modelName);
		}

		//飛ばす武器アニメーションメソッド
		public static void PlayWeaponAnimation (string id, string modelName)
		{
				// Nothing happens until GetWeapon has created the map, or when no entry exists
				// under id + modelName.
				if (string.IsNullOrEmpty (modelName) || string.IsNullOrEmpty (id) || null == weaponActions) {
						return;
				}
		
				string action_id = id + modelName;
				if (weaponActions.ContainsKey (action_id)) {	
						weaponActions [action_id].Play ();
				}
		}

		//スキルエフェクト元メソッド
		public static Transform GetEffectHelper (long id, long weaponId)
		{
				//まずはモデルネームでユーザー武器を取得
				NR_parts_user_character_weapon weapon = Global.param.user.GetUserCharacterWeaponData (weaponId);
				if (weapon != null) {
						return GetEffectHelper (id.ToString (), weapon.master_data.model);
				}
				return null;
		}

		//スキルエフェクト元メソッド
		public static Transform GetEffectHelper (long id, string modelName)
		{
				return GetEffectHelper (id.ToString (), modelName);
		}

		//スキルエフェクト元メソッド
		public static Transform GetEffectHelper (string id, string modelName)
		{
				// Returns the weapon's helper transform when a WeaponAction exists; otherwise it
				// returns the avatar's stored weaponJoint for id.
				if (string.IsNullOrEmpty (modelName) || string.IsNullOrEmpty (id) || null == weaponActions) {
						return null;
				}
		
				string action_id = id + modelName;
				if (weaponActions.ContainsKey (action_id)) {	
						return weaponActions [action_id].m_helperTransform;
				}

				//ヘルパーの無い武器だ＾＾；

				return avatarDataIndex.avatars [id].weaponJoint;
		}

		//保険
		public static Transform GetEffectHelper (GameObject model, long id, string modelName)
		{
				// The key is the numeric id plus modelName. An entry is reused only when its
				// helper is non-null; otherwise a WeaponAction is built around the given model
				// itself and replaces the entry.
				string action_id = id + modelName;
				if (null == weaponActions) {
						weaponActions = new Dictionary <string, WeaponAction> ();
				}
				if (weaponActions.ContainsKey (action_id) && null != weaponActions [action_id].m_helperTransform) {
						return weaponActions [action_id].m_helperTransform;
				}
				
				weaponActions [action_id] = new WeaponAction (model);
				return weaponActions [action_id].m_helperTransform;
		}

		public static void GetShadow (long l_id)
		{
				AvatarModelData data = GetAvatarData (l_id);
		
				// Enum.IsDefined with a string checks member names, case-sensitively. Only a
				// defined name reaches Parse, which converts it to the body type's int value.
				if (null != data && System.Enum.IsDefined (typeof(MLConstantEnum.AVATAR_BODY_TYPE), data.modelData.baseModelType)) {
						int body = (int)System.Enum.Parse (typeof(MLConstantEnum.AVATAR_BODY_TYPE), data.modelData.baseModelType);
						GetShadow (data.model, body);
				}
				
		}

		public static void GetShadow (string s_id)
		{
				AvatarModelData data = GetAvatarData (s_id);
		
				if (null != data && System.Enum.IsDefined (typeof(MLConstantEnum.AVATAR_BODY_TYPE), data.modelData.baseModelType)) {
						int body = (int)System.Enum.Parse (typeof(MLConstantEnum.AVATAR_BODY_TYPE), data.modelData.baseModelType);
						GetShadow (data.model, body);
				}
				
		}

		/// <summary>
		/// A Battle2Shadow already present on the model just receives the body type and is
		/// re-initialised. Otherwise the first active transform whose name contains "Footsteps"
		/// anchors the shadow; the model root is used if none is found.
		/// </summary>
		public static void GetShadow (GameObject model, int body)
		{
				Transform shadowJoint = null;

				//まずはバトル用のシャドウがついているか確認する
				Battle2Shadow battle2Shadow = model.GetComponentInChildren<Battle2Shadow> ();
				if (null != battle2Shadow) {
						battle2Shadow.m_bodyType = body;
						battle2Shadow.Init (null, null);
						return;
				}
		
				Transform[] ts = model.GetComponentsInChildren<Transform> ();
				foreach (Transform t in ts) {
						if (t.name.Contains ("Footsteps")) {
								shadowJoint = t;
								break;
						}
				}
				if (null == shadowJoint) {
						shadowJoint = model.transform;
				}

				MonsterModelAPI.GetAnimalShadow (model, body, shadowJoint);
		}

		//WeaponActionクリ拿
		public static void ActionClean ()
		{
				// Afterwards PlayWeaponAnimation and the string GetEffectHelper find no weapon
				// entries until GetWeapon runs again.
				if (null != weaponActions) {
						weaponActions.Clear ();
				} else {
						weaponActions = new Dictionary <string, WeaponAction> ();
				}
		}

		//完全削除
		public static void Clean ()
		{
		
				// Every entry is kept, but its model and base model references are cleared, and no
				// GameObject is destroyed here. After this, LoadData treats each id as a miss and
				// goes through the loader.
				if (null == avatarDataIndex) {
						avatarDataIndex = Resources.Load ("Prefabs/9200_Make/Indexes/AvatarDataIndex") as AvatarDataIndex;
				}

				Dictionary<string, AvatarModelData> avatars = avatarDataIndex.avatars;
				List<string> keys = new List <string> (avatars.Keys);
				
				int max = keys.Count;
				
				for (int i = 0; i < max; i++) {
						avatars [keys [i]].model = null;
						avatars [keys [i]].modelData.baseModel = null;
				}
		}
}
