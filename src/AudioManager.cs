/*
 * Drives all game audio through three lazily created CRI Atom sources for BGM, SE and Voice,
 * parented under Global.staticObjectRoot. Init must run first: it instantiates the CRI prefabs,
 * creates the three sources and applies saved volumes from SoundData read through
 * LocalFileManager. Each Play method uses a cue sheet from AudioDownLoader when that sheet is
 * cached and holds the cue, and otherwise falls back to the built-in sheet. Playing a JNG or a
 * ducked voice hands off to PlayChecker, which lowers the BGM volume and restores it on a later
 * frame once IsPlaySE or IsPlayVoice reports the sound has stopped. AudioController forwards a few
 * calls to AudioManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager
{

	//　再生タイプ
	public enum AUDIO_TYPE
	{
		BGM	= 0,
		SE,
		Voice,
	}

	public enum BattleVoice
	{
		Attack_mell = 0,
		Attack_range,
		Attack_rice,
		Skill,
		Damage,
		Dead,
		Win,
		LvUp,
	}

	/// <summary>
	/// PlayMusic turns the second character of an id's second '_' segment into one of these names
	/// and uses that name as the cue sheet, so digit 3 selects sheet "JNG".
	/// </summary>
	private enum BGM_CUES
	{
		BGM_0 = 0,
		BGM_1,
		BGM_2,
		JNG,
	}

	/// <summary>
	/// PlayVoice maps the first character of an id's second segment here: 7, 8 and 9 name sheets,
	/// and 0 is handled separately by using the id's first segment. Other digits become their
	/// number text, because ToString on an undefined enum value gives the number.
	/// </summary>
	private enum VOICE_CUES
	{
		Voice = 0,
		TitleColl = 7,
		Success = 8,
		OpSelect = 9,
	}

	private enum SourceNames
	{
		BGM_Source,
		SE_Source,
		Voice_Source
	}

	private static string MY_FILE = "MySoundData";
	/// <summary>
	/// Saved BGM position per caller key. StopMusic writes the source time under a non-empty key,
	/// and PlayMusic with the same key starts from it once, then sets the entry back to 0.
	/// </summary>
	public static Dictionary<string, int> restartTime = new Dictionary<string, int>();

	private static string JNG_CUE = "JNG";
	private static string SE_CUE = "SE";

	private static char SPLIT_MARK = '_';

	private static string BUILDIN_SHEET = "BuildIn";

	// アプリ全体の音
	private static Transform dontDestoryObjct = null;

	// リソースチェック用
	private static GameObject atomSource = null;

	// BGM用
	private static CriAtomSource BGM_CriAtomSource = null;
	/// <summary>
	/// Creates the BGM source on first access. Init must have set dontDestoryObjct before this,
	/// since SetSourceBase places the new object at that transform.
	/// </summary>
	public static CriAtomSource BGM
	{
		get
		{
			if (null == BGM_CriAtomSource)
			{
				SetSourceBase(
					ref BGM_CriAtomSource,
					SourceNames.BGM_Source);
			}

			return BGM_CriAtomSource;
		}
	}

	// SE用
	private static CriAtomSource SE_CriAtomSource = null;
	public static CriAtomSource SE
	{
		get
		{
			if (null == SE_CriAtomSource)
			{
				SetSourceBase(
					ref SE_CriAtomSource,
					SourceNames.SE_Source);
			}

			return SE_CriAtomSource;
		}
	}

	// Voice用
	private static CriAtomSource Voice_CriAtomSource = null;
	public static CriAtomSource Voice
	{
		get
		{
			if (null == Voice_CriAtomSource)
			{
				SetSourceBase(
					ref Voice_CriAtomSource,
					SourceNames.Voice_Source);
			}

			return Voice_CriAtomSource;
		}
	}

	private static SoundData _Data = null;
	/// <summary>
	/// Loads through LoadSoundData on first read, so it yields the stored settings or a fresh
	/// default SoundData, not null.
	/// </summary>
	private static SoundData myData
	{
		get
		{
			// データがない場合は読み込み
			if(_Data == null)
			{
				LoadSoundData();
			}

			return _Data;
		}
	}

	private static PlayChecker _PlayChecker = null;

	private static Dictionary<string, int> gmSeetIndex;
	private static Dictionary<string, int> seSeetIndex;
	private static Dictionary<string, int> voiceSeetIndex;

	public static void Init()
	{
		// A second call returns at once because dontDestoryObjct is already set.
		if (null != dontDestoryObjct)
		{
			return;
		}

		// Asset file names get a local folder prefix only when Global.isSplitAPK is set; otherwise
		// they are used bare.
		string path =
			!Global.isSplitAPK ?
				string.Empty :
				LocalFileManager.getPath();

		GameObject load;
		GameObject create;

		dontDestoryObjct = Global.staticObjectRoot.transform;

		// The initializer and CRIWARE prefabs have their file settings written on the loaded
		// prefab before it is instantiated, so the created copies carry the authentication file
		// and the ACF path.
		load = Resources.Load <GameObject>("Prefabs/Common/Audio/CriWareLibraryInitializer");
		CriWareInitializer initializer = load.GetComponent<CriWareInitializer>();
		initializer.decrypterConfig.authenticationFile = path + "FearTheOldBlood";
		create = ModelUtility.InstantiateObject(load) as GameObject;
		create.transform.parent = dontDestoryObjct;

		load = Resources.Load<GameObject>("Prefabs/Common/Audio/CriWareErrorHandler");
		create = ModelUtility.InstantiateObject(load) as GameObject;
		create.transform.parent = dontDestoryObjct;

		load = Resources.Load <GameObject>("Prefabs/Common/Audio/CRIWARE");
		CriAtom atom = load.GetComponent<CriAtom>();
		atom.acfFile = path + "Metal_Akaman.acf";
		create = ModelUtility.InstantiateObject(load) as GameObject;
		create.transform.parent = dontDestoryObjct;

		load = Resources.Load<GameObject>("Prefabs/Common/Audio/PlayChecker");
		create = ModelUtility.InstantiateObject(load) as GameObject;
		create.transform.parent = dontDestoryObjct;
		// PlayJNG and PlayVoice call into this component for BGM ducking.
		_PlayChecker = create.GetComponent<PlayChecker>();

		load = null;

		Resources.UnloadUnusedAssets();

		// Kept as the template that SetSourceBase clones for each of the three sources.
		atomSource = Resources.Load<GameObject>("Prefabs/Common/Audio/DummyCue");

		// The first reads of BGM, SE and Voice create their sources. BGM gets a release time of
		// 200 against 2 for the others, and each starts with an empty cue sheet.
		BGM.player.SetEnvelopeReleaseTime(200.0f);
		BGM.cueSheet = string.Empty;

		SE.player.SetEnvelopeReleaseTime(2.0f);
		SE.cueSheet = string.Empty;

		Voice.player.SetEnvelopeReleaseTime(2.0f);
		Voice.cueSheet = string.Empty;

		// Must follow source creation, because SetVolume writes straight to the three source
		// fields.
		LoadAutioOption();
	}

	public static void SaveSoundData(SoundData data = null)
	{
		// With no argument it saves the cached settings, loading them first if none are cached.
		if(data == null)
		{
			data = myData;
		}

		LocalFileManager.SaveBF<SoundData>(MY_FILE, data);
	}

	public static SoundData LoadSoundData()
	{
		// Replaces the cache with the stored file or a default SoundData, so the later return of
		// myData hands back that same object.
		_Data = LocalFileManager.LoadBF<SoundData>(MY_FILE);

		if(_Data == null)
		{
			_Data = new SoundData();
		}

		return myData;
	}

	/// <summary>
	/// アプリのポーズ制御
	/// </summary>
	public static void ApplicationPause(bool pauseStatus)
	{
		// Reads the fields rather than the properties, so pausing before Init creates no sources.
		if (null != BGM_CriAtomSource)
		{
			BGM_CriAtomSource.Pause(pauseStatus);
		}

		if (null != SE_CriAtomSource)
		{
			SE_CriAtomSource.Pause(pauseStatus);
		}

		if (null != Voice_CriAtomSource)
		{
			Voice_CriAtomSource.Pause(pauseStatus);
		}
	}

	/// <summary>
	/// audio取得クラス作成
	/// </summary>
	public static AudioDownLoader GetLoader()
	{
		// Returns null until Init has run; after that it also stores AudioDownLoader.Instance in
		// loader for the Play methods.
		if (null == dontDestoryObjct)
		{
			return null;
		}

		loader = AudioDownLoader.Instance;
		return loader;
	}

	/// <summary>
	/// ロードしたいボイスファイル一覧
	/// </summary>
	private static List<string> fileList;
	public static AudioDownLoader loader;

	/// <summary>
	/// エラー時の復帰用のコールバックの保管
	/// </summary>
	private static System.Action collback_Chash = null;

	/// <summary>
	/// CueSheetをダウンロードする
	/// </summary>
	public static void LoadDatas(System.Action collback)
	{
		// A list that already holds names means the packs were requested before, so the callback
		// runs at once. A null or empty list is rebuilt from the user's voice packs.
		if (null == fileList)
		{
			fileList = new List<string>();
		}
		else if (0 < fileList.Count)
		{
			collback();
			return;
		}

		List<NR_parts_user_voice_pack> voices =
			new List<NR_parts_user_voice_pack>(
				Global.param.user.user_voice_pack_list.Values);

		foreach (NR_parts_user_voice_pack info in voices)
		{
			// Each pack id has its "VP_" prefix removed, so "VP_12" becomes "12".
			fileList.Add(info.voice_pack_id.Replace(voiceKey, string.Empty) + string.Empty);
		}

		// Kept so RetryLoadDatas can repeat this request without the caller passing the callback
		// again.
		collback_Chash = collback;
		loader = AudioDownLoader.Instance;
		loader.GetFiles(fileList, (error) => 
		{
			// A null or empty error map counts as success. Otherwise each entry is joined as
			// "[key:value] " and the result is thrown from inside the loader's callback.
			if(null == error || 0 >= error.Count)
			{
				collback();
				return;
			}

			string text = string.Empty;

			List<string> keys = new List<string>(error.Keys);
			var list_num = keys.Count;
			for(var i=0; i< list_num; i++)
			{
				text += "["+keys[i]+":"+error[keys[i]]+"] ";
			}

			throw new Exception("リトライ失敗"+ text);
		});
	}

	private static string voiceKey = "VP_";
	public static void AddVoice(string file, System.Action collback)
	{
		List<string> list = new List<string>();
		list.Add(file.Replace(voiceKey, string.Empty));

		AddDatas(list, collback);
	}

	public static void AddVoices(List<string> files, System.Action collback)
	{
		List<string> list = new List<string>();
		foreach(var file in files)
		{
			list.Add(file.Replace(voiceKey, string.Empty));
		}

		AddDatas(list, collback);
	}

	public static void RetryLoadDatas(System.Action collback = null)
	{
		if (null != collback)
		{
			collback_Chash = collback;
		}

		// Clearing the list makes LoadDatas rebuild it and request the files again instead of
		// returning early.
		fileList = null;
		LoadDatas(collback_Chash);
	}

	public static void AddDatas(List<string> file, System.Action collback)
	{
		loader = AudioDownLoader.Instance;
		loader.AddFiles(file, (error) => 
		{
			if(null == error || 0 >= error.Count)
			{
				collback();
				return;
			}

			string text = string.Empty;

			List<string> keys = new List<string>(error.Keys);
			var list_num = keys.Count;
			for(var i=0; i< list_num; i++)
			{
				text += "["+keys[i]+":"+error[keys[i]]+"] ";
			}

			throw new Exception("リトライ失敗"+ text);
		});
	}

	#region オーディオオプションの制御
	public static void LoadAutioOption()
	{
		// Reads the file directly and leaves the myData cache untouched; a missing file applies
		// the default SoundData volumes.
		SoundData data = LocalFileManager.LoadBF<SoundData>(MY_FILE);

		if(data == null)
		{
			data = new SoundData();
			SetAudioOption(data);
		}
		else
		{
			SetAudioOption(data);
		}
	}
	public static void SetAudioOption(SoundData data)
	{
		if(data == null)
		{
			return ;
		}

		// A disabled type is set to 0 while its stored value stays in SoundData, so GetVolume
		// still returns the slider value.
		if(data.soundUseFlgs[(int)AUDIO_TYPE.BGM])
		{
			SetVolume(AUDIO_TYPE.BGM, data.soundVlaues[(int)AUDIO_TYPE.BGM]);
		}
		else
		{
			SetVolume(AUDIO_TYPE.BGM, 0);
		}

		if(data.soundUseFlgs[(int)AUDIO_TYPE.SE])
		{
			SetVolume(AUDIO_TYPE.SE, data.soundVlaues[(int)AUDIO_TYPE.SE]);
		 }
		else
		{
			SetVolume(AUDIO_TYPE.SE, 0);
		 }

		if(data.soundUseFlgs[(int)AUDIO_TYPE.Voice])
		{
			SetVolume(AUDIO_TYPE.Voice, data.soundVlaues[(int)AUDIO_TYPE.Voice]);
		}
		else
		{
			SetVolume(AUDIO_TYPE.Voice, 0);
		}

		return ;
	}
	#endregion

	/// <summary>
	/// 指定キューシートを取得する
	/// </summary>
	/// <param name="audioNames">取得したいリソースのコード群リスト.</param>
	/// <param name="collback">終了時に呼び出される.</param>
	public static void GetAudioFile(List<string> audioNames, Action collback)
	{
		// AUDIO_OFF時　無し
		if(!MLDebugPrimary.USE_AUDIO.m_use)
		{
			collback ();
			return;
		}

		// Collects the part before the first '_' of each name that has one; names without '_' are
		// skipped. Each collected prefix is then passed to loader.GetSeet, and collback runs right
		// after, within the same call.
		List<string> uniqueList = new List<string>();
		int count = audioNames.Count;
		for (int i = 0; i < count; i++)
		{
			if (uniqueList.Contains(audioNames[i]) ||
				!audioNames[i].Contains(SPLIT_MARK.ToString()))
			{
				continue;
			}

			string[] datas = audioNames[i].Split(SPLIT_MARK);
			uniqueList.Add(datas[0]);
		}

		count = uniqueList.Count;
		for (int i = 0; i < count; i++)
		{
			CriAtomCueSheet seet = loader.GetSeet(uniqueList[i]);
		}

		collback();
	}

	#region 実行系
	/// <summary>
	/// 各メソッドに入れる前の基礎部分
	/// </summary>
	/// <returns><c>true</c>, if source base was set, <c>false</c> otherwise.</returns>
	/// <param name="setter">Setter.</param>
	private static bool SetSourceBase(
		ref CriAtomSource setter,
		SourceNames soruceName)
	{
		// Clones DummyCue under dontDestoryObjct, names it after soruceName and stores its
		// CriAtomSource through the ref. An existing source is kept, and the method returns true
		// in every case.
		if (null == setter)
		{
			if(null == atomSource)
			{
				atomSource = Resources.Load<GameObject>("Prefabs/Common/Audio/DummyCue");
			}
			GameObject go = UnityEngine.Object.Instantiate(
				atomSource,
				dontDestoryObjct.position,
				dontDestoryObjct.rotation) as GameObject;

			go.transform.parent = dontDestoryObjct;
			go.name = soruceName.ToString();

			setter = go.GetComponent<CriAtomSource>();
		}
		return true;
	}

	public static void PlayMusic(string id, string key = "")
	{
		// AUDIO_OFF時　無し
		if(!MLDebugPrimary.USE_AUDIO.m_use)
		{
			return ;
		}

		{
			// Uses the field, so before Init the call does nothing.
			if (null == BGM_CriAtomSource)
			{
				return;
			}

			// The same cue that is already playing is left running rather than restarted.
			if (!string.IsNullOrEmpty(BGM_CriAtomSource.cueName) &&
				id.Equals(BGM_CriAtomSource.cueName) &&
				IsPlayMusic())
			{
				return;
			}

			BGM_CriAtomSource.Stop();

			// Example: id "BGM_x2" splits into "BGM" and "x2"; the character '2' gives sheet
			// "BGM_2". A non-digit leaves the sheet name empty. The second segment is expected to
			// have at least two characters.
			string[] updateObject = id.Split(SPLIT_MARK);
			if(null == updateObject || 2 > updateObject.Length)
			{
				return ;
			}
			string argDircect = string.Empty;
			char command = updateObject[1][1];
			int getCommand = 0;
			if(Int32.TryParse(command.ToString(), out getCommand))
			{
				argDircect = ((BGM_CUES)getCommand).ToString();
			}

			CriAtomCueSheet seet = null;
			if(null != loader &&
				loader.IsVersionCached(argDircect, AUDIO_TYPE.BGM))
			{
				seet = loader.GetSeet(argDircect);
			}

			int startTime = 0;
			// Reading a resume point clears it, so only the next play with this key resumes.
			if(!string.IsNullOrEmpty(key) &&
				null != restartTime &&
				restartTime.ContainsKey(key))
			{
				startTime = restartTime[key];
				restartTime[key] = 0;
			}

			CriAtomEx.CueInfo cueInfo;
			if(null != seet && 
				null != seet.acb &&
				seet.acb.GetCueInfo(id, out cueInfo))
			{
				BGM_CriAtomSource.cueName = cueInfo.name;
				BGM_CriAtomSource.startTime = startTime;
				BGM_CriAtomSource.Play();
			}
			else
			{
				// Used when the sheet is not cached or lacks the cue. This path plays from the
				// start and does not use startTime.
				BuildInPlay(id, (int)AUDIO_TYPE.BGM);
			}
		}
	}

	public static void PlayJNGMusic(string id)
	{
		// AUDIO_OFF時　無し
		if(!MLDebugPrimary.USE_AUDIO.m_use)
		{
			return ;
		}

		{
			if (null == BGM_CriAtomSource)
			{
				return;
			}

			// Looks only in the JNG sheet, and skips the same-cue check and the stop that
			// PlayMusic performs first.
			CriAtomCueSheet seet = null;
			if(null != loader &&
				loader.IsVersionCached(JNG_CUE, AUDIO_TYPE.BGM))
			{
				seet = loader.GetSeet(JNG_CUE);
			}

			CriAtomEx.CueInfo cueInfo;
			if(null != seet && 
				null != seet.acb &&
				seet.acb.GetCueInfo(id, out cueInfo))
			{
				BGM_CriAtomSource.cueName = cueInfo.name;
				BGM_CriAtomSource.Play();
			}
			else
			{
				BuildInPlay(id, (int)AUDIO_TYPE.BGM);
			}
		}
	}

	public static bool IsPlayMusic()
	{
		return ((null != BGM_CriAtomSource) &&
			BGM_CriAtomSource.status.Equals(CriAtomSource.Status.Playing));
	}

	public static void StopMusic(string key = "")
	{
		if (null != BGM_CriAtomSource)
		{
			if(!string.IsNullOrEmpty(key))
			{
				// The position is saved only when a key is given, for a later PlayMusic call with
				// that key.
				restartTime[key] = (int)BGM_CriAtomSource.time;
			}
		
			BGM_CriAtomSource.Stop();
		}
	}

	public static void PlaySE(string id)
	{
		// AUDIO_OFF時　無し
		if(!MLDebugPrimary.USE_AUDIO.m_use)
		{
			return ;
		}

		{
			if (null == SE_CriAtomSource)
			{
				return;
			}

			CriAtomCueSheet seet = null;
			// Every SE cue comes from the single sheet "SE".
			if(null != loader &&
				loader.IsVersionCached(SE_CUE, AUDIO_TYPE.SE))
			{
				seet = loader.GetSeet(SE_CUE);
			}

			CriAtomEx.CueInfo cueInfo;
			if(null != seet && 
				null != seet.acb &&
				seet.acb.GetCueInfo(id, out cueInfo))
			{
				SE_CriAtomSource.cueName = cueInfo.name;
				SE_CriAtomSource.Play();
			}
			else
			{
				BuildInPlay(id, (int)AUDIO_TYPE.SE);
			}
		}
	}

	public static void PlayJNG(string id)
	{
		// AUDIO_OFF時　無し
		if(!MLDebugPrimary.USE_AUDIO.m_use)
		{
			return ;
		}

		{
			if (null == SE_CriAtomSource)
			{
				return;
			}

			CriAtomCueSheet seet = null;
			if(null != loader &&
				loader.IsVersionCached(JNG_CUE, AUDIO_TYPE.SE))
			{
				seet = loader.GetSeet(JNG_CUE);
			}

			// Ducks BGM before the JNG starts; PlayChecker restores it after the SE source stops
			// playing.
			_PlayChecker.SECheck();
			CriAtomEx.CueInfo cueInfo;
			if(null != seet && 
				null != seet.acb &&
				seet.acb.GetCueInfo(id, out cueInfo))
			{
				SE_CriAtomSource.cueName = cueInfo.name;
				SE_CriAtomSource.Play();
			}
			else
			{
				BuildInPlay(id, (int)AUDIO_TYPE.SE);
			}
		}
	}

	public static bool IsPlaySE()
	{
		if (null != SE_CriAtomSource)
		{
			return SE_CriAtomSource.status.Equals(CriAtomSource.Status.Playing);
		}
		else
		{
			return SE_CriAtomSource.IsPaused();
		}
	}

	public static void StopSE()
	{
		if (null != SE_CriAtomSource)
		{
			SE_CriAtomSource.Stop();
		}
	}

	public static void PlayVoice(string id, bool bgmLow = false)
	{
		// AUDIO_OFF時　無し
		if(!MLDebugPrimary.USE_AUDIO.m_use)
		{
			return ;
		}

		{
			// With bgmLow the current voice is cut first, even if the id turns out invalid below.
			if (bgmLow)
			{
				StopVoice();
			}

			if (null == Voice_CriAtomSource ||
				string.IsNullOrEmpty(id) ||
				!id.Contains(SPLIT_MARK.ToString()))
			{
				return;
			}

			// Example: "abc_012" reads '0' and uses sheet "abc", while "abc_812" reads '8' and
			// uses "Success". A non-digit leaves the sheet name empty.
			string[] updateObject = id.Split(SPLIT_MARK);
			string argDircect = string.Empty;
			if(null == updateObject || 2 > updateObject.Length)
			{
				return ;
			}
			char command = updateObject[1][0];
			int getCommand = 0;
			if(Int32.TryParse(command.ToString(), out getCommand))
			{
				if(getCommand.Equals(0))
				{
					argDircect = updateObject[0];
				}
				else
				{
					argDircect = ((VOICE_CUES)getCommand).ToString();
				}
			}

			CriAtomCueSheet seet = null;
			if(null != loader &&
				loader.IsVersionCached(argDircect, AUDIO_TYPE.Voice))
			{
				seet = loader.GetSeet(argDircect);
			}

			// Only ducked voices start the PlayChecker watch. Battle voices from PlayBattleVoice
			// pass false and leave the BGM volume alone.
			if(bgmLow)
			{
				_PlayChecker.VoiceCheck();
			}

			CriAtomEx.CueInfo cueInfo;
			if(null != seet && 
				null != seet.acb &&
				seet.acb.GetCueInfo(id, out cueInfo))
			{
				Voice_CriAtomSource.cueName = cueInfo.name;
				Voice_CriAtomSource.Play();
			}
			else
			{
				BuildInPlay(id, (int)AUDIO_TYPE.Voice);
			}
		}
	}

	public static void PlayVoice(MLConstantEnum.SERIF i_SerifTiming)
	{
		string voice_file = AppUtility.GetRandomVoiceFileByTimingId(i_SerifTiming);
		// A null result passes this check, but PlayVoice then returns at its empty-id test.
		if (string.Empty == voice_file)
		{
			return;
		}

		PlayVoice(voice_file, true);
	}

	public static void PlayBattleVoice(NR_parts_user_character chara, BattleVoice voiceType)
	{
		// キャラ情報取得
		List<string> List = new List<string> ();

		switch(voiceType)
		{
			case BattleVoice.Attack_mell:
				// The attack, skill and damage lists start with an empty entry, and picking it
				// plays nothing; with both ids set it is one of three candidates. Dead, Win and
				// LvUp add no empty entry.
				List.Add (string.Empty);
				if (!string.IsNullOrEmpty (chara.attack_hand_voice_id_1))
				{
					List.Add (chara.attack_hand_voice_id_1);
				}
				if (!string.IsNullOrEmpty (chara.attack_hand_voice_id_2))
				{
					List.Add (chara.attack_hand_voice_id_2);
				}
				break;
			case BattleVoice.Attack_range:
				List.Add (string.Empty);
				if (!string.IsNullOrEmpty (chara.attack_shoot_voice_id_1))
				{
					List.Add (chara.attack_shoot_voice_id_1);
				}
				if (!string.IsNullOrEmpty (chara.attack_shoot_voice_id_2))
				{
					List.Add (chara.attack_shoot_voice_id_2);
				}
				break;
			case BattleVoice.Attack_rice:
				List.Add (string.Empty);
				if (!string.IsNullOrEmpty (chara.attack_rice_voice_id_1))
				{
					List.Add (chara.attack_rice_voice_id_1);
				}
				if (!string.IsNullOrEmpty (chara.attack_rice_voice_id_2))
				{
					List.Add (chara.attack_rice_voice_id_2);
				}
				break;
			case BattleVoice.Skill:
				List.Add (string.Empty);
				if (!string.IsNullOrEmpty (chara.skill_voice_id_1))
				{
					List.Add (chara.skill_voice_id_1);
				}
				if (!string.IsNullOrEmpty (chara.skill_voice_id_2))
				{
					List.Add (chara.skill_voice_id_2);
				}
				break;
			case BattleVoice.Damage:
				List.Add (string.Empty);
				if (!string.IsNullOrEmpty (chara.damage_voice_id_1))
				{
					List.Add (chara.damage_voice_id_1);
				}
				if (!string.IsNullOrEmpty (chara.damage_voice_id_2))
				{
					List.Add (chara.damage_voice_id_2);
				}
				break;
			case BattleVoice.Dead:
				if (!string.IsNullOrEmpty (chara.lose_voice_id_1))
				{
					List.Add (chara.lose_voice_id_1);
				}
				if (!string.IsNullOrEmpty (chara.lose_voice_id_2))
				{
					List.Add (chara.lose_voice_id_2);
				}
				break;
			case BattleVoice.Win:
				if (!string.IsNullOrEmpty (chara.win_voice_id_1))
				{
					List.Add (chara.win_voice_id_1);
				}
				if (!string.IsNullOrEmpty (chara.win_voice_id_2))
				{
					List.Add (chara.win_voice_id_2);
				}
				break;
			case BattleVoice.LvUp:
				if (!string.IsNullOrEmpty (chara.level_up_voice_id))
				{
					List.Add (chara.level_up_voice_id);
				}
				break;
			default:
				break;
		}

		if (0 < List.Count)
		{
			// 攻撃ボイス決定
			string voiceName = RandomUtil.Get<string> (List);

			if (!string.IsNullOrEmpty(voiceName))
			{
				NR_parts_mst_voice voice_mst = Global.param.master.GetMstVoiceData(voiceName, false);
				if (null != voice_mst)
				{
					// A running voice is stopped first only while BGM is also playing; otherwise
					// the new cue goes to the same source without an explicit stop.
					if (IsPlayVoice() && IsPlayMusic())
					{
						StopVoice();
					}
					PlayVoice(voice_mst.voice_file);
				}
			}
		}
	}

	public static bool IsPlayVoice()
	{
		if (null != Voice_CriAtomSource)
		{
			return Voice_CriAtomSource.status.Equals(CriAtomSource.Status.Playing);
		}
		else
		{
			return Voice_CriAtomSource.IsPaused();
		}
	}

	public static void StopVoice()
	{
		if (null != Voice_CriAtomSource)
		{
			Voice_CriAtomSource.Stop();
		}
	}

	public static void StopAll()
	{
		StopMusic (string.Empty);
		StopSE ();
		StopVoice ();
	}
	#endregion

	#region 音量操作
	public static void SetVolume(AUDIO_TYPE type, float value)
	{
		switch(type)
		{
			case AUDIO_TYPE.BGM:
			{
				// BGM is scaled by 0.7, so a stored 1.0 plays at 0.7, while SE and Voice take the
				// value unchanged. The sources must already exist, so this needs Init first.
				BGM_CriAtomSource.volume = value * 0.7f;
				break;
			}
			case AUDIO_TYPE.SE:
			{
				SE_CriAtomSource.volume = value;
				break;
			}
			case AUDIO_TYPE.Voice:
			{
				Voice_CriAtomSource.volume = value;
				break;
			}
		}
	}

	public static float GetVolume(AUDIO_TYPE type)
	{
		return myData.soundVlaues[(int)type];
	}

	public static void SetVolume_atVoicePlaying(bool isPlay)
	{
		// Muted BGM returns here so it stays at 0.
		if(!myData.soundUseFlgs[(int)AUDIO_TYPE.BGM])
		{
			return ;
		}

		// Ducking uses 0.4 while a voice or JNG plays and 0.7 after, matching SetVolume. A stored
		// BGM value of 0.5 becomes 0.2 during playback and 0.35 afterwards.
		float limiter = 0.7f;
		if(isPlay)
		{
			limiter = 0.4f;
		}

		float setvalue = GetVolume(AUDIO_TYPE.BGM);
		BGM_CriAtomSource.volume = setvalue * limiter;
	}
	#endregion

	/// <summary>
	/// ダウンロード外の音源の再生
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static void BuildInPlay_Music(string id)
	{
		BuildInPlay(id, (int)AUDIO_TYPE.BGM);
	}
	public static void BuildInPlay_SE(string id)
	{
		BuildInPlay(id, (int)AUDIO_TYPE.SE);
	}
	public static void BuildInPlay_Voice(string id)
	{
		BuildInPlay(id, (int)AUDIO_TYPE.Voice);
	}

	private static void BuildInPlay(string id, int type)
	{
		CriAtomEx.CueInfo info;
		// Reads AudioDownLoader.Instance directly, so it does not depend on the loader field being
		// set. A cue missing from the built-in sheet plays nothing.
		CriAtomCueSheet seet = AudioDownLoader.Instance.GetSeet(BUILDIN_SHEET);
		if (null != seet &&
		    seet.acb.GetCueInfo (id, out info)) {
			switch ((AUDIO_TYPE)type)
			{
				case AUDIO_TYPE.BGM:
					BGM_CriAtomSource.cueName = info.name;
					BGM_CriAtomSource.Play ();
					break;
				case AUDIO_TYPE.SE:
					SE_CriAtomSource.cueName = info.name;
					SE_CriAtomSource.Play ();
					break;
				case AUDIO_TYPE.Voice:
					Voice_CriAtomSource.cueName = info.name;
					Voice_CriAtomSource.Play ();
					break;
			}
		}
	}
}

#region フレームの調整
public static class AudioController
{
	#region 停止
	public static void StopAll(float time = 0.0f)
	{
		// Forwards to AudioManager.StopAll, which stops BGM without saving a resume point.
		AudioManager.StopAll ();
	}
	#endregion
	#region 再生
	public static void PlayMusic(string id)
	{
		// Passes no key, so music started here never resumes from a saved position.
		AudioManager.PlayMusic (id);
	}

	public static void Play(string id)
	{
		// Play targets the SE source.
		AudioManager.PlaySE (id);
	}
	#endregion
	#region 音量取得
	public static float GetCategoryVolume(AudioManager.AUDIO_TYPE type)
	{
		return AudioManager.GetVolume(type);
	}
	#endregion
	#region 音量設定
	public static void SetCategoryVolume(AudioManager.AUDIO_TYPE type, float value)
	{
		AudioManager.SetVolume(type, value);
	}
	#endregion
}
#endregion

/// <summary>
/// ボイスの再生と音量調整の間隔のコントロール
/// </summary>
public class PlayChecker : MonoBehaviour
{
	/// <summary>
	/// playCheck stays true while the watched sound plays. checker holds the running watch, and
	/// each new VoiceCheck or SECheck call replaces it, which restarts the delay.
	/// </summary>
	private bool playCheck = false;
	private System.Collections.IEnumerator checker = null;

	// Update is called once per frame.
	private void Update()
	{
		// Advances the watch one step per frame. Once the watch ends with playCheck false, BGM
		// returns to the 0.7 factor and the watch is dropped.
		if (checker != null &&
			!checker.MoveNext() && !playCheck)
		{
			AudioManager.SetVolume_atVoicePlaying (false);
			checker = null;
		}
	}
	/// <summary>
	/// ボイス再生後音量調整のチェッカー
	/// </summary>
	public void VoiceCheck()
	{
		// Ducks BGM at once and starts watching the voice source.
		playCheck = true;
		AudioManager.SetVolume_atVoicePlaying (true);
		checker = Check_PlayVoice ();
	}

	/// <summary>
	/// ジングル再生後音量調整のチェッカー
	/// </summary>
	public void SECheck()
	{
		playCheck = true;
		AudioManager.SetVolume_atVoicePlaying (true);
		checker = Check_PlaySe ();
	}

	/// <summary>
	/// 音声の再生終了検出
	/// </summary>
	private System.Collections.IEnumerator Check_PlayVoice()
	{
		// 音声の再生開始完了チェックの遅延
		float waitEnd = Time.time + 0.1f;
		while (Time.time < waitEnd)
		{
			yield return null;
		}

		// Polls each frame until IsPlayVoice reports that the voice is no longer playing.
		while (playCheck)
		{
			playCheck = AudioManager.IsPlayVoice ();
			yield return null;
		}
	}

	/// <summary>
	/// jingルの再生終了検出
	/// </summary>
	private System.Collections.IEnumerator Check_PlaySe()
	{
		// SEの再生開始完了チェックの遅延
		float waitEnd = Time.time + 0.1f;
		while (Time.time < waitEnd)
		{
			yield return null;
		}

		// Same polling as the voice watch, but against IsPlaySE, so any SE still playing keeps BGM
		// ducked.
		while (playCheck)
		{
			playCheck = AudioManager.IsPlaySE ();
			yield return null;
		}
	}
}
