// Stand-in for the NGUI UI plug-in (UIAtlas): the plug-in can't be had here; a material and a plain list of sprite records (art is a blank placeholder).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[SerializeField] Material material;
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
	public float pixelSize = 1f;

	public Material spriteMaterial
	{
		get { return material; }
		set { material = value; }
	}

	public Texture texture { get { return material != null ? material.mainTexture : null; } }

	public List<UISpriteData> spriteList
	{
		get { return mSprites; }
		set { mSprites = value ?? new List<UISpriteData>(); }
	}

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		for (int i = 0; i < mSprites.Count; ++i)
			if (mSprites[i] != null && mSprites[i].name == name) return mSprites[i];
		return null;
	}

	public BetterList<string> GetListOfSprites()
	{
		BetterList<string> list = new BetterList<string>();
		for (int i = 0; i < mSprites.Count; ++i) if (mSprites[i] != null) list.Add(mSprites[i].name);
		return list;
	}
}
