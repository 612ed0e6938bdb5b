/*
 * Fills a tank summary panel: tank name, body name, SP text and slider, and icon. Each widget is
 * optional and is skipped when not assigned. When no data is passed, placeholder values are shown
 * instead.
 */
using UnityEngine;

public class MLUITankBasicParam : MonoBehaviour {

	public UILabel m_TxTankName;
	public UILabel m_TxBodyName;
	public UILabel m_TxSp;
	public UITexture m_TexTankIcon;

	public UISlider m_SpSlider;

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start () {
	}

	public void Setting (SummaryStatusParam i_SummaryStatusParam = null) {
		if (null == i_SummaryStatusParam) {
			_testSetting ();
			return;
		}
		if (null != m_TxTankName) {
			m_TxTankName.text = i_SummaryStatusParam.TankAI.name;
		}
		if (null != m_TxBodyName) {
			m_TxBodyName.text = i_SummaryStatusParam.UserTank.name;
		}
		if (null != m_TxSp) {
			// Both sides of the text use GetTankSp, so an SP of 120 shows "120/120", and the
			// slider gets GetHpSliderValue(120, 120).
			m_TxSp.text = i_SummaryStatusParam.GetTankSp ().ToString () + "/" + i_SummaryStatusParam.GetTankSp ().ToString ();
			if (null != m_SpSlider) {
				m_SpSlider.value = PlayerCharaDataUtility.GetHpSliderValue (i_SummaryStatusParam.GetTankSp (), i_SummaryStatusParam.GetTankSp ());
			}
		}
		if (null != m_TexTankIcon) {
			m_TexTankIcon.mainTexture = TankDataUtil.Instance.GetInitPhoto (i_SummaryStatusParam.UserTank.init_tank_id);
		}
	}

	private void _testSetting () {
		if (null != m_TxTankName) {
			m_TxTankName.text = "戦車名です";
		}
		if (null != m_TxBodyName) {
			m_TxBodyName.text = "本体の名前です";
		}
		if (null != m_TxSp) {
			// Random.Range with ints leaves out the upper bound, so nowSp falls in 0..9999; a
			// value of 5000 shows "5000/9999".
			int nowSp = UnityEngine.Random.Range (0, 10000);
			m_TxSp.text = nowSp.ToString () + "/9999";
			if (null != m_SpSlider) {
				m_SpSlider.value = PlayerCharaDataUtility.GetHpSliderValue (nowSp, 9999);
			}
		}
		if (null != m_TexTankIcon) {
			m_TexTankIcon.mainTexture = TankDataUtil.Instance.GetInitPhoto ("iconBlank");
		}
	}
}
