/*
 * Plays one binary script from Resources on its own GameObject. Create makes the object under a
 * parent with identity local transform and the parent's layer, then Init loads "Data/ScriptBin/"
 * plus the given path and starts the script at offset 0. _Update ticks the script each frame. When
 * the script reports its file end, the callback runs and the object is torn down.
 */
using UnityEngine;

public class NguiAdvScene : MLMonoBehaviour {
	private NguiAdvScript	m_adv_script;
	private TextAsset m_data;
	private System.Action m_callback;
	private string m_obj_name;
	
	public static NguiAdvScene Create(string i_name, GameObject i_parent, string i_url, System.Action i_callback){
		GameObject obj = new GameObject(i_name);
		NguiAdvScene script = obj.AddComponent<NguiAdvScene>();
		// Local values are set after parenting so they are relative to the parent.
		obj.transform.parent		= i_parent.transform;
		obj.transform.localPosition	= Vector3.zero;
		obj.transform.localRotation	= Quaternion.identity;
		obj.transform.localScale	= Vector3.one;
		obj.layer					= i_parent.layer;
		script.Init(i_name, i_url, i_callback);
		return script;
	}
	
	private void Init(string i_name, string i_url, System.Action i_callback){
		m_obj_name				= i_name;
		m_callback				= i_callback;
		m_adv_script			= new NguiAdvScript();
		m_adv_script.Create(gameObject);
		m_adv_script.OnFileEnd	+= _onFileEnd;
		string url = "Data/ScriptBin/"+i_url;
		m_data					= (TextAsset)Resources.Load(url, typeof(TextAsset));
		byte[] d				= m_data.bytes;
		m_adv_script.StartScript(d, 0);
	}
		
	public void DepthChara(int depth){
		m_adv_script.DepthChara(depth);
	}

	public void DepthWindow(int depth){
		m_adv_script.DepthWindow(depth);
	}
	
	public void OnDestroy() {
		// The null check and the cleared reference make a second OnDestroy call, as when Unity
		// destroys the object, skip the unhook.
		if(m_adv_script != null)
		{
			m_adv_script.OnFileEnd	-= _onFileEnd;
			m_adv_script			= null;
		}
		
		m_data				= null;
		m_callback			= null;
		// Destroys this component's own object, not one looked up by name.
		Destroy(gameObject);
	}
	
	protected override void _Update(float i_deltaTime) {
		if(m_adv_script != null)
		{
			m_adv_script.Update();
		}
	}
	
	private void _onFileEnd() {
		if(m_callback != null){
			// The callback runs before teardown, while the scene object still exists.
			m_callback();
		}
		OnDestroy();
	}
}
