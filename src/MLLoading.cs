/*
 * Loading overlay, kept across scene loads, that plays a SWF animation and fades it in or out. It
 * stays visible while isShow is set or while the per-Type nested counters do not sum to zero, so
 * single Show/Hide calls and counted ShowForNested/HideForNested calls can overlap. Every change
 * goes through Reflesh, which either switches the object at once (quick) or tweens alpha over 0.3
 * seconds. Quit sets an error flag that blocks further show and hide calls until Reset clears it.
 */
using System.Collections.Generic;
using UnityEngine;
using UniLinq;
using pumpkin.display;

//=========================================
/**
	グローバルで使うLoading系
*/
//=========================================
public class MLLoading : MonoBehaviour 
{
	public enum Type {
		Default,
		Modal,
		PanelManager,
		SceneChange,
		VoiceWait,
	};

	static private MLLoading _instance;

	private MLMovieClipBehaviour mc;

	Dictionary<Type, int>	counter			= new Dictionary<Type, int>();
	
	static GameObject		swfGameObject;


	private static MLLoading instance 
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

	private bool error { get; set; }

	public static void Create() 
	{
		GameObject original = Resources.Load<GameObject>("Prefabs/Common/NGUI/LoadingCamera");
		_instance = ((GameObject)GameObject.Instantiate(original)).GetComponent<MLLoading>();
		DontDestroyOnLoad(_instance);

		var swf = _instance.transform.FindChild("Swf").gameObject;
		swfGameObject = swf;
		var s = new UniSwfCustomShaderResourceLoader(Shader.Find("Sprites/Default"));
		var mc = swf.AddComponent<MLMovieClipBehaviour>();
		_instance.mc = mc;
		mc.loadMovieClip(s, "Data/Swf/00_common/s_mc_loading01.swf:s_mc_loading01");
		
		mc.drawScale = Vector2.one;
		mc.Awake();
		
		swf.transform.parent = _instance.transform;


		//// Dictionaryを初期化する
		var values = System.Enum.GetValues(typeof(Type)).Cast<Type>();
		// Each Type needs a zero entry because ShowForNested and HideForNested index the
		// dictionary directly and would throw KeyNotFoundException on a missing key.
		values.Do(e => {
			_instance.counter.Add(e, 0);
		});
		_instance.mc.movieClip.mouseEnabled = false;
		_instance.mc.movieClip.mouseChildrenEnabled = false;

		
		// isShow is false and every counter is zero at this point, so this hides the object at
		// once.
		Reflesh(true);
	}

	public static void ExPosition(bool anotherPosition) {
		if (anotherPosition) {
			swfGameObject.transform.localPosition = new Vector3(-320, 630, 800);
		} else {
			swfGameObject.transform.localPosition = new Vector3(-320, 440, 800);
		}
	}

	public static void Show(bool quick = false) {
		if (instance.error) {
			return;
		}
		// Show refreshes only when isShow changes, so repeated calls do not stack, unlike
		// ShowForNested.
		if (instance.isShow == false) {
			instance.isShow = true;
			Reflesh(quick);
		}
	}
	public static void Hide(bool quick = false) {
		
		if (instance.error) {
			return;
		}
		if (instance.isShow == true
		) {
			instance.isShow = false;
			Reflesh(quick);
		}
	}
	public static void Set(bool isBlock, bool quick = false) {
		var func = isBlock ? new System.Action<bool>(Show) : new System.Action<bool>(Hide);
		func(quick);
	}
	
	public static void ShowForNested(Type type = Type.Default, bool quick = false) {
		if (instance.error) {
			return;
		}
		instance.counter[type]++;
		Reflesh(quick);
	}
	public static void HideForNested(Type type = Type.Default, bool quick = false) {
		if (instance.error) {
			return;
		}
		// A count may go negative, and Reflesh checks only the sum. Modal at -1 with the rest at 0
		// sums to -1 and keeps the overlay visible, while Modal at 1 and Default at -1 sum to 0
		// and hide it.
		instance.counter[type]--;
		if (instance.counter[type] < 0) {
			DebugEx.Log("ブロック取得が少ない");
		}
		Reflesh(quick);
	}
	
	private static void Reflesh(bool quick) {
		if (instance.isShow || instance.counter.Values.Sum() != 0) {
			RefleshHelper(true, quick);
		} 
		else if (instance.isShow == false && instance.counter.Values.Sum() == 0) {
			RefleshHelper(false, quick);
		}
	}

	private static void RefleshHelper(bool show, bool quick) {
		
		if (quick) {
			instance.gameObject.SetActive(show);
		} else {
			// The object is activated even when hiding so the fade-out can play. The completion
			// callback then sets the final active state.
			instance.gameObject.SetActive(true);

			var args = new object[] {
				"alpha", show ? 1 : 0,
				"time", 0.3f,
				"transition", "easeOutCubic",
			};
			instance.mc.movieClip.removeTweens();
			instance.mc.movieClip.addTween(args)
				.OnComplete(() => {
					if (!show) {
						ExPosition(false); //元に戻す
					}
					instance.gameObject.SetActive(show);
				});
		}
	}

	public static void Quit() {
		instance.error = true;
		instance.isShow = false;
		instance.counter.Clear();
		var values = System.Enum.GetValues(typeof(Type)).Cast<Type>();
		values.Do(e => {
				instance.counter.Add(e, 0);
			});
		Reflesh(true);
	}
	
	public static void Reset() {
		instance.error = false;
		instance.isShow = false;
		instance.counter.Clear();
		var values = System.Enum.GetValues(typeof(Type)).Cast<Type>();
		
		values.Do(e => {
			instance.counter.Add(e, 0);
		});
		Reflesh(true);
	}
}
