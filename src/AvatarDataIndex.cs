/*
 * Keeps avatar entries in a ScriptableObject, keyed by id, and tears them down when they are
 * deleted. Save stores an entry. DeleteData clears that entry's clothes and accessory
 * dictionaries, destroys its base model and model GameObjects, removes it from the dictionary and
 * deletes the local file named "Avatar" plus the id. DeleteAllData first asks the shared util to
 * load all user data and then deletes every key.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AvatarDataIndex : ScriptableObject
{
  public Dictionary<string, AvatarModelData> avatars
    = new Dictionary<string, AvatarModelData>();

  // データキャッシュ.
  AvatarDataUtil util = null;

  /// <summary>
  /// Uses indexer assignment, so a repeated id overwrites the earlier entry instead of throwing.
  /// </summary>
  public void Save(string id, AvatarModelData data)
  {
    avatars[ id ] = data;
  }

  /// <summary>
  /// Returns false when the id is absent or when any teardown step throws. Returns true once the
  /// entry is removed and the file delete has been called.
  /// </summary>
  public bool DeleteData(string id)
  {
    if(null == util) {
      util = AvatarDataUtil.Instance;
    }

    bool ret = false;
    if(avatars.ContainsKey(id)) {
      try {
        if(null != avatars[id].modelData) {
          if(null != avatars[id].modelData.clothesDataList) {
            avatars[id].modelData.clothesDataList.Clear();
            avatars[id].modelData.clothesDataList = null;
          }
		      if(null != avatars[id].modelData.accDataList){
			      avatars[id].modelData.accDataList.Clear();
			      avatars[id].modelData.accDataList = null;
		      }

          if(null != avatars[id].modelData.baseModel) {
            UnityEngine.Object.Destroy(avatars[id].modelData.baseModel);
          }

          avatars[id].modelData = null;
        }

        if(null != avatars[id].model) {
          UnityEngine.Object.Destroy(avatars[id].model);
        }

        avatars.Remove(id);
        // アバター削除.
        LocalFileManager.Delete("Avatar" + id);
        ret = true;
      } catch {
        ret = false;
      }
    } else {
      return false;
    }
    return ret;
  }

  public void DeleteAllData()
  {

    if(null == util) {
      util = AvatarDataUtil.Instance;
    }

    util.LoadAllUserData();
    // The keys are copied first because DeleteData removes entries, and changing a dictionary
    // while enumerating its Keys would throw.
    List<string> avaters = new List<string>(avatars.Keys);
    foreach(string id in avaters){
      DeleteData(id);
    }
  }
}
