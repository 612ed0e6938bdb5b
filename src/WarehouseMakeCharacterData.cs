/*
 * Carries the id, tool code and end-notification callback for one make request; the constructor
 * copies its three arguments into public fields unchanged.
 */
using UnityEngine;
using System;



/// <summary>
/// データ製作.
/// </summary>
public class WarehouseMakeCharacterData
{
	//!  ID.
	public long id;

	//! コードツール.
	public long toolCode;

	//! 終了通知用コールバック.
	public Action endCallback;

	//---------------------------------------------------------------

	public WarehouseMakeCharacterData(long in_id, long in_toolCode, Action in_endCallback)
	{
		id = in_id;
		toolCode = in_toolCode;

		endCallback = in_endCallback;
	}
}
