using UnityEngine;
using System;

/// <summary>
/// The persistent behaviour that network work runs its coroutines on (the boot dummy takes it as
/// its MonoBehaviour). Only the first instance is kept.
/// </summary>
public class HTTPNetworkManager : MonoBehaviour
{
	//=================================================================
	#region シングルトン管理
	private static HTTPNetworkManager smInstance = null;

	// インスタンスゲッター
	public static HTTPNetworkManager instance
	{
		get
		{
			return smInstance;
		}
	}

	// インスタンス生成
	public static void Create(GameObject i_parent = null)
	{
		// RequestMasterData looks the object up by this name.
		GameObject instance = new GameObject("NetworkManager");
		instance.AddComponent<HTTPNetworkManager>();
		if (i_parent != null)
		{
			instance.transform.parent = i_parent.transform;
		}
	}
	#endregion

	private void Awake()
	{
		if (smInstance == null)
		{
			smInstance = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	private void OnDestroy()
	{
		if (smInstance == this)
		{
			smInstance = null;
		}
	}

	/// <summary>
	/// Reads the developer config again (the same resource Global.Initialize read) and hands the
	/// name of the resource it used to the callback.
	/// </summary>
	public void UpdateConfigData(Action<string> i_callback)
	{
		string data_path = (Resources.Load("developer") == null) ? "develop_build" : "developer";
		if (Global.dc != null)
		{
			Global.dc.initialize(data_path);
		}
		if (i_callback != null)
		{
			i_callback(data_path);
		}
	}
}
