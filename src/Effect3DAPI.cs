/*
 * Static entry point that hides the battle effect manager behind a lazily created instance. The
 * first use of m_manager spawns it from a Resources prefab, and every effect lookup and every team
 * or monster effect setup goes through it. EeffectInit separately spawns an initialisation prefab
 * once per run.
 */
using UnityEngine;

/// <summary>
/// バトル演出用のエフェクト再生等を行う用
/// エフェクト用の実態について隠蔽
/// </summary>
public class Effect3DAPI 
{
    private static Battle2EffectManager _manager;
    /// <summary>
    /// 旗
    /// </summary>
    private static bool effectInit = false;

    /// <summary>
    /// エフェクト管理用インスタンス
    /// </summary>
    public static Battle2EffectManager m_manager
    {
        // The scene must contain an active object named StaticObject when the manager is first
        // created, because the new manager is made its child.
        get
        {
            // 未生成の時
            if (null == _manager)
            {
                GameObject orgObj = Resources.Load<GameObject>("Effects/EffectManager");
                GameObject obj = GameObject.Instantiate(orgObj) as GameObject;
                // Copying the prefab name drops the (Clone) suffix Unity adds to instantiated
                // objects.
                obj.name = orgObj.name;
                _manager = obj.GetComponent<Battle2EffectManager>();
                Transform parent = GameObject.Find("StaticObject").transform;
                obj.transform.parent = parent;
            }
            
            return _manager;
        }
    }

    /// <summary>
    /// 指定されたエフェクトを取得する
    /// </summary>
    /// <param name="e">エフェクトであることがわかる文字</param>
    public static Battle2.EffectPlayBase GetEffectPlay(string e)
    {
        return m_manager.GetEffectPlay(e);
    }

    /// <summary>
    /// プレイヤーパーティー（出撃数分）のエフェクトを設定する
    /// </summary>
    public static void SetUserTeamData()
    {
        m_manager.SetPlayerEffect();
    }

    /// <summary>
    /// 出現モンスター（出現数分）のエフェクトを設定する
    /// </summary>
    public static void SetMonsterData(string[] encountIds)
    {
        m_manager.SetMonsterEffedct(encountIds);
    }
    /// <summary>
    /// 初期化
    /// </summary>
    public static void EeffectInit()
    {
        //プレハブが読み込まれている時
        if (Effect3DAPI.effectInit == true)
            return;

        //プレハブを生成する
        GameObject.Instantiate(Resources.Load<GameObject>("Effects/EffectIniter"));
        // The flag is static, so the prefab is spawned at most once while the code stays loaded,
        // even if the spawned object is destroyed later.
        Effect3DAPI.effectInit = true;
    }
}
