/*
 * Fills one purchase row with its name, contents and price labels, and keeps a callback that
 * OnClickBuy runs when called.
 */
using System;
using UnityEngine;

public class BuyMTListElement : MonoBehaviour
{
	// 商品名
	public UILabel name;
	
	// 商品内容
	public UILabel info;
	
	// 価格
	public UILabel price;
	
	//　タッチ
	private Action onClick;
	
	//=========================================================================
	// 
	//-------------------------------------------------------------------------
	[HideInInspector]
	public void SetParam( string name, string info, string price, Action onClick )
	{
		this.name.text      = name;
		this.info.text      = info;
		this.price.text     = price;
		this.onClick        = onClick;
	}

	public void OnClickBuy()
	{
		// Nothing happens when SetParam was never called or was given a null callback.
		if(onClick != null)
		{
			onClick();
		}
	}
}
