/*
 * Spawns each listed prefab once, one per frame, far above the scene, and destroys the copy at
 * once. When the list is done it destroys its own object; a missing or empty list makes it destroy
 * itself immediately.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// エフェクトの全初期化を行うクラス。（DestroyObjによって破棄する）
/// </summary>
public class EffectIniter : MonoBehaviour
{
    private int m_count = 0;
    void Start()
    {
        if (null == prefabs
            || 1 > prefabs.Count)
        {
            Destroy(gameObject);
            return;
        }
        // The count is fixed here, so entries added to the list later are not visited.
        m_count = prefabs.Count;
        updater = InitEffects();
    }

    void Update()
    {
        if (updater != null)
        {
            updater.MoveNext();
        }
    }

    private IEnumerator updater = null;

    private IEnumerator InitEffects()
    {
        bool flg = true;
        int count = 0;
        while(flg)
        {
            GameObject desObj = prefabs[count];
            if (desObj != null)
            {
                // Three prefabs take three frames: each Update step handles one, and the step that
                // handles the last one also destroys this object. Null entries are skipped but
                // still use up a frame.
                GameObject obj = Instantiate(desObj, new Vector3(0,500000f,0), Quaternion.identity) as GameObject;
                Destroy(obj);
            }
            count++;
            if (count >= m_count)
            {
                flg = true;
                break;
            }
            yield return null;
        }
        

        Destroy(gameObject);
    }

    public List<GameObject> prefabs;

}
