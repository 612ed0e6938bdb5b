/*
 * Indexes hair rows by model name. The numeric lookups build that name from a body type name
 * followed by the HIR_TYPE_CODE member name for the hair number. GetData(string) resolves the
 * name, GetDatasOfType filters rows by base model type, and SetEntity replaces all rows and the
 * index.
 */
using UnityEngine;
using System.Collections.Generic;

public class HairDataIndex : MasterDataIndex
{
  public List<HairModelData> datas = new List<HairModelData>();

  public HairModelData GetData(int id, int type){
    string st_type = ((MLConstantEnum.AVATAR_BODY_TYPE)type).ToString();
    // An id that is not a defined HIR_TYPE_CODE value becomes its digits as text inside the key.
    string st_partType = ((AvatarDataUtil.HIR_TYPE_CODE)id).ToString();
    string hairId = st_type + st_partType;
    return GetData(hairId);
  }
  
  public HairModelData GetData(long id, string type)
  {
    // The long is cast to int before the enum lookup, so values outside the int range wrap.
    string st_part = ((AvatarDataUtil.HIR_TYPE_CODE)((int)id)).ToString();
    string hairId = type + st_part;
    return GetData(hairId);
  }

  public HairModelData GetData(string modelName)
  {
    HairModelData data = null;
    if(index.ContainsKey(modelName)) {
      int tableIndex = index[ modelName ];
      if(tableIndex <= datas.Count) {
        data = datas[ tableIndex ];
      }
    }
    return data;
  }

  /// <summary>
  /// Drops the first two characters and parses the rest as an int. Returns 0 when that fails, and
  /// throws for a string shorter than two characters.
  /// </summary>
  public int GetId(string st_id){
    int id = 0;
    string decodeStr = st_id.Remove(0, 2);
    int.TryParse(decodeStr, out id);
    return id;
  }

  public List<HairModelData> GetDatasOfType(string baseModelType){
    List<HairModelData> list = new List<HairModelData>();
    if(datas != null){
      int max = datas.Count;
      for(int i = 0; i < max; i++){
        if(datas[i] == null){
          continue;
        }
        if(baseModelType.Equals(datas[i].baseModelType)){
          list.Add(datas[i]);
        }
      }
    }
    return list;
  }

  public void SetEntity(List<Entity_HairData.Param> inList)
  {
    int leng = inList.Count;

    datas.Clear();
    index.Clear();

    for(int i = 0; i < leng; i++) {

      HairModelData d = new HairModelData();


      d.id = inList[i].id;
      d.baseModelType = inList[i].baseModelType;
      d.name = inList[i].name;
      d.modelName = inList[i].modelName;
      d.dataPath = inList[i].dataPath;

      datas.Add(d);
      // Keyed by modelName rather than id, so GetData(string) expects a model name; a repeated
      // name keeps the later row.
      index[ d.modelName ] = i;
    }

  }
}
