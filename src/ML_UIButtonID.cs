/*
 * Tags a UI element with an integer ID, a name and optional button and toggle references.
 */
using UnityEngine;

public class ML_UIButtonID : MonoBehaviour
{
	public int		m_ID			= 0;
	public UIButton m_Button		= null;
	public UIToggle m_Toggle		= null;
	public string 	m_name			= string.Empty;

	void OnValidate()
	{
	
	}
	
	void Awake()
	{

	}
	
	void Start()
	{
	
	}

	// Update is called once per frame
	void Update()
	{
	
	}

	void OnDestroy()
	{
		
	}
}
