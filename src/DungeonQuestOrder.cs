/*
 * Modal that lists the quests for a dungeon rank and returns a bool. Args fills the grid and picks
 * one of two modes. In InActive mode the title, go and cancel buttons are shown and CloseGo or
 * CloseCancel set the return value. In InOrder mode only the ok button is shown. Tapping a row's
 * detail opens a quest detail modal built from the same stored list.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniLinq;

public class DungeonQuestOrder : UIModalPassingData<bool>
{
	public UIScrollView		scroll;
	public UIGrid			container ;
	public UILabel			titleMessage ;
	public UILabel			noItemMessage;
	
	public UIButton			goButton ;
	public UIButton			cancelButton ;
	public UIButton			okButton ;
	
	public GameObject		titleObject ;
	
	[Header("Title")]
	public UISprite			inOrderTitle;
	public UISprite			inActiveTitle;

	
	[Header("Prefab")]
	public MLUIQuestListItem	        questListItem ;
	public UIModalPassingDataForQuestDetail	detailModal;

	public enum Type
	{
		InActive ,
		InOrder
	} ;

	public	DungeonQuestOrder		Args( IEnumerable<NR_parts_user_quest> array ,Type type, string dungeonName = "", int rank = 0)
	{
		titleMessage.text = string.Format("{0}　RANK{1}　に入ります。", dungeonName, rank);
		noItemMessage.enabled = false;
		noItemMessage.text = "表示出来るクエストがありません";

		// A null sequence is treated like an empty one, so the no-quest message shows in both
		// cases.
		if (array == null) array = Enumerable.Empty<NR_parts_user_quest>();
		questList = array.ToArray() ;

		// データが存在しないアラートを表示
		if (!questList.Any())
		{
			noItemMessage.enabled = true;
		}
		// データが存在すれば従来どおり表示
		else {
			questList.Do
			(
			 	mstItem =>
			 	{
			  		// Each row is created under this object and then handed to the grid, which
			  		// takes it as a child so that Reposition lays it out.
			  		var li = NGUITools.AddChild(gameObject,questListItem.gameObject).GetComponent<MLUIQuestListItem>();
			  		container.AddChild( li.transform );
			   
			  		li.SetItem(mstItem,null,onClickDetail);
			  		//ダンジョン背景がないのでアイテムの設定
			  		li.InvalidButton();
			   
			  		if( li.m_sp_new != null )
			  		{
			  			li.m_sp_new.gameObject.SetActive(false);
			  		}
			 	}
			) ;
			
			container.Reposition();
			scroll.ResetPosition() ;
		}

		inOrderTitle.enabled = inActiveTitle.enabled = false;
		
		var showButton = false ;
		// showButton is true only for InActive, and it toggles the title and the go and cancel
		// buttons together, with ok as their opposite.
		switch( type )
		{
		case Type.InActive :
			inActiveTitle.enabled = true;
			showButton = true;
			break;
		case Type.InOrder :
			inOrderTitle.enabled = true;
			break;
		}
		
		titleObject.SetActive( showButton );
		
		goButton.gameObject.SetActive( showButton );
		cancelButton.gameObject.SetActive( showButton );
		
		okButton.gameObject.SetActive( ! showButton );
		
		return this ;
	}

	public	void	CloseGo()
	{
		returnValue = true ;
		modal.Close() ;

	}

	public	void	CloseCancel()
	{
		returnValue = false ;
		modal.Close() ;
	}

	/// <summary>
	/// Passes the whole stored list together with the tapped quest's user id, which lets the detail
	/// view start at that quest.
	/// </summary>
	void onClickDetail(NR_parts_user_quest info)
	{
		//クエストの詳細へ
		modal.manager.Open<UIModalPassingDataForQuestDetail>(detailModal).modalQuestDetail.SetQuestList(questList.ToList(),info.user_quest_id,true);
	}

	public MLUIQuestListItem	GetQuestListItem( string mst_quest_id )
	{
		// Returns null when no row's master quest id matches.
		var item = container.GetComponentsInChildren<MLUIQuestListItem>().FirstOrDefault( e => e.user_quest.master_data.quest_id == mst_quest_id );
		
		return item ;
	}

	NR_parts_user_quest[]		questList ;
}
