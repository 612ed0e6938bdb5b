/*
 * Serializable appearance state of one avatar: base model, hair, colors, face, photo bytes held as
 * a string, and int-keyed clothes and accessory dictionaries.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AvatarModelStatus
{
  public GameObject baseModel;
  public string baseModelType;
  public HairModelData hairData;
  public Color32 hairColor;
  public string skinColorCode;
  public FaceData faceData;
  public string photoBytes;

	public Dictionary<int, ClothesData> clothesDataList;
	public Dictionary<int, NR_parts_mst_character_armor> accDataList;

}
