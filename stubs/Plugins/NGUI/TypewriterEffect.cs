// Stand-in for the NGUI UI plug-in (TypewriterEffect, with this project's per-offset delays): the plug-in can't be had here; reveals the label's text a character at a time over time and fires onFinished at the end.
using System.Collections.Generic;
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public static TypewriterEffect current;

	public int charsPerSecond = 20;
	public float fadeInTime = 0f;
	public float delayOnPeriod = 0f;
	public float delayOnNewLine = 0f;
	public UIScrollView scrollView;
	public bool keepFullDimensions = false;
	public List<NGUIEventDelegate> onFinished = new List<NGUIEventDelegate>();

	// Project additions: with bDelayInTyping, the pauses come from these offset lists (half = delayOnPeriodHalf, full = delayOnPeriod) instead of punctuation.
	public bool bDelayInTyping = false;
	public float delayOnPeriodHalf = 0f;
	public List<int> halfDelayOffsetList;
	public List<int> fullDelayOffSetList;

	[System.NonSerialized] UILabel mLabel;
	[System.NonSerialized] string mFullText = "";
	[System.NonSerialized] int mCurrentOffset = 0;
	[System.NonSerialized] float mTime = 0f;
	[System.NonSerialized] float mNextChar = 0f;
	[System.NonSerialized] bool mReset = true;
	[System.NonSerialized] bool mActive = false;

	public bool isActive { get { return mActive; } }

	// Index into the full text of the next character to show (all shown = text length).
	public int currentOffset { get { return mCurrentOffset; } }

	// Starts again on whatever the label holds now.
	public void ResetToBeginning()
	{
		Finish();
		mReset = true;
		mActive = true;
		mTime = 0f;
		mNextChar = 0f;
		mCurrentOffset = 0;
		Update();
	}

	// Puts text on the label and types it from the start; the previous text is dropped without onFinished.
	public void ResetToWriter(string text)
	{
		if (mLabel == null) mLabel = GetComponent<UILabel>();
		mFullText = text ?? "";
		mReset = false;
		mActive = true;
		mTime = 0f;
		mNextChar = 0f;
		mCurrentOffset = 0;
		if (mLabel != null) mLabel.text = "";
		Update();
	}

	// Stops typing and forgets the text, the offset and the delay lists, without onFinished.
	public void ForceRset()
	{
		mActive = false;
		mReset = true;
		mFullText = "";
		mCurrentOffset = 0;
		mTime = 0f;
		mNextChar = 0f;
		halfDelayOffsetList = null;
		fullDelayOffSetList = null;
	}

	// Shows the whole text at once and fires onFinished.
	public void Finish()
	{
		if (!mActive) return;
		mActive = false;
		if (!mReset)
		{
			mCurrentOffset = mFullText.Length;
			if (mLabel != null) mLabel.text = mFullText;
		}
		FireFinished();
	}

	void FireFinished()
	{
		TypewriterEffect before = current;
		current = this;
		try
		{
			NGUIEventDelegate.Execute(onFinished);
		}
		finally
		{
			current = before;
		}
	}

	protected virtual void OnEnable()
	{
		mReset = true;
		mActive = true;
	}

	protected virtual void OnDisable() { Finish(); }

	protected virtual void Update()
	{
		if (!mActive) return;

		if (mReset)
		{
			mCurrentOffset = 0;
			mReset = false;
			mTime = 0f;
			mNextChar = 0f;
			mLabel = GetComponent<UILabel>();
			mFullText = mLabel != null ? mLabel.text : "";
			if (mLabel != null) mLabel.text = "";
		}
		else mTime += Time.unscaledDeltaTime;

		bool encoding = mLabel == null || mLabel.supportEncoding;
		bool changed = false;
		while (mCurrentOffset < mFullText.Length && mNextChar <= mTime)
		{
			int last = mCurrentOffset;
			if (encoding)
			{
				int n;
				while (mCurrentOffset < mFullText.Length && (n = NGUIText.ParseSymbol(mFullText, mCurrentOffset)) > 0) mCurrentOffset += n;
				last = mCurrentOffset;
			}
			if (mCurrentOffset >= mFullText.Length) break;
			++mCurrentOffset;
			changed = true;

			float delay = charsPerSecond > 0 ? 1f / charsPerSecond : 0f;
			char c = mFullText[last];
			if (bDelayInTyping)
			{
				if (halfDelayOffsetList != null && halfDelayOffsetList.Contains(mCurrentOffset)) delay += delayOnPeriodHalf;
				if (fullDelayOffSetList != null && fullDelayOffSetList.Contains(mCurrentOffset)) delay += delayOnPeriod;
			}
			else if (c == '\n') delay += delayOnNewLine;
			else if (c == '.' || c == '!' || c == '?' || c == '\u3002' || c == '\uff01' || c == '\uff1f')
			{
				if (mCurrentOffset == mFullText.Length || mFullText[mCurrentOffset] <= ' ' || c > 0x2000) delay += delayOnPeriod;
			}
			mNextChar += delay;
		}

		// symbols right after the last character show with it
		if (encoding)
		{
			int n;
			while (mCurrentOffset < mFullText.Length && (n = NGUIText.ParseSymbol(mFullText, mCurrentOffset)) > 0)
			{
				mCurrentOffset += n;
				changed = true;
			}
		}

		if (changed && mLabel != null) mLabel.text = mFullText.Substring(0, mCurrentOffset);

		if (mCurrentOffset >= mFullText.Length)
		{
			mActive = false;
			if (mLabel != null) mLabel.text = mFullText;
			FireFinished();
		}
	}
}
