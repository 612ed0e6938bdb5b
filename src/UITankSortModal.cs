/*
 * Lets the user pick a tank sort key and a sort direction through toggles, and returns a SortData.
 * Args copies the incoming values into a separate working copy and keeps the original so Cancel
 * can restore it. Choosing a sort key writes it and closes the modal at once, while choosing a
 * direction only updates the working copy. Return hands back the working copy, not the caller's
 * object.
 */
using UnityEngine;

//==============================================
//-index4 / struct_FormationTanks -
//==============================================
public class UITankSortModal : UIModalPassingData<SortData>
{

	//モーダル
	public UIModal myModal;

	public UIToggle[] sortTypes;
	public UIToggle[] sortUpBot;

	private SortData _SortData;
	/// <summary>
	/// The caller's object, read only to put the working copy back on cancel.
	/// </summary>
	private SortData _chash;

	public UITankSortModal Args(SortData value)
	{
		_chash = value;
		if( _SortData == null )
		{
			_SortData = new SortData();
			_SortData.SortTypeCode		= value.SortTypeCode;
			_SortData.SortUpBotCode		= value.SortUpBotCode;
		}
		else
		{
			_SortData.SortTypeCode		= value.SortTypeCode;
			_SortData.SortUpBotCode		= value.SortUpBotCode;
		}
		Init();
		return this;
	}

	public void Init()
	{
		// A code outside a toggle array, such as -1, turns on no toggle instead of throwing.
		if( 0 <= _SortData.SortTypeCode && sortTypes.Length > _SortData.SortTypeCode )
		{
			sortTypes[_SortData.SortTypeCode].value = true;
		}

		if( 0 <= _SortData.SortUpBotCode && sortUpBot.Length > _SortData.SortUpBotCode )
		{
			sortUpBot[ _SortData.SortUpBotCode ].value = true;
		}
	}

	/// <summary>
	/// リターンデータ入れとくとこ
	/// </summary>
	/// <returns></returns>
	public override SortData Return()
	{
		return _SortData;
	}

	/// <summary>
	/// キャンセルが押された
	/// </summary>
	public void OnClickCancel()
	{
		// 操作取り消し時にはデータの書き換えを行わない
		_SortData.SortTypeCode = _chash.SortTypeCode;
		_SortData.SortUpBotCode = _chash.SortUpBotCode;

		//モーダルを閉じる
		myModal.Close();
	}

	public void OnSeceletSortMode( string value )
	{ 
		if(string.IsNullOrEmpty(value))
		{
			return;
		}

		// Only a string naming a SortType_Tank member is accepted, and the parsed member's integer
		// value becomes the code.
		if( System.Enum.IsDefined (typeof(PartyDataUtil.SortType_Tank), value) )
		{
			_SortData.SortTypeCode = ( int )System.Enum.Parse (typeof(PartyDataUtil.SortType_Tank), value);
			//モーダルを閉じる
			myModal.Close();
		}
	}

	public void OnSeceletSortType_UporBot( string value )
	{
		if(string.IsNullOrEmpty(value))
		{
			return;
		}

		// The working copy is created here as well, so a direction picked before Args has
		// somewhere to go.
		if( _SortData == null )
		{
			_SortData = new SortData();
		}

		if( System.Enum.IsDefined (typeof(PartyDataUtil.SortType_UpBot), value) )
		{
			_SortData.SortUpBotCode = ( int )System.Enum.Parse (typeof(PartyDataUtil.SortType_UpBot), value);
		}
	}
}
