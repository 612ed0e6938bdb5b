/*
 * Shows one randomly chosen tip text from the string table, and EndTips hides it. StartTips counts
 * the StringTableKeys.KEY names containing "tips_" and picks an index in that range. When there is
 * more than one tip, it rerolls until the pick differs from the previous one stored in the static
 * SelectedNumber, so two calls in a row never show the same tip.
 */
using UnityEngine;
using UniLinq;
using Object = System.Object;

//=========================================
/**
	Tipsを表示するクラス
*/
//=========================================
public class MLTips : MonoBehaviour
{ 




	private readonly string	TIPS_PREFIX			= "tips_";
	private readonly int	TIPS_MAX			= 10;

	public UILabel			m_TxTips;

	public GameObject		m_TipsMat;


	static public void Create()
	{
		
	}

	void Awake()
	{
		// 起動時に非表示にしておく.
		this.gameObject.SetActive( false );
	}
	//--------------------------------------------------
	void Start()
	{
		
	}

	//--------------------------------------------------
	void Update()
	{
	}

	static		int		SelectedNumber	= -1;
	// Tipsの表示開始.
	public void StartTips()
	{
		// 存在するTipsの全量を取得.
		int		_MaxTipsNum = 0;
		foreach( object item in System.Enum.GetValues(typeof(StringTableKeys.KEY)) )
		{
			// Matches names that contain tips_ anywhere. The count is later turned into keys
			// numbered from tips_0000 upward, for example index 7 becomes tips_0007. Enum.Parse
			// throws if such a name is missing, so the tip keys must run from 0000 without gaps.
			if( 0 <= item.ToString().IndexOf(TIPS_PREFIX))
				_MaxTipsNum++;
		}
		
		if( 0 >= _MaxTipsNum )
		{
			return;
		}
		
		// 表示する.
		this.gameObject.SetActive( true );
		
		// 表示文の選択(0 ~ Max)
		int		selectNum	= Random.Range(0, _MaxTipsNum);
		
		if( _MaxTipsNum > 1 )
		{
			bool	isNumNotEqual = true;
			// 0 ~ Maxまで,確実に異なる選択した文章が決まるまで繰り返し.
			while( isNumNotEqual )
			{
				if( SelectedNumber != selectNum ) {
					SelectedNumber = selectNum;
					isNumNotEqual = false;
					break;
				} else {
					selectNum = Random.Range(0, _MaxTipsNum);
				}
			}
		}
		
		// TIPSの呼び出し番号を作成.
		string		randNum		= string.Format("{0:0000}", selectNum);
		// キー生成.
		string		tipsKey		= TIPS_PREFIX + randNum;
		// Enum化.
		StringTableKeys.KEY		enumKey		= (StringTableKeys.KEY)System.Enum.Parse(typeof(StringTableKeys.KEY), tipsKey );
		// TIPS設定.
		m_TxTips.text = TextGet.GetText( enumKey );
	}

	// Tips非表示用
	public void EndTips()
	{
		this.gameObject.SetActive( false );
	}
}
