/*
 * Indexes face rows by id, where an id is a body type name followed by a two-digit number. The
 * GetData overloads that take a number build that id, so 5 with type "AB" gives "AB05". GetId
 * reverses this by dropping the first two characters. GetFaceDatasOfType filters rows by base
 * model type, and SetEntity replaces all rows and the index.
 */
using UnityEngine;
using System.Collections.Generic;

public class FaceDataIndex : MasterDataIndex
{
  public List<FaceData> datas = new List<FaceData>();
  
  public FaceData GetData(int id, int type)
  {
    string idStr = id.ToString();
    // Only single digits are padded; 123 stays "123".
    if(10 > id) {
      idStr = "0" + idStr;
    }
    string st_type = ((MLConstantEnum.AVATAR_BODY_TYPE)type).ToString();
    string faceId = st_type + idStr;
    return GetData(faceId);
  }

  public FaceData GetData(int id, string type)
  {
    string idStr = id.ToString();
    if(10 > id) {
      idStr = "0" + idStr;
    }
    string faceId = type + idStr;
    return GetData(faceId);
  }

  /// <summary>
  /// Assumes a two-character prefix: "AB05" gives 5, and a remainder that does not parse gives 0. A
  /// string shorter than two characters throws.
  /// </summary>
  public int GetId(string st_id){
    int id = 0;
    string decodeStr = st_id.Remove(0, 2);
    int.TryParse(decodeStr, out id);
    return id;
  }

  /// <summary>
  /// Returns null for an unknown id.
  /// </summary>
  public FaceData GetData(string faceId)
  {
    FaceData data = null;
    if(index.ContainsKey(faceId)) {
      int tableIndex = index[ faceId ];
      if(tableIndex <= datas.Count) {
        data = datas[ tableIndex ];
      }
    }
    return data;
  }

  public List<FaceData> GetFaceDatasOfType(string baseModelType){
    List<FaceData> list = new List<FaceData>();
    if(datas != null){
      int max = datas.Count;
      for(int i = 0; i < max; i++){
        if(datas[i] == null){
          continue;
        }
        // baseModelType must be non-null because Equals is called on it; rows whose own type is
        // null never match.
        if(baseModelType.Equals(datas[i].baseModelType)){
          list.Add(datas[i]);
        }
      }
    }
    return list;
  }

  public void SetEntity(List<Entity_faceData.Param> inList)
  {
    int leng = inList.Count;

    datas.Clear();
    index.Clear();

    for(int i = 0; i < leng; i++) {

      FaceData d = new FaceData();

      d.id = inList[i].id;
      d.baseModelType = inList[i].baseModelType;
      d.name = inList[i].name;
      d.partType = inList[i].partType;
      d.texturePath = inList[i].colorType;

      d.colorVariations = new List<string>();
      // Splits on commas, so "a,b" gives two entries and an empty string gives one empty entry.
      d.colorVariations.AddRange(inList[i].colorVariations.Split(','));

      datas.Add(d);
      index[ d.id ] = i;
    }

  }
}
