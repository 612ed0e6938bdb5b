/*
 * Lets the user split one shell type between equipped and stock with a slider and plus/minus
 * buttons, keeping their sum fixed. Args reads the counts from ShellChengeData, and the slider
 * maps the fraction equipped back to counts. OK writes them back into the same object unless the
 * equipped count exceeds the tank's cap; in that case an alert shows the excess and the modal
 * stays open.
 */
using UnityEngine;

//==============================================
//-index4 / struct_FormationTanks -
//==============================================
public class UiShellChangeModal : UIModalPassingData<ShellChengeData>
{
	//モーダル
	public UIModal myModal;

	//タイトル
	public UILabel shellNameLabel;

	public UILabel nowLabel;
	public UILabel maxLabel;

	public UISlider slider;

	//　数
	private int nowShell;
	private int nowStock;

	private int maxTankEquipSum;
	private string shellCode;
	private NR_parts_user_tank_shell shellData;
	private ShellChengeData shellChengeData;

	/// <summary>
	/// Equipped plus stock, fixed while the modal is open; shellRate is its reciprocal, the slider
	/// step for one shell.
	/// </summary>
	private int shellSum;
	private float shellRate;
	private bool sliderActive;
	private UIModalGeneralPurpose generalModal;
	private TankDataUtil util;


	/// <summary>
	/// 引数設定＆ビュー設定
	/// </summary>
	/// <returns></returns>
	/// <param name="value">Value.</param>
	public UiShellChangeModal Args( ShellChengeData value )
	{
		shellChengeData = value;
		shellCode = value.id;

		shellData = Global.param.user.GetUserTankShellDataforMstId(value.id);
		
		nowShell = value.num;
		nowStock = value.stockNum;
		maxTankEquipSum = value.maxSum;

		shellSum = nowShell + nowStock;
		shellRate = 1.0f/(float)(shellSum);

		shellNameLabel.text = shellData.master_data.name;
		// For example, 3 equipped and 7 in stock give a slider value of 0.3.
		float baseWariai = nowShell * shellRate; 
		slider.value = baseWariai;

		nowLabel.text = nowShell.ToString();
		maxLabel.text = nowStock.ToString();
		sliderActive = true;
		return this;
	}

	/// <summary>
	/// リターンデータ入れとくとこ
	/// </summary>
	/// <returns></returns>
	public override ShellChengeData Return()
	{
		return shellChengeData;
	}

	public void SetShellValue( float value )
	{
		if( sliderActive == false )
		{
			return;
		}

		// The slider fraction is rounded to whole shells: with a sum of 10, 0.34 gives 3 equipped
		// and 7 in stock.
		nowShell = Mathf.RoundToInt(value * shellSum);
		nowStock = shellSum - nowShell;
		// Out-of-range results are clamped and the slider snapped to the matching end.
		if( nowStock < 0 )
		{
			nowShell = shellSum;
			nowStock = 0;
		
			slider.value = 1.0f;
		}
		else if( nowShell < 0 )
		{
			nowShell = 0;
			nowStock = shellSum;

			slider.value = 0.0f;
		}
		nowLabel.text = nowShell.ToString();
		maxLabel.text = nowStock.ToString();
	}

	public void SetShellPlus()
	{
		// While the slider is set here, a SetShellValue call returns early instead of deriving the
		// counts again.
		sliderActive = false;

		if( nowStock > 0 )
		{
			nowShell++;
			nowStock--;
		}

		float baseWariai = nowShell * shellRate; 
		slider.value = baseWariai;

		nowLabel.text = nowShell.ToString();
		maxLabel.text = nowStock.ToString();

		sliderActive = true;
	}

	public void SetShellMinus()
	{
		sliderActive = false;

		if( nowShell > 0 )
		{
			nowShell--;
			nowStock++;
		}
		
		float baseWariai = nowShell * shellRate; 
		slider.value = baseWariai;

		nowLabel.text = nowShell.ToString();
		maxLabel.text = nowStock.ToString();

		sliderActive = true;
	}

	public void OnExect()
	{
		//戦車の限界値
		if(maxTankEquipSum < nowShell)
		{
			if(null == generalModal)
			{
				generalModal = TankDataUtil.Instance.GetGeneralModalInstance;
			}

			// The excess is reported, so a cap of 14 with 16 equipped shows 2; equipping exactly
			// the cap passes.
			int num = nowShell - maxTankEquipSum;
			string textKey = TextGet.GetText(StringTableKeys.KEY.shell_modal_load_over);

			generalModal.Alert( string.Format(textKey, num), null );
			return;
		}

		//終わったらリターンを直す        
        shellChengeData.num = nowShell;
        // The caller's object changes only here; Cancel closes and leaves it as it was passed in.
        shellChengeData.stockNum = nowStock;

		myModal.Close();
	}

	/// <summary>
	/// キャンセルが押された
	/// </summary>
	public void OnClickCancel()
	{   
		//モーダルを閉じる
		myModal.Close();
	}
}
