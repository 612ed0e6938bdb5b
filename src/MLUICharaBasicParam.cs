/*
 * Shows a character's name, level, HP, class marks and photo from a summary, or random sample
 * values when the summary is null. Every widget is optional: each block runs only if its field is
 * assigned. The photo arrives later through a PhotoLoder callback.
 */
using UnityEngine;

public class MLUICharaBasicParam : MonoBehaviour
{
	public UILabel m_TxCharaName;
	public UILabel m_TxLv;
	public UILabel m_TxHp;
	public UISprite m_SpJob;
	public UISprite m_SpJobName;
	public UITexture m_TexCharaIcon;
	public UISlider m_HpSlider;

	// Use this for initialization
	void Start()
	{
	}

	public void Setting(SummaryStatusParam i_SummaryStatusParam)
	{
		if(i_SummaryStatusParam == null)
		{
			_testSetting();
			return;
		}

		if(null != m_TxCharaName)
		{
			m_TxCharaName.text = i_SummaryStatusParam.UserCharacter.name;
		}
		if(null != m_TxLv)
		{
			m_TxLv.text = i_SummaryStatusParam.UserParam.level.ToString();
		}
		if(null != m_TxHp)
		{
			m_TxHp.text = i_SummaryStatusParam.GetCharaHp().ToString() + "/" + i_SummaryStatusParam.GetCharaHp().ToString();
			if(null != m_HpSlider)
			{
				m_HpSlider.value = PlayerCharaDataUtility.GetHpSliderValue(i_SummaryStatusParam.GetCharaHp(), i_SummaryStatusParam.GetCharaHp());
			}

		}
		if(null != m_SpJob)
		{
			m_SpJob.spriteName = AppUtility.GetCharaClassImageName( i_SummaryStatusParam.UserCharacter.character_class );
		}
		if(null != m_SpJobName)
		{
			m_SpJobName.spriteName = AppUtility.GetCharaClassStringImageName( i_SummaryStatusParam.UserCharacter.character_class );
		}
		if(null != m_TexCharaIcon)
		{
			long player_id = i_SummaryStatusParam.UserSummary.player_id;
			long user_character_id = i_SummaryStatusParam.UserCharacter.user_character_id;
			// The texture is assigned only when this callback runs, so the icon keeps its previous
			// texture until then.
			PhotoLoder.Instance.RequestPhoto(player_id, user_character_id, (tex) => {
				m_TexCharaIcon.mainTexture = tex;
			});
		}
	}

	/// <summary>
	/// Random.Range with int arguments excludes its upper bound. So level is 0 to 98, HP is 0 to
	/// 9999 against a fixed 9999 maximum, and the class index is 0 to 4. The photo texture is left
	/// untouched.
	/// </summary>
	void _testSetting()
	{
		if(null != m_TxCharaName)
		{
			m_TxCharaName.text = "キャラ名です";
		}
		if(null != m_TxLv)
		{
			int level = UnityEngine.Random.Range(0, 99);
			m_TxLv.text = level.ToString();
		}
		if(null != m_TxHp)
		{
			int hp = Random.Range(0, 10000);
			m_TxHp.text = hp.ToString() + "/9999";
			if(null != m_HpSlider)
			{
				m_HpSlider.value = PlayerCharaDataUtility.GetHpSliderValue(hp, 9999);
			}
		}
		
		int charaClass = Random.Range(0, 5);
		if (null != m_SpJob)
		{
			m_SpJob.spriteName = PlayerCharaDataUtility.GetJobMarkSpName(charaClass);
		}
		if (null != m_SpJobName)
		{
			m_SpJobName.spriteName = PlayerCharaDataUtility.GetJobNameSpName(charaClass);
		}
	}
}
