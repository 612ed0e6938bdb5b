/*
 * Static front end that pairs the MLLoading overlay with a tips panel and a progress bar, both
 * held on one instance that is kept across scene loads. Create must be called before the other
 * statics, because they read _instance directly and only the private instance getter creates it on
 * demand. ShowWithTips moves the loading animation to its alternate position before showing it,
 * and MLLoading moves it back when a non-quick hide finishes.
 */
using UnityEngine;

//=========================================
/**
	グローバルで使うLoading系
*/
//=========================================
public class MLExLoading : MonoBehaviour 
{
	private static MLExLoading _instance;

	public MLTips				m_MLTips;
	public MLProgressBar		m_MLProgressBar;

	private static MLExLoading instance 
	{
		get 
		{
			if (_instance == null) 
			{
				Create();
			}
			return _instance;
		}
	}

	public static bool active 
	{
		get { return _instance != null ? _instance.gameObject.activeSelf : false; }
	}

	private bool isShow { get; set; }

	public static void Create() 
	{
		GameObject original = Resources.Load<GameObject>("Prefabs/Common/NGUI/MLExLoading");
		_instance = ((GameObject)GameObject.Instantiate(original)).GetComponent<MLExLoading>();
		DontDestroyOnLoad(_instance);
	}

	/// <summary>
	/// Loading本体のGameObjectを取得
	/// </summary>
	/// <returns>Loading本体のGameObject</returns>
	public static GameObject GetGameObject()
	{
		return _instance.gameObject;
	}

	public static void ShowWithTips(bool quick = false) {
		MLLoading.ExPosition( true );
		MLLoading.Show(quick);
		_instance.m_MLTips.StartTips();
	}
	public static void HideWithTips(bool quick = false) {
		MLLoading.Hide(quick);
		_instance.m_MLTips.EndTips();
	}

	public static void HideTips() {
		_instance.m_MLTips.EndTips();
	}

	public static void ShowForNestedWithTips(MLLoading.Type type = MLLoading.Type.Default, bool quick = false) {
		MLLoading.ShowForNested(type, quick);
	}
	public static void HideForNestedWithTips(MLLoading.Type type = MLLoading.Type.Default, bool quick = false) {
		MLLoading.HideForNested(type, quick);
	}

	/// <summary>
	/// Stops the progress bar first and then hides. MLLoading.Quit then sets its error flag, after
	/// which MLLoading ignores show and hide calls until MLLoading.Reset.
	/// </summary>
	public static void Quit() {
		ProgressBar.EndDisplay();
		HideWithTips();
		MLLoading.Quit();
	}

	public static MLProgressBar ProgressBar 
	{
		get { return _instance.m_MLProgressBar; }
	}


}
