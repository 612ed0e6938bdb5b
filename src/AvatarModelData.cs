/*
 * AssembleAvatarParam fills assembly parameters from a CHARADATA_AI record and keeps that record
 * in userDataCache. AvatarModelData bundles one avatar's id, name, model object, photo, appearance
 * status, these parameters and the SummaryStatusParam used for calculation. The id overload
 * fetches the work status from AvatarDataUtil and forwards it to the record overload. The summary
 * overload fills the fields itself and takes max HP from MLMaxHpSp instead of calling the base
 * SetData.
 */
using UnityEngine;
using static Battle2AI.AIFightEngine;

[System.Serializable]
public class AssembleAvatarParam : AssembleParamBase
{
  public CHARADATA_AI userDataCache = null;

  public void SetData(long id)
  {
    CHARADATA_AI userData = AvatarDataUtil.Instance.GetWorkStatus(id);
    SetData(userData);
  }

  public void SetData(CHARADATA_AI userData)
  {
    userDataCache = userData;
    base.SetData(userData, false);
  }

  public void SetData(CHARADATA_AI userData, SummaryStatusParam i_SummaryStatusParam)
  {
    userDataCache = userData;
    // Passes isTank as false, so this overload always takes the character max HP branch.
    SetDataForSummary(userData, false, i_SummaryStatusParam);
  }

  /// <summary>
  /// When isTank is true, the max comes from GetMaxSp with the tank inputs. Otherwise it comes from
  /// GetMaxHp with the character, param, weapon, armor and skill inputs. In both cases hp starts
  /// equal to the max, and the nine combat stats are copied from cparam.
  /// </summary>
  public void SetDataForSummary(CHARADATA_AI userData, bool isTank, SummaryStatusParam i_SummaryStatusParam)
  {
    id = userData.id.ToString();
    level = userData.level;
    lp = userData.lp;

    if(isTank) {
      hp_max = MLMaxHpSp.GetMaxSp(MLMaxHpSp.MODE.CURRENT,
        i_SummaryStatusParam.UserTank,
        i_SummaryStatusParam.UserTankBase,
        i_SummaryStatusParam.UserTankParts);
    } else {
      hp_max = MLMaxHpSp.GetMaxHp(MLMaxHpSp.MODE.CURRENT,
        i_SummaryStatusParam.UserCharacter,
        i_SummaryStatusParam.UserParam,
        i_SummaryStatusParam.UserCaracterWeapon,
        i_SummaryStatusParam.UserCaracterArmor,
        i_SummaryStatusParam.UserCaracterSkill);
    }
    hp = hp_max;

    hit = userData.cparam.hit;
    offense = userData.cparam.offense;
    avoidance = userData.cparam.avoidance;
    defense = userData.cparam.defense;
    speed = userData.cparam.speed;
    perception = userData.cparam.perception;
    combat = userData.cparam.combat;
    operation = userData.cparam.operation;
    lucky = userData.cparam.lucky;
  }

}

[System.Serializable]
public class AvatarModelData
{
  public string id;
  public string name;
  public GameObject model;
  public Texture2D photo;

  public AvatarModelStatus modelData;

  public AssembleAvatarParam avatarParam;
  public Transform weaponJoint;

  // 計算用.
  public SummaryStatusParam summaryStatusParam;
}
