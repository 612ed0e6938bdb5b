/*
 * Inspector attribute holding the choice list given to its constructor.
 */
using UnityEngine;

public class PopupAttribute : PropertyAttribute
{
	// 選択肢のリスト
	public object[] list;

	//コンストラクタ
	public PopupAttribute( params object[] list){
		this.list = list;
	}
}
