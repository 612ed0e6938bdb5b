/*
 * Holds one tool-effect entry: an enum value paired with the string id that is stored in the
 * database.
 */
using UnityEngine;


public class TItemParam
{
	/// <summary>
	/// E_TOOL_EFFECT_ID
	/// </summary>
	public E_TOOL_EFFECT_ID eType;
	/// master.mst_effect_skill.tool_effect_id
	/// DBにあるやつ
	public string tool_effect_id;

	public TItemParam()
	{

	}
	public TItemParam( E_TOOL_EFFECT_ID _eType, string _tool_effect_id)
	{
		this.eType = _eType;
		this.tool_effect_id = _tool_effect_id;
	}

}
