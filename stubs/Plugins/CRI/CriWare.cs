// Stand-in for the CRI ADX2 (Atom) audio and Sofdec (Mana) movie middleware: keeps state only (cue sheets added/removed, play/stop status, volume); no sound or movie data is read, so every cue and movie is silent and ends at once.
using System.Collections.Generic;
using UnityEngine;

public static class CriAtomEx
{
	public struct CueInfo
	{
		public string name;
	}
}

/// <summary>The cue bank of a cue sheet. Its data can't be read here: every cue name is answered as a silent cue.</summary>
public class CriAtomExAcb
{
	public bool GetCueInfo(string cueName, out CriAtomEx.CueInfo info)
	{
		info = new CriAtomEx.CueInfo();
		if (string.IsNullOrEmpty(cueName)) return false;
		info.name = cueName;
		return true;
	}
}

/// <summary>The player behind a source: keeps its settings.</summary>
public class CriAtomExPlayer
{
	public float envelopeReleaseTime;

	public void SetEnvelopeReleaseTime(float time) { envelopeReleaseTime = time; }
}

public class CriAtomCueSheet
{
	public string name;
	public string acbFile;
	public string awbFile;
	public CriAtomExAcb acb;
}

/// <summary>The Atom library component: holds the cue sheets by name.</summary>
public class CriAtom : MonoBehaviour
{
	public string acfFile;

	static readonly Dictionary<string, CriAtomCueSheet> cueSheets = new Dictionary<string, CriAtomCueSheet>();

	/// <summary>Adds the sheet (or returns the one already added under that name).</summary>
	public static CriAtomCueSheet AddCueSheet(string name, string acbFile, string awbFile)
	{
		CriAtomCueSheet sheet;
		if (name == null) name = string.Empty;
		if (cueSheets.TryGetValue(name, out sheet)) return sheet;
		sheet = new CriAtomCueSheet();
		sheet.name = name;
		sheet.acbFile = acbFile;
		sheet.awbFile = awbFile;
		sheet.acb = new CriAtomExAcb();
		cueSheets[name] = sheet;
		return sheet;
	}

	public static CriAtomCueSheet GetCueSheet(string name)
	{
		CriAtomCueSheet sheet;
		return name != null && cueSheets.TryGetValue(name, out sheet) ? sheet : null;
	}

	public static void RemoveCueSheet(string name)
	{
		if (name != null) cueSheets.Remove(name);
	}
}

/// <summary>A sound source: Play starts the named cue; the cue is silent, so a one-shot reaches PlayEnd on the next frame, a looped one plays until Stop.</summary>
public class CriAtomSource : MonoBehaviour
{
	public enum Status { Stop, Prep, Playing, PlayEnd, Error }

	public string cueName;
	public string cueSheet;
	public float volume = 1f;
	public bool loop;
	public long startTime;

	Status current = Status.Stop;
	bool paused;
	int playFrame = -1;

	readonly CriAtomExPlayer exPlayer = new CriAtomExPlayer();

	public CriAtomExPlayer player { get { return exPlayer; } }

	public Status status { get { return current; } }

	/// <summary>Playing position in ms (the cue has no length: the start time while playing, 0 otherwise).</summary>
	public long time { get { return current == Status.Playing ? startTime : 0; } }

	public void Play()
	{
		current = Status.Playing;
		paused = false;
		playFrame = Time.frameCount;
	}

	public void Stop()
	{
		current = Status.Stop;
		paused = false;
	}

	public void Pause(bool sw) { paused = sw; }

	public bool IsPaused() { return paused; }

	void Update()
	{
		if (current == Status.Playing && !loop && !paused && Time.frameCount > playFrame) current = Status.PlayEnd;
	}
}

/// <summary>A movie player: starts on Start when playOnStart is set; the movie has no frames, so it reaches PlayEnd on the next frame.</summary>
public class CriManaPlayer : MonoBehaviour
{
	public enum Status { Stop, Prep, Ready, Playing, PlayEnd, Error }

	public string moviePath;
	public float volume = 1f;
	public bool loop;
	public bool playOnStart = true;

	Status current = Status.Stop;
	bool paused;
	int playFrame = -1;

	public Status status { get { return current; } }

	void Start()
	{
		if (playOnStart) Play();
	}

	public void Play()
	{
		current = Status.Playing;
		paused = false;
		playFrame = Time.frameCount;
	}

	public void Stop()
	{
		current = Status.Stop;
		paused = false;
	}

	public void Pause(bool sw) { paused = sw; }

	public bool IsPaused() { return paused; }

	void Update()
	{
		if (current == Status.Playing && !loop && !paused && Time.frameCount > playFrame) current = Status.PlayEnd;
	}
}

/// <summary>The library initializer component: keeps its settings.</summary>
public class CriWareInitializer : MonoBehaviour
{
	[System.Serializable]
	public class DecrypterConfig
	{
		public string authenticationFile = string.Empty;
	}

	public DecrypterConfig decrypterConfig = new DecrypterConfig();
}
