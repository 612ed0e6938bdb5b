/*
 * Wraps an ML_NguiMovieClip taken from a prefab. Create adds the prefab under a parent, attaches
 * this component and sets the widget depth. SetChara loads a clip from the "99_resouse" bundle and
 * applies the last Show request when loading ends, so Show while loading is only stored.
 * MoveScreenOut and MoveScreen shift the clip by 5000 on x and y and back, with a flag so repeated
 * calls do not add up.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.tag;
using SWF = pumpkin.swf;
using SWFDisplay = pumpkin.swf.display;

public class NguiAdvChara : MonoBehaviour {

	private ML_NguiMovieClip m_McNGUI;
	private bool m_show = false;
	/// <summary>
	/// True while the clip sits at its on-screen position.
	/// </summary>
	protected bool m_bScreen = true;
	
	public static NguiAdvChara Create(GameObject parent, int depth = 0)
	{
		GameObject prefab = Resources.Load<GameObject>("Prefabs/Common/Ngui_CharaMC");
		GameObject obj = NGUITools.AddChild(parent, prefab);
		
		NguiAdvChara script = obj.AddComponent<NguiAdvChara>();
		script.Init(depth);
		return script;
	}
	
	public void Init(int depth)
	{
		m_McNGUI = gameObject.GetComponent<ML_NguiMovieClip>();
		m_McNGUI.widget.depth = depth;
	}
	
	void OnDestroy()
	{
	}
	
	public void SetChara(string name)
	{
		{
			m_McNGUI.widget.enabled = false;
			m_McNGUI.widget.enabled = true;
			
			m_McNGUI.m_LoadMode = ML_NguiMovieClip.LoadMode.MANUAL;
			m_McNGUI.LoadSWFByAssetBundle("99_resouse", name, () => {

				m_McNGUI.Show(m_show);
			});
		}
	}
	
	public void Show(bool f)
	{
		m_show = f;
		// While loading, only the request is stored; the load callback applies it.
		if(!IsLoading())m_McNGUI.Show(m_show);
	}
	public bool IsLoading()
	{
		return m_McNGUI.m_bLoading;
	}
	
	//キャラの表示位置を奥に
	public void Depth(int depth){
		m_McNGUI.widget.depth = depth;
	}

	/// <summary>
	/// Moves the screen out.
	/// </summary>
	public void MoveScreenOut()
	{
		if(null != m_McNGUI && m_bScreen)
		{
			// The z position is set to 0 rather than kept.
			m_McNGUI.transform.localPosition = new Vector3(m_McNGUI.transform.localPosition.x + 5000, m_McNGUI.transform.localPosition.y + 5000, 0.0f);
			m_bScreen = false; 
		}
	}
	
	/// <summary>
	/// Moves the screen.
	/// </summary>
	public void MoveScreen()
	{
		if(null != m_McNGUI && !m_bScreen)
		{
			m_McNGUI.transform.localPosition = new Vector3(m_McNGUI.transform.localPosition.x - 5000, m_McNGUI.transform.localPosition.y - 5000, 0.0f);
			m_bScreen = true; 
		}
	}
}
