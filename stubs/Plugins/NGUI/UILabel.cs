// Stand-in for the NGUI UI plug-in (UILabel): the plug-in can't be had here; keeps text and fit settings, wraps and measures plainly by character counts; draws nothing.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
	public enum Crispness { Never, OnDesktop, Always }

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] int mMaxLineCount = 0;
	[SerializeField] bool mEncoding = true;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] Vector2 mEffectDistance = Vector2.one;
	[SerializeField] bool mApplyGradient = false;
	[SerializeField] Color mGradientTop = Color.white;
	[SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);
	[SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
	[SerializeField] int mSpacingX = 0;
	[SerializeField] int mSpacingY = 0;
	/// <summary>
	/// Kept but never read here; NGUI's UILabel uses it when shrinking text of a dynamic font.
	/// </summary>
	public Crispness keepCrispWhenShrunk = Crispness.OnDesktop;

	[System.NonSerialized] string mProcessedText;
	[System.NonSerialized] Vector2 mPrintedSize;
	[System.NonSerialized] int mFinalFontSize;
	[System.NonSerialized] bool mShouldProcess = true;
	[System.NonSerialized] bool mProcessing;

	public string text
	{
		get { return mText; }
		set
		{
			if (mText == value) return;
			mText = value ?? "";
			mShouldProcess = true;
			ProcessText();
			MarkAsChanged();
		}
	}

	public string processedText
	{
		get
		{
			if (mShouldProcess) ProcessText();
			return mProcessedText;
		}
	}

	public Vector2 printedSize
	{
		get
		{
			if (mShouldProcess) ProcessText();
			return mPrintedSize;
		}
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { value = Mathf.Clamp(value, 0, 256); if (mFontSize != value) { mFontSize = value; MarkAndProcess(); } }
	}

	public int finalFontSize
	{
		get
		{
			if (mShouldProcess) ProcessText();
			return mFinalFontSize;
		}
	}

	public Overflow overflowMethod
	{
		get { return mOverflow; }
		set { if (mOverflow != value) { mOverflow = value; MarkAndProcess(); } }
	}

	public int maxLineCount
	{
		get { return mMaxLineCount; }
		set { if (mMaxLineCount != value) { mMaxLineCount = Mathf.Max(value, 0); MarkAndProcess(); } }
	}

	public bool multiLine
	{
		get { return mMaxLineCount != 1; }
		set { if ((mMaxLineCount != 1) != value) { mMaxLineCount = value ? 0 : 1; MarkAndProcess(); } }
	}

	public bool supportEncoding
	{
		get { return mEncoding; }
		set { if (mEncoding != value) { mEncoding = value; MarkAndProcess(); } }
	}

	public Effect effectStyle
	{
		get { return mEffectStyle; }
		set { if (mEffectStyle != value) { mEffectStyle = value; MarkAsChanged(); } }
	}

	public Color effectColor
	{
		get { return mEffectColor; }
		set { if (mEffectColor != value) { mEffectColor = value; MarkAsChanged(); } }
	}

	public Vector2 effectDistance
	{
		get { return mEffectDistance; }
		set { if (mEffectDistance != value) { mEffectDistance = value; MarkAsChanged(); } }
	}

	public bool applyGradient
	{
		get { return mApplyGradient; }
		set { if (mApplyGradient != value) { mApplyGradient = value; MarkAsChanged(); } }
	}

	public Color gradientTop
	{
		get { return mGradientTop; }
		set { if (mGradientTop != value) { mGradientTop = value; MarkAsChanged(); } }
	}

	public Color gradientBottom
	{
		get { return mGradientBottom; }
		set { if (mGradientBottom != value) { mGradientBottom = value; MarkAsChanged(); } }
	}

	public NGUIText.Alignment alignment
	{
		get { return mAlignment; }
		set { if (mAlignment != value) { mAlignment = value; MarkAsChanged(); } }
	}

	public int spacingX
	{
		get { return mSpacingX; }
		set { if (mSpacingX != value) { mSpacingX = value; MarkAndProcess(); } }
	}

	public int spacingY
	{
		get { return mSpacingY; }
		set { if (mSpacingY != value) { mSpacingY = value; MarkAndProcess(); } }
	}

	void MarkAndProcess()
	{
		mShouldProcess = true;
		ProcessText();
		MarkAsChanged();
	}

	public override void MarkAsChanged()
	{
		base.MarkAsChanged();
		if (!mProcessing) mShouldProcess = true;
	}

	// Wraps the text into the widget (one glyph = fontSize wide and high) and resizes the widget as the overflow method says.
	public void ProcessText()
	{
		// Runs with no font at all; NGUI's UILabel returns without processing when it has no valid
		// font.
		if (mProcessing) return;
		mProcessing = true;
		try
		{
			string src = mText ?? "";
			int maxLines = mMaxLineCount;
			int fs = Mathf.Max(mFontSize, 1);
			string final;
			if (mOverflow == Overflow.ResizeFreely)
			{
				NGUIText.WrapText(src, 0, maxLines, out final);
				mFinalFontSize = fs;
			}
			else
			{
				final = Wrap(src, fs, maxLines, mOverflow == Overflow.ClampContent);
				if (mOverflow == Overflow.ShrinkContent)
				{
					// shrink until the wrapped text fits the height
					while (fs > 1 && !Fits(src, fs, maxLines)) --fs;
					final = Wrap(src, fs, maxLines, false);
				}
				mFinalFontSize = fs;
			}
			mProcessedText = final;
			mPrintedSize = NGUIText.CalculatePrintedSize(mEncoding ? NGUIText.StripSymbols(final) : final, mFinalFontSize, mSpacingX, mSpacingY);
			if (mOverflow == Overflow.ResizeFreely)
			{
				mWidth = Mathf.Max(Mathf.CeilToInt(mPrintedSize.x), minWidth);
				mHeight = Mathf.Max(Mathf.CeilToInt(mPrintedSize.y), minHeight);
			}
			else if (mOverflow == Overflow.ResizeHeight)
			{
				mHeight = Mathf.Max(Mathf.CeilToInt(mPrintedSize.y), minHeight);
			}
			mShouldProcess = false;
		}
		finally
		{
			mProcessing = false;
		}
	}

	/// <summary>
	/// Every glyph counts as fs wide plus spacingX, so a 100-wide label at size 16 with no spacing
	/// takes 100 / 16 = 6 characters a line; NGUI's UILabel measures real glyph widths from the
	/// font, so line breaks and shrink sizes here differ from the game's.
	/// </summary>
	int LineChars(int fs) { return Mathf.Max(1, (mWidth + mSpacingX) / Mathf.Max(1, fs + mSpacingX)); }

	int LinesThatFit(int fs) { return Mathf.Max(1, (mHeight + mSpacingY) / Mathf.Max(1, fs + mSpacingY)); }

	string Wrap(string src, int fs, int maxLines, bool clampToHeight)
	{
		int lines = maxLines;
		if (clampToHeight)
		{
			int fit = LinesThatFit(fs);
			lines = lines > 0 ? Mathf.Min(lines, fit) : fit;
		}
		string final;
		NGUIText.WrapText(src, LineChars(fs), lines, out final);
		return final;
	}

	bool Fits(string src, int fs, int maxLines)
	{
		int fit = LinesThatFit(fs);
		int lines = maxLines > 0 ? Mathf.Min(maxLines, fit) : fit;
		string dummy;
		return NGUIText.WrapText(src, LineChars(fs), lines, out dummy);
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mOverflow == Overflow.ResizeFreely) ProcessText();
	}

	public void AssumeNaturalSize()
	{
		Vector2 size = NGUIText.CalculatePrintedSize(mEncoding ? NGUIText.StripSymbols(mText) : mText, mFontSize, mSpacingX, mSpacingY);
		mWidth = Mathf.Max(Mathf.CeilToInt(size.x), minWidth);
		mHeight = Mathf.Max(Mathf.CeilToInt(size.y), minHeight);
		MarkAndProcess();
	}
}
