// Stand-in for the NGUI UI plug-in (UITexture): the plug-in can't be had here; keeps texture, material and UV rectangle; draws nothing.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	[SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);
	[SerializeField] Texture mTexture;
	[SerializeField] Material mMat;
	[SerializeField] Shader mShader;

	public override Texture mainTexture
	{
		get
		{
			if (mTexture != null) return mTexture;
			return mMat != null ? mMat.mainTexture : null;
		}
		set
		{
			if (mTexture != value)
			{
				mTexture = value;
				MarkAsChanged();
			}
		}
	}

	public override Material material
	{
		get { return mMat; }
		set
		{
			if (mMat != value)
			{
				mMat = value;
				MarkAsChanged();
			}
		}
	}

	public override Shader shader
	{
		get
		{
			if (mMat != null) return mMat.shader;
			// Null when neither a material nor a shader is set; NGUI falls back to a default
			// shader.
			return mShader;
		}
		set
		{
			mShader = value;
			MarkAsChanged();
		}
	}

	public Rect uvRect
	{
		get { return mRect; }
		set
		{
			if (mRect != value)
			{
				mRect = value;
				MarkAsChanged();
			}
		}
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		Texture tex = mainTexture;
		if (tex == null) return;
		if (mType == Type.Simple || mType == Type.Filled)
		{
			int w = Mathf.RoundToInt(tex.width * mRect.width);
			int h = Mathf.RoundToInt(tex.height * mRect.height);
			if (w > 0) width = w;
			if (h > 0) height = h;
		}
	}
}
