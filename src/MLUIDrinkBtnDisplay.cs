using UnityEngine;

/// <summary>
/// バーのドリンクボタン管理
/// </summary>
public class MLUIDrinkBtnDisplay : MonoBehaviour
{
	public UISprite m_Icon;
	public UILabel m_DrinkName;
	public UILabel m_Price;
	public UIToggle m_Toggle;

	public NR_parts_mst_bar_menu m_BarMenu
	{
		get; set;
	}
	public Icon_Kind m_IconKind
	{
		get; private set;
	}

	private void Awake()
	{}
	
	// Update is called once per frame
	void Update()
	{}

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="i_Icon">アイコン</param>
	/// <param name="i_Name">ドリンク名</param>
	/// <param name="i_Price">値段</param>
	public void Initialize( Icon_Kind i_Icon, string i_Name, int i_Price )
	{
		// ドリンク名表示
		m_DrinkName.text = i_Name;
		
		// 値段表示
		m_Price.text = i_Price.ToString() + "G";
	}



	public enum Icon_Kind
	{
		Drink,
	}
}
