/*
 * Each frame, enables the button only while some listed toggle is on, and records the index of the
 * last toggle that is on.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;


/// <summary>
/// 決められた複数のUIToggleを持ち、そのUIToggleが押されていたらボタンを有効にする
/// </summary>
public class MLUIBtnLimitAction : MonoBehaviour
{
	public UIButton m_MyBtn;
	public List<UIToggle> m_Toggles = new List<UIToggle>();

	public int m_Select
	{
		get; private set;
	}

	private void Awake()
	{

	}

	// Use this for initialization
	void Start()
	{}
	
	// Update is called once per frame
	void Update()
	{
		if( null != m_Toggles && 0 < m_Toggles.Count )
		{
			// Reset to -1 so that no toggle on reads as no selection; an empty list leaves this
			// value and the button unchanged.
			this.m_Select = -1;
			bool result = false;
			this.m_Toggles.Do( (toggle, index) => {
				if( toggle.value )
				{
					result = true;
					m_Select = index;
				}
			});

			if( null != m_MyBtn )
			{
				m_MyBtn.isEnabled = result;
			}
		}
	}


	private void OnDestroy()
	{

	}
}
