/*
 * Runs avatar model loads one at a time. LoadAvatar makes sure a shared parent transform and the
 * avatar index exist, then queues the id with its callback. When nothing is loading, Update
 * dequeues one id, and LoadAvatarExect picks a setup object by character class and starts it.
 * Update then steps that setup's assetBundleLoader each frame until it ends, and LoadEnd hands the
 * callback to AvatarAssemblerAPI.LoadData. callBackName and loadNowFlg together mark the load in
 * flight, and the component destroys its own GameObject when a load ends with nothing left queued.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AvatarLoad : MonoBehaviour {

	AnimalSetUp animalSetUp;
	ClothesSetUp avatarSetUp;
	/// <summary>
	/// Name searched for under the static object root; the holder created when none is found gets
	/// the same name.
	/// </summary>
	string StaticPointName = "StaticAvatarModels";
	Transform staticObject;
	AvatarDataIndex avatarDataIndex;
	AvatarDataUtil util = AvatarDataUtil.Instance;
	/// <summary>
	/// Id of the load in flight, empty between loads; it is also the key into myQData, so it must
	/// equal the dequeued id.
	/// </summary>
	string callBackName;
	bool loadNowFlg;
	bool loadTypeAvatar;

	/// <summary>
	/// myQ keeps request order and holds each pending id once; myQData holds the combined callbacks
	/// for each pending id, and the entry is removed when its callback is used.
	/// </summary>
	Queue<string> myQ;
	Dictionary<string, AvatarAssemblerAPI.onComplete> myQData;

	void Update () {
		// Nothing runs until LoadAvatar has supplied the index.
		if (null == avatarDataIndex) return;
		// A new id is taken only when no load runs and the previous id has been cleared; otherwise
		// the active setup's enumerator is stepped once per frame.
		if (myQ != null && 0 < myQ.Count && !loadNowFlg && string.IsNullOrEmpty(callBackName)) {
			callBackName = myQ.Dequeue();
			LoadAvatarExect(callBackName);
		}
		else if (loadTypeAvatar && 
				null != avatarSetUp &&
				null != avatarSetUp.assetBundleLoader) {
			// MoveNext returning false means the setup's bundle loading has finished.
			if (!avatarSetUp.assetBundleLoader.MoveNext()) {
				loadNowFlg = false;
				LoadEnd();
			}
		}
		else if (!loadTypeAvatar && 
				null != animalSetUp &&
				null != animalSetUp.assetBundleLoader) {
			if (!animalSetUp.assetBundleLoader.MoveNext()) {
				loadNowFlg = false;
				LoadEnd();
			}
		}
	}

	public void LoadAvatar(string avatarId, AvatarAssemblerAPI.onComplete inCallback)
	{
		// スタティックオブジェクト
		if (null == staticObject) {
			// Finds or creates the holder for static models and keeps it under the static object
			// root.
			Transform pTransform = Global.staticObjectRoot.transform;
			GameObject staticObj =
				HierarchyUtility.FindGameObject(pTransform, StaticPointName, false);
			if (null == staticObj) {
				staticObj = new GameObject();
				staticObj.name = StaticPointName;
				staticObj.transform.position = util.ST_OBJ_OPNT;
			}
			staticObject = staticObj.transform;
			staticObject.parent = pTransform;
		}

		if (null == avatarDataIndex)
		{
			avatarDataIndex = AvatarAssemblerAPI.AvatarsDatas;
		}

		if (null == myQ) myQ = new Queue<string>();
		if (null == myQData) myQData = new Dictionary<string, AvatarAssemblerAPI.onComplete>();
		// Re-queuing a pending id adds its callback to the pending load; every caller is called.
		if (myQData.ContainsKey(avatarId)) {
			myQData[avatarId] += inCallback;
		} else {
			myQ.Enqueue(avatarId);
			myQData[avatarId] = inCallback;
		}

		if (null == avatarDataIndex)
		{
			avatarDataIndex = AvatarAssemblerAPI.AvatarsDatas;
		}
	}

	void LoadAvatarExect(string avatarId)
	{
		if (string.IsNullOrEmpty(avatarId))
		{
			return;
		}

		// An id missing from the index gets one LoadUserData attempt; if it is still missing, its
		// callers receive null and the queue moves on.
		if (avatarDataIndex.avatars.ContainsKey(avatarId) == false)
		{
			util.LoadUserData(avatarId, false);
		}
		if (avatarDataIndex.avatars.ContainsKey(avatarId) == false)
		{
			if (myQData.ContainsKey(callBackName)) {
				AvatarAssemblerAPI.onComplete callback = myQData[callBackName];
				myQData.Remove(callBackName);
				callback(null);
			}
			callBackName = string.Empty;
			loadNowFlg = false;
			if (0 >= myQ.Count) {
				Destroy(gameObject);
			}
			return;
		}
		int character_class = avatarDataIndex.avatars[avatarId].avatarParam.userDataCache.character_class;
		// Classes 210 and above load through AnimalSetUp and lower ones through ClothesSetUp, so
		// 210 takes the animal path and 209 the clothes path; loadTypeAvatar records which loader
		// Update must step.
		if (character_class >= 210)
		{
			// Each setup object is created once and reused for later ids, sharing the static
			// holder.
			if (null == animalSetUp) {
				animalSetUp = new AnimalSetUp();
				animalSetUp.staticObject = staticObject;
			}
			animalSetUp.Init(avatarId);
			loadNowFlg = true;
			callBackName = avatarId;
			loadTypeAvatar = false;
		}
		else
		{
			if (null == avatarSetUp) {
				avatarSetUp = new ClothesSetUp();
				avatarSetUp.staticObject = staticObject;
			}
			avatarSetUp.Init(avatarId);
			loadNowFlg = true;
			callBackName = avatarId;
			loadTypeAvatar = true;
		}
	}

	public void LoadEnd()
	{
		// The callback is not called here; it is handed to AvatarAssemblerAPI.LoadData together
		// with the finished id.
		if (myQData.ContainsKey(callBackName)) {
			AvatarAssemblerAPI.onComplete callback = myQData[callBackName];
			myQData.Remove(callBackName);
			AvatarAssemblerAPI.LoadData(callBackName, callback, true);
		}
		callBackName = string.Empty;
		loadNowFlg = false;
		if (0 >= myQ.Count) {
			Destroy(gameObject);
		}
	}
}
