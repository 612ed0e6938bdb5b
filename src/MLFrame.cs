/*
 * Keeps one persistent black frame object loaded from a prefab. Create builds it once and keeps it
 * across scene loads, and Start records the instance that Destroy, Flip and IsEnable use.
 */
using UnityEngine;
using System;

public class MLFrame : MonoBehaviour
{
	static private bool bInstanced = false;
	static private MLFrame m_self = null;

	void Start()
	{
		// Repeat wrapping lets the texture tile instead of stretching its edge pixels.
		Texture texture = renderer.material.GetTexture("_MainTex");
		if( texture != null )
		{
			texture.wrapMode = TextureWrapMode.Repeat;
		}
		m_self = this;
	}

	static public void Create()
	{
		// bInstanced is never reset, so calling Create after Destroy does not build a new frame.
		if (!bInstanced)
		{
			GameObject obj = (GameObject)(UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Common/MLFrame",typeof(GameObject))));	
			obj.name = "MLFRame";
			obj.renderer.material.mainTexture = null;
			obj.renderer.material.shader = Shader.Find("Diffuse");
			obj.renderer.material.color = new Color(0, 0, 0);
			UnityEngine.Object.DontDestroyOnLoad(obj);
			bInstanced = true;
		}
	}

	void OnGUI()
	{
	}

	static public void Destroy()
	{
		if (m_self)
		{
			UnityEngine.Object.Destroy(m_self.gameObject);
		}
	}

	/// <summary>
	/// Needs Start to have run, because m_self is assigned there.
	/// </summary>
	static public void Flip()
	{
		m_self.renderer.enabled = !m_self.renderer.enabled;
	}

	public static bool IsEnable()
	{
		return
			( m_self != null ) &&
			( m_self.renderer != null ) &&
			( m_self.renderer.enabled == true );
	}
}
