/*
 * Keeps inactive GameObjects as children of this object for reuse. CacheInstance parents and
 * deactivates one. GetInstance takes a cached child by name or asks the factory callback for a new
 * one, then reparents and activates it. Clear destroys all cached children.
 */
using UnityEngine;

public class MLCacheInstanceManager : MonoBehaviour
{
    public void Clear()
    {
        foreach (Transform child in gameObject.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
    }
    
	public void	CacheInstance(GameObject i_obj)
	{
		i_obj.transform.parent = transform;
		i_obj.SetActive(false);
	}

    public GameObject GetInstance(GameObject i_new_parent, string mdl_name, System.Func <string, GameObject> i_get_new_instance_func)
    {
        GameObject new_obj = null; 
        
        // The lookup is by child name, so a cached object must keep the name that callers later
        // ask for.
        Transform chche_trans = gameObject.transform.FindChild(mdl_name);
        
        //引数の名前をもつゲームオブジェクトが存在しない
        if (chche_trans == null)
        {
            if (i_get_new_instance_func == null){
                return null;
            }
            new_obj = i_get_new_instance_func(mdl_name);
        }
        //引数の名前をもつゲームオブジェクトが存在する
        else
        {
            new_obj = chche_trans.gameObject;
        }

        if (i_new_parent != null){
            new_obj.transform.parent = i_new_parent.transform;
        }else{
            new_obj.transform.parent = null;
        }

        new_obj.SetActive(true);


        return new_obj;
    }
}
