/*
 * Serializable data records for avatar parts, colours, clothes, part slots and parties, mostly
 * plain public fields. Only ClothesData has behaviour. Its copy constructor merges a template with
 * an NR_parts_mst_character_armor entry. Its Init fills a bare record from such an entry, setting
 * only the id, body type and slot.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class HairModelData
{
	public string id;
	public string baseModelType;
	public string name;

	public string modelName;
	public string dataPath;
}

[System.Serializable]
public class FaceData
{
	public string id;
	public string baseModelType;
	public string partType;
	public string name;

	public string texturePath;

	public List<string> colorVariations;
}

[System.Serializable]
public class SkinData
{
	public string id;
	public string baseModelType;
	public string name;

	public List<string> colorVariations;
}

[System.Serializable]
public class AvatarColorData
{
	public string colorDataName;
	public string colorCode;
	public string baseModelType;
	public string meshType;
	public string colorType;
	public string materialPath;
}

[System.Serializable]
public class ClothesData
{
	public string id;
	public string baseModelType;
	public int slotData;
	public string setData;
	public string clothesSetNo;
	public string clothesId;
	public string modelName;
	public string[] parts;
	public string colorCode;
	public NR_parts_mst_character_armor param;

	public ClothesData()
	{

	}
	/// <summary>
	/// Copies every field except id and colorCode from inData. Those two come from inParam. The
	/// parts array is shared by reference with inData, not cloned, so changing an element changes
	/// both records.
	/// </summary>
	public ClothesData( ClothesData inData, NR_parts_mst_character_armor inParam )
	{
		this.baseModelType = inData.baseModelType;
		this.slotData = inData.slotData;
		this.setData = inData.setData;
		this.clothesSetNo = inData.clothesSetNo;
		this.clothesId = inData.clothesId;
		this.modelName = inData.modelName;
		this.parts = inData.parts;
		// The numeric color is cast to the CLOTH_COLOR_CODE enum and turned into its member name.
		// A value with no matching member becomes its digits as text.
		this.colorCode = ((AvatarDataUtil.CLOTH_COLOR_CODE)inParam.color).ToString();
		this.param = inParam;
		this.id = inParam.character_armor_id;
	}
	/// <summary>
	/// Only id, baseModelType and slotData come from the inputs. setData becomes "X", the strings
	/// become empty and parts becomes null. colorCode and param keep whatever they held before.
	/// </summary>
	public void Init( NR_parts_mst_character_armor inParam,  string bodyType)
	{
		this.id = inParam.character_armor_id;
		this.baseModelType		= bodyType;
		this.slotData			= inParam.type;
		this.setData			= "X";
		this.clothesSetNo		= string.Empty;
		this.clothesId			= string.Empty;
		this.modelName			= string.Empty;
		this.parts				= null;
	}
}

[System.Serializable]
public class ClothesModelData
{
	public int clothesType;
	public string clothesModelId;
	public string modelName;
	public string dataPath;
	public string slotData;
}

[System.Serializable]
public class PartSlotData
{
	public string id;
	public string partType;
	public string joinPath;
	public string slotData;
	public string slotNo;
}

public class PartData
{
	public string id;
	public string partType;
	public string modelName;
	public NR_parts_mst_tank_slot joinVariations;
	public bool colorFlg;

	public NR_Base param;
}

[System.Serializable]
public class PartyData
{
	public string				partyId;
	public string				partyName;
	public bool					helperFlg;
	public Dictionary<int,string>	partyMembers;
	public Dictionary<int,string>	partyRideTanks;
}
