/*
 * Static entry point to one shared PartyLoader, created on first use from a prefab placed under
 * the static object root. Load and Update start the two loading modes. Procession starts a
 * coroutine, on the loader or on a given behaviour, that waits until HowMany reaches zero and then
 * calls the callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PartyLoadAPI
{
	static GameObject _loaderObj;
	static PartyLoader _loader;
	public static GameObject m_loaderObj
	{
		get {
			if (null == _loaderObj) {
				GameObject res = Resources.Load<GameObject>("Prefabs/0300_Party/PartyLoaderObject");
				_loaderObj = (GameObject)GameObject.Instantiate(res);
				_loaderObj.transform.parent = Global.staticObjectRoot.transform;
				res = null;
				Resources.UnloadUnusedAssets();
			}
			return _loaderObj;
		}
	}

	public static PartyLoader m_loader
	{
		get {
			if (null == _loader) {
				_loader = m_loaderObj.GetComponent<PartyLoader>();
			}
			return _loader;
		}
	}

	public static PartyLoader Load(System.Action collback = null)
	{
		m_loader.LoadParty(collback);
		return m_loader;
	}

	public static PartyLoader Update(System.Action collback = null)
	{
		m_loader.LoadParty_disOthrModel(collback);
		return m_loader;
	}

	public static int HowMany()
	{
		// Checks the backing field so that asking for the count never creates the loader object.
		if (null == _loader) {
			return 0;
		}
		return m_loader.HowMany;
	}

	public static void Procession(System.Action collback, MonoBehaviour mono = null)
	{
		MonoBehaviour checker = null;
		if (null == mono) {
			checker = m_loader;
		}else{
			checker = mono;
		}
		checker.StartCoroutine(Cheker(collback));
	}

	static IEnumerator Cheker(System.Action collback)
	{
		while (0 < m_loader.HowMany) {
			yield return null;
		}
		collback();
	}
}
