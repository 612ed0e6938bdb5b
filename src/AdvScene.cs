/*
 * Runs one compiled adventure script as a scene object. Create makes a GameObject under the given
 * parent, adds this component, loads the script bytes from Resources and starts them. Each _Update
 * advances the script, and when the script reports its end the callback runs and the object
 * destroys itself.
 */
using UnityEngine;

public class AdvScene : MLMonoBehaviour
{
    private AdvScript m_adv_script;
    private TextAsset m_data;
    private System.Action m_callback;
    private string m_obj_name;

    public static AdvScene Create(string i_name, GameObject i_parent, string i_url, System.Action i_callback)
    {
        GameObject obj = new GameObject(i_name);
        AdvScene adv_scene = obj.AddComponent<AdvScene>();
        obj.transform.parent = i_parent.transform;

        adv_scene.Init(i_name, i_url, i_callback);

        return adv_scene;
    }

    private void Init(string i_name, string i_url, System.Action i_callback)
    {
        m_obj_name = i_name;
        m_callback = i_callback;
        m_adv_script = new AdvScript();
        m_adv_script.Create();
        m_adv_script.OnFileEnd += _onFileEnd;

        // The asset must exist at this Resources path; if Resources.Load finds nothing, m_data is
        // null and reading its bytes throws.
        string resUrl = "Data/ScriptBin/" + i_url;
        m_data = (TextAsset)Resources.Load(resUrl, typeof(TextAsset));
        byte[] data = m_data.bytes;
        m_adv_script.StartScript(data, 0);
    }

    public void Destroy()
    {
        if (m_adv_script != null)
        {
            m_adv_script.OnFileEnd -= _onFileEnd;
            m_adv_script.Destroy();
            m_adv_script = null;
        }
        m_data = null;
        m_callback = null;
        // Destroys this component's own object, not one looked up by name.
        Destroy(gameObject);
    }

    protected override void _Update(float i_deltaTime)
    {
        if (m_adv_script != null)
        {
            m_adv_script.Update();
        }
    }

    /// <summary>
    /// The callback runs before teardown, while the script and object still exist.
    /// </summary>
    private void _onFileEnd()
    {
        if (m_callback != null)
        {
            m_callback();
        }
        this.Destroy();
    }
}
