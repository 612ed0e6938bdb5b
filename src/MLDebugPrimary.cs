/*
 * General debug switches. Each public property lazily creates an MLDebugSaveKey on first read,
 * passing a save name and a default, and caches it in its private static field, so later reads
 * return that same instance. MLDebugSaveKey stores "KEY_" plus the upper-cased name as its
 * PlayerPrefs key and reports its default through m_use.
 */
using UnityEngine;

public static class MLDebugPrimary
{
	static MLDebugPrimary()
	{
	}

	public static MLDebugSaveKey USECRC
	{
		get
		{
			if (_useCrc == null)
				_useCrc = new MLDebugSaveKey("USECRC", true);

			return _useCrc;
		}
	}

	/// <summary>
	/// The save name does not follow the property name here: it becomes KEY_DEBUGABVER.
	/// </summary>
	public static MLDebugSaveKey USE_AB_VER
	{
		get
		{
			if (_debug_ab_ver == null)
				_debug_ab_ver = new MLDebugSaveKey("DEBUGABVER", true);

			return _debug_ab_ver;
		}
	}

	public static MLDebugSaveKey USE_UNCOMP
	{
		get
		{
			if (_useUncomp == null)
				_useUncomp = new MLDebugSaveKey("USEUNCOMP", false);

			return _useUncomp;
		}
	}

	/// <summary>
	/// The saved key is KEY_USEMSGPACK, spelled differently from the property.
	/// </summary>
	public static MLDebugSaveKey USE_MSGPK
	{
		get
		{
			if (_useMSGPK == null)
				_useMSGPK = new MLDebugSaveKey("USEMSGPACK", true);

			return _useMSGPK;
		}
	}

	public static MLDebugSaveKey USE_AUDIO
	{
		get
		{
			if (_useAudio == null)
				_useAudio = new MLDebugSaveKey("USEAUDIO", true);

			return _useAudio;
		}
	}

	public static MLDebugSaveKey USE_TUTORIAL
	{
		get
		{
			if (_useTutorial == null)
				_useTutorial = new MLDebugSaveKey("TUTORIAL", true);

			return _useTutorial;
		}
	}

	public static MLDebugSaveKey USE_ERROR_SCENE
	{
		get
		{
			if (_useErrorScene == null)
				_useErrorScene = new MLDebugSaveKey("ERRORSCENE", false);

			return _useErrorScene;
		}
	}

	public static MLDebugSaveKey USE_DEBUG_LOG
	{
		get
		{
			if (_useDebugLog == null)
				_useDebugLog = new MLDebugSaveKey("DEBUGLOG", true);

			return _useDebugLog;
		}
	}

	public static MLDebugSaveKey USE_DEBUG_REQUEST
	{
		get
		{
			if (_useDebugRequest == null)
				_useDebugRequest = new MLDebugSaveKey("DEBUGREQUEST", true);

			return _useDebugRequest;
		}
	}

	/// <summary>
	/// Defaults to off, unlike most switches above.
	/// </summary>
	public static MLDebugSaveKey USE_HPMAX1000
	{
		get
		{
			if (_useHpMax1000 == null)
				_useHpMax1000 = new MLDebugSaveKey("USEHPMAX1000", false);

			return _useHpMax1000;
		}
	}

	public static MLDebugSaveKey USE_DEBUG_GUI
	{
		get
		{
			if (_useDebugGUI == null)
				_useDebugGUI = new MLDebugSaveKey("USEDEBUGGUI", false);

			return _useDebugGUI;
		}
	}

	/// <summary>
	/// The save name is USEENCOUNTINFO, so the key is KEY_USEENCOUNTINFO.
	/// </summary>
	public static MLDebugSaveKey USE_DSPENCOUNTINFO
	{
		get
		{
			if (_useDispEncountInfo == null)
				_useDispEncountInfo = new MLDebugSaveKey("USEENCOUNTINFO", true);

			return _useDispEncountInfo;
		}
	}

	public static MLDebugSaveKey USE_WATERMARK180
	{
		get
		{
			if (_useWaterMark180 == null)
				_useWaterMark180 = new MLDebugSaveKey("USEWATERMARK180", false);

			return _useWaterMark180;
		}
	}

	public static MLDebugSaveKey USE_ADD_MONSTER
	{
		get
		{
			if (_useAddMonster == null)
				_useAddMonster = new MLDebugSaveKey("USEADDMONSTER", true);

			return _useAddMonster;
		}
	}

	public static MLDebugSaveKey USE_SHOW_MONSTER
	{
		get
		{
			if (_useShowMonster == null)
				_useShowMonster = new MLDebugSaveKey("USESHOWMONSTER", false);

			return _useShowMonster;
		}
	}

	public static MLDebugSaveKey USE_MONSTER_LVL
	{
		get
		{
			if (_useMonsterLvl == null)
				_useMonsterLvl = new MLDebugSaveKey("USEMONSTERLVL", false);

			return _useMonsterLvl;
		}
	}

	public static MLDebugSaveKey USE_ADV_ASSETBUNDLE
	{
		get
		{
			if (_useAdvAssetBundle == null)
				_useAdvAssetBundle = new MLDebugSaveKey("USEADVASSETBUNDLE", true);

			return _useAdvAssetBundle;
		}
	}

	/// <summary>
	/// The key is KEY_USETUMEFAST.
	/// </summary>
	public static MLDebugSaveKey USE_TU_ME_FAST
	{
		get
		{
			if (_useTutorialMessageFast == null)
				_useTutorialMessageFast = new MLDebugSaveKey("USETUMEFAST", false);
			
			return _useTutorialMessageFast;
		}
	}

	public static MLDebugSaveKey USE_NET_ERR_BTN
	{
		get
		{
			if (_useNetErrorButton == null)
				_useNetErrorButton = new MLDebugSaveKey("USENETERRBTN", false);
			
			return _useNetErrorButton;
		}
	}

	public static MLDebugSaveKey USE_FORCE_TITLE_BTN
	{
		get
		{
			if (_useForceTitleButton == null)
				_useForceTitleButton = new MLDebugSaveKey("USEFORCETITLEBTN", false);
			
			return _useForceTitleButton;
		}
	}

	public static MLDebugSaveKey REMOVE_MST_VERSION_TITLE_BACK
	{
		get
		{
			if (_removeMstVersionTitleBack == null)
				_removeMstVersionTitleBack = new MLDebugSaveKey("REMOVEMSTVERSIONTITLEBACK", false);
			
			return _removeMstVersionTitleBack;
		}
	}


	/// <summary>
	/// Here the save name matches the property name, giving KEY_USE_DEBUG_ACTION.
	/// </summary>
	public static MLDebugSaveKey USE_DEBUG_ACTION
	{
		get
		{
			if (_useDebugAction == null)
				_useDebugAction = new MLDebugSaveKey("USE_DEBUG_ACTION", true);
			
			return _useDebugAction;
		}
	}

	public static MLDebugSaveKey USE_TANK_MULTIATTACK
	{
		get
		{
			if (_useTankMltAttack == null)
				_useTankMltAttack = new MLDebugSaveKey("USE_TANK_MULTIATTACK", true);
			
			return _useTankMltAttack;
		}
	}

	public static MLDebugSaveKey USE_TASK_SAVE
	{
		get
		{
			if (_useTaskSave == null)
				_useTaskSave = new MLDebugSaveKey("USE_TASK_SAVE", false);
			
			return _useTaskSave;
		}
	}

	public static MLDebugSaveKey USE_CHECK_STATETIME
	{
		get
		{
			if (_useCheckStateTime == null)
				_useCheckStateTime = new MLDebugSaveKey("USE_CHECK_STATETIME", false);
			
			return _useCheckStateTime;
		}
	}

	/// <summary>
	/// Each of these fields stays null until its property is first read; after that the same
	/// instance is returned.
	/// </summary>
	private static MLDebugSaveKey _useCrc;
	private static MLDebugSaveKey _debug_ab_ver;
	private static MLDebugSaveKey _useUncomp;
	private static MLDebugSaveKey _useMSGPK;
	private static MLDebugSaveKey _useAudio;
	private static MLDebugSaveKey _useTutorial;
	private static MLDebugSaveKey _useErrorScene;
	private static MLDebugSaveKey _useDebugLog;
	private static MLDebugSaveKey _useDebugRequest;
	private static MLDebugSaveKey _useHpMax1000;
	private static MLDebugSaveKey _useDebugGUI;
	private static MLDebugSaveKey _useDispEncountInfo;
	private static MLDebugSaveKey _useWaterMark180;
	private static MLDebugSaveKey _useAddMonster;
	private static MLDebugSaveKey _useShowMonster;
	private static MLDebugSaveKey _useMonsterLvl;
	private static MLDebugSaveKey _useAdvAssetBundle;
	private static MLDebugSaveKey _useTutorialMessageFast;
	private static MLDebugSaveKey _useNetErrorButton;
	private static MLDebugSaveKey _useForceTitleButton;
	private static MLDebugSaveKey _removeMstVersionTitleBack;
	private static MLDebugSaveKey _useDebugAction;
	private static MLDebugSaveKey _useTankMltAttack;
	private static MLDebugSaveKey _useTaskSave;
	private static MLDebugSaveKey _useCheckStateTime;
}


/// <summary>
/// One named debug flag with a default state, tied to a PlayerPrefs key.
/// </summary>
public class MLDebugSaveKey
{
	public MLDebugSaveKey(string key, bool _defState)
	{
		// Upper-casing the name and adding the prefix means "useCrc" and "USECRC" share
		// KEY_USECRC. A save name of APP_HOST or RESOURCE_HOST would give the same key that
		// MLDebugHost uses.
		m_key = "KEY_" + key.ToUpper();
		m_defState = _defState;
	}
	
	/// <summary>
	/// Removes only this flag's stored entry; the default passed to the constructor is kept.
	/// </summary>
	public void ClearSaveData()
	{
		if (PlayerPrefs.HasKey(m_key))
		   PlayerPrefs.DeleteKey(m_key);
	}
	public bool m_use
	{
		get
		{
			// The value comes only from the default given to the constructor; m_key is not read
			// here.
			return m_defState ;
		}
		set
		{

		}
	}

	private readonly string m_key ;
	private readonly bool m_defState;
}
