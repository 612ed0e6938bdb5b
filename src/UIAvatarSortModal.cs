/*
 * Sort-option modal for avatars. Args keeps the caller's SortData as _chash and copies its codes
 * into a working SortData, which the toggles edit and Return hands back. Choosing a sort mode
 * closes the modal, while choosing the direction only records it. Cancelling copies the saved
 * codes back before closing.
 */
using UnityEngine;
using System;

public class UIAvatarSortModal : UIModalPassingData<SortData>
{
	public UIModal myModal;
	public UIToggle[] sortTypes;
	public UIToggle[] sortUpBot;
	private SortData _SortData;
	private SortData _chash;
	
	
	public UIAvatarSortModal Args(SortData value)
	{
		_chash = value;
		
		// The working copy is reused across calls. Only the two codes are copied, so edits never
		// touch the caller's object.
		if (null == _SortData)
		{
			_SortData = new SortData();
			_SortData.SortTypeCode = value.SortTypeCode;
			_SortData.SortUpBotCode = value.SortUpBotCode;
		}
		else
		{
			_SortData.SortTypeCode = value.SortTypeCode;
			_SortData.SortUpBotCode = value.SortUpBotCode;
		}
		
		Init();
		
		return this;
	}
	
	public void Init()
	{
		// Codes outside the bounds of a toggle array leave that array's toggles as they are.
		if (0 <= _SortData.SortTypeCode
			&& sortTypes.Length > _SortData.SortTypeCode)
		{
			sortTypes[_SortData.SortTypeCode].value = true;
		}
		
		if (0 <= _SortData.SortUpBotCode
			&& sortUpBot.Length > _SortData.SortUpBotCode)
		{
			sortUpBot[_SortData.SortUpBotCode].value = true;
		}
	}

	public override SortData Return()
	{
		return _SortData;
	}
	
	public void OnClickCancel()
	{
		_SortData.SortTypeCode = _chash.SortTypeCode;
		_SortData.SortUpBotCode = _chash.SortUpBotCode;
		myModal.Close();
	}

	public void OnSeceletSortMode(string value)
	{
		if (string.IsNullOrEmpty(value))
		{
			return;
		}
		
		// value must be a member name of SortType_Avatar. Unknown names leave the code unchanged
		// and keep the modal open.
		if (Enum.IsDefined(typeof(PartyDataUtil.SortType_Avatar),value))
		{
			_SortData.SortTypeCode = (int)Enum.Parse(
				typeof(PartyDataUtil.SortType_Avatar),
				value);
			
			myModal.Close();
		}
	}
	
	public void OnSeceletSortType_UporBot(string value)
	{
		if (string.IsNullOrEmpty(value))
		{
			return;
		}
		
		if (null == _SortData)
		{
			_SortData = new SortData();
		}
		
		if (Enum.IsDefined(typeof(PartyDataUtil.SortType_UpBot), value))
		{
			_SortData.SortUpBotCode = (int)Enum.Parse(
				typeof(PartyDataUtil.SortType_UpBot),
				value);
		}
	}
}
