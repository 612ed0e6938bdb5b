/*
 * Indexes skin master rows by id and derives colour-variant material names and materials from a
 * colour code. SetEntity and SetAnimalEntity each replace the contents of datas and the inherited
 * index. The colour helpers rename a material by swapping the trailing colour code for a new one.
 * They then look the new name up in the inherited loadedStrage.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkinDataIndex : MasterDataIndex
{
	/// <summary>
	/// Tags that GetColorNames searches for in material names. The member name, underscore
	/// included, is the text that is matched.
	/// </summary>
	public enum colorType {
		_s,
		_c,
	}
	
	/* 全てのスキンデータを格納する */
	public List<SkinData> datas = new List<SkinData>();
	
	/* コンストラクタ */
	public SkinDataIndex()
		:base()
	{
	}
	
	/* 対象のデータを取得する */
	public SkinData GetData(long id)
	{
		// Uses the decimal text of id as the key.
		return this.GetData(id.ToString());
	}
	
	/* 対象のデータを取得する */
	public SkinData GetData(string modelName)
	{
		SkinData data = null;
		if(this.index.ContainsKey(modelName))
		{
			int ind = this.index[modelName];
			// Returns null for unknown names and for positions outside datas.
			if(ind < this.datas.Count)
			{
				data = this.datas[ind];
			}
		}
		return data;
	}

	
	/* 対象マテリアルから対象のデータを取得する */
	public List<string> GetColorNames(Material[] inMaterials, string colorCode, colorType colorType)
	{
		List<string> ret = new List<string>();
		// Returns an empty list when datas or inMaterials is null or colorCode is empty.
		if(null == datas || null == inMaterials || string.IsNullOrEmpty(colorCode)){ return ret; }
		
		int iMax = inMaterials.Length;
		int cCodeMax = colorCode.Length;
		for(int ii=0;  ii<iMax; ii++)
		{
			if(null == inMaterials[ii]){continue;}
			
			// Unity appends " (Instance)" to the names of runtime material copies, so stripping it
			// gives the asset name.
			string thisColorCode = inMaterials[ii].name.Replace(" (Instance)", string.Empty);
			string tmp = thisColorCode;
			// Materials whose name lacks the tag are left out of the result.
			if(tmp.Contains(colorType.ToString()))
			{
				// Replaces the last colorCode.Length characters with colorCode. Example: the name
				// "body_s01" with code "02" gives "body_s02".
				ret.Add(thisColorCode.Substring(0, thisColorCode.Length - cCodeMax) + colorCode);
			}
		}
		return ret;
	}
	
	/* マテリアル名のカラーコードを置き換えた名前を返す */
	public string GetColorName(Material material, string colorCode)
	{
		// Renames a single material the way GetColorNames does, but without stripping "
		// (Instance)" or checking a tag. The material name must be at least as long as colorCode.
		int cCodeMax = colorCode.Length;
		
		string mName = material.name.Substring(material.name.Length - cCodeMax, cCodeMax);
		return material.name.Substring(0, material.name.Length - cCodeMax) + colorCode;
	}
	
	/* 対象マテリアルから対象のデータを取得する */
	public UnityEngine.Material[] GetColorDatasToCode(Material[] inMaterials, string colorCode)
	{
		//戻り値
		UnityEngine.Material[] ret = inMaterials;
		// On null datas, null inMaterials or an empty colorCode, the input array itself is
		// returned.
		if(null == datas || null == inMaterials || string.IsNullOrEmpty(colorCode)){ return ret; }
		
		List<UnityEngine.Material> list = new List<UnityEngine.Material>();
		int iMax = inMaterials.Length;
		int cCodeMax = colorCode.Length;
		
		for(int ii=0;  ii<iMax; ii++)
		{
			if(null == inMaterials[ii]){continue;}
			
			
			string thisColorCode = inMaterials[ii].name.Replace(" (Instance)", string.Empty);
			// Only the first character of the name's code is compared with the first character of
			// colorCode. When they match and the renamed material is loaded, that loaded material
			// replaces the input.
			if(thisColorCode.Substring(thisColorCode.Length - cCodeMax, 1).Equals(colorCode.Substring(0,1)))
			{
				thisColorCode = thisColorCode.Substring(0, thisColorCode.Length - cCodeMax) + colorCode;
				if(this.loadedStrage.ContainsKey(thisColorCode))
				{
					UnityEngine.Material mat = (Material)this.loadedStrage[thisColorCode];
					// Materials using Diffuse, the internal error shader or the unlit shader are
					// switched to the shader named by CATUOT_SHADER_NAME. This applies both to
					// loaded replacements and to inputs kept as they are.
					if (mat.shader.name.Equals("Diffuse")
						|| mat.shader.name.Equals("Hidden/InternalErrorShader")
						|| mat.shader.name.Equals(AvatarDataUtil.Instance.UNLIT_SHADER_NAME))
					{
						mat.shader = Shader.Find(AvatarDataUtil.Instance.CATUOT_SHADER_NAME);
					}
					list.Add(mat);
					continue;
				}
			}
			if(inMaterials[ii].shader.name.Equals("Diffuse")
				|| inMaterials[ii].shader.name.Equals("Hidden/InternalErrorShader")
				|| inMaterials[ii].shader.name.Equals(AvatarDataUtil.Instance.UNLIT_SHADER_NAME))
			{
				inMaterials[ii].shader = Shader.Find(AvatarDataUtil.Instance.CATUOT_SHADER_NAME);
			}
			// Null inputs are dropped, so the result can be shorter than inMaterials.
			list.Add(inMaterials[ii]);
		}
		ret = list.ToArray();
		return ret;
	}
	/* 対象マテリアルから対象のデータを取得する */
	public UnityEngine.Material[] GetColorDatasToCode(List<string> inMaterials)
	{
		// Names not found in loadedStrage are skipped without notice.
		List<UnityEngine.Material> list = new List<UnityEngine.Material>();
		for(int ii = 0, iMax = inMaterials.Count; ii<iMax; ii++)
		{
			if(this.loadedStrage.ContainsKey(inMaterials[ii]))
			{
				list.Add((Material)this.loadedStrage[inMaterials[ii]]);
			}
		}
		return list.ToArray();
	}
	
	public void SetEntity(List<Entity_SkinData.Param> inList)
	{
		int count = inList.Count;
		this.datas.Clear();
		this.index.Clear();
		
		for(int i=0; i<count; ++i)
		{
			// The "end" row is skipped; index records the entry's position in datas.
			if("end" == inList[i].id){continue;}
			
			SkinData data = new SkinData();
			data.id = inList[i].id;
			data.baseModelType = inList[i].partType;
			data.name = inList[i].name;
			data.colorVariations = new List<string>();
			// The colour list is split on commas without trimming, so doubled commas produce empty
			// entries.
			data.colorVariations.AddRange(inList[i].colorVariations.Split(','));
			this.datas.Add(data);
			// A repeated id points to the later row. The earlier row stays in datas but can no
			// longer be reached by id.
			this.index[data.id] = this.datas.Count - 1;
		}
	}
	
	/// <summary>
	/// Same as SetEntity, but for animal skin rows. Calling either method discards whatever the
	/// other one loaded.
	/// </summary>
	public void SetAnimalEntity(List<Entity_AnimalSkinData.Param> inList)
	{
		int count = inList.Count;
		this.datas.Clear();
		this.index.Clear();
		
		for(int i=0; i<count; ++i)
		{
			if("end" == inList[i].id){continue;}
			
			SkinData data = new SkinData();
			data.id = inList[i].id;
			data.baseModelType = inList[i].partType;
			data.name = inList[i].name;
			data.colorVariations = new List<string>();
			data.colorVariations.AddRange(inList[i].colorVariations.Split(','));
			this.datas.Add(data);
			this.index[data.id] = this.datas.Count - 1;
		}
	}
}
