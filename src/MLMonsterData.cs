/*
 * Looks up a model's shader name in the Global.commParam.monster_model_data hashtable. It falls
 * back to "Unlit/Transparent Cutout" when the model or its "Shader" entry is absent.
 */
using UnityEngine;
using System.Collections;

public static class MLMonsterData
{
	/// <summary>
	/// モデルに使用するシェーダー名を取得する
	/// </summary>
	public static string GetAllShaderName(string i_mdl_name)
	{
		if(Global.commParam.monster_model_data.ContainsKey(i_mdl_name)==false)
		{
			return "Unlit/Transparent Cutout";
		}
		if(((Hashtable)Global.commParam.monster_model_data[i_mdl_name]).ContainsKey("Shader")==false)
		{
			return "Unlit/Transparent Cutout";
		}
		return (string)((Hashtable)Global.commParam.monster_model_data[i_mdl_name])["Shader"];
	}
}
