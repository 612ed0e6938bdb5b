/*
 * Configures one area button in a list. Setting loads the texture for the map from an asset bundle
 * and sizes the button's 2D collider to the texture widget. It shows the new badge only when
 * is_check is 0. It also hands the texture a set callback that runs the caller's load-end
 * callback. SetDelegate tags the click delegate with this row's list id.
 */
using UnityEngine;
using UniLinq;

public class MLUIAreaBtnParts : MLUIListPartsBase
{
	public AssetBundleUITexture m_TexArea;
	public UIButton m_BtnArea;
	public UISprite m_New;

	private System.Action m_LoadEndCB;

	private readonly string AREA_BTN_PATH = "Data/NGUI/resouse/areaButton/";
	private readonly string MAPTEX_PREFIX = "A_";

	void Start()
	{

	}

	public void Setting( NR_parts_user_map i_UserMap , System.Action i_LoadEndCB )
	{
		m_LoadEndCB = i_LoadEndCB;
		// The texture name is the prefix plus the map id, so map_id 3 gives A_3 under the area
		// button path.
		var img = MAPTEX_PREFIX + i_UserMap.map_id;
		m_TexArea.m_SetCB = _textureSetCallBack;
		m_TexArea.LoadAssetBundle(AREA_BTN_PATH, img);

		m_BtnArea.GetComponent<BoxCollider2D>().size = new Vector2(m_TexArea.GetComponent<UIWidget>().localSize.x, m_TexArea.GetComponent<UIWidget>().localSize.y);

		if (i_UserMap.is_check == 0)
		{
			m_New.alpha = 1.0f;
		}
		else
		{
			m_New.alpha = 0.0f;
		}
	}

	public void SetDelegate(NGUIEventDelegate i_NguiDelegate)
	{
		var param = new NGUIEventDelegate.Parameter(m_ListId);
		i_NguiDelegate.parameters[0] = param;


		// Existing click entries are set to null in place rather than removed, and the new
		// delegate is appended after them.
		m_BtnArea.onClick.Do((act, index) =>
		{
			m_BtnArea.onClick[index] = null;
		});

		m_BtnArea.onClick.Add(i_NguiDelegate);
	}

	void _textureSetCallBack()
	{
		if (m_LoadEndCB != null)
		{
			m_LoadEndCB.Invoke();
		}
	}
}
