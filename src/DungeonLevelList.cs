/*
 * Builds the rank list for one dungeon and carries the choice of a rank through to a return value.
 * Args creates one DungeonLevelListElement for each master detail of the dungeon and pairs it with
 * the player's record when one exists. An unlocked row calls QuestChoice, and
 * DetailChoiceCoroutine then fetches quests from the server, keeps the ones open at the chosen
 * rank and shows them in a DungeonQuestOrder modal. On go, this modal returns the user detail and
 * closes, first sending a check request if the detail is not yet marked as checked. The static
 * DungeonInfo.m_noEntryMark carries the rank's tank ban from the click to the modal callback.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.Rendering;

public class DungeonLevelList : UIModalPassingData<NR_parts_user_dungeon_detail>
{
	public UILabel  dungeonName ;
	public UIScrollView scroll;
	public UIGrid   container ;
	public UITexture texture;

	[Header("Prefab")]
	public DungeonLevelListElement	elementPrefab;
	public DungeonQuestOrder		questOrder;

	/// <summary>
	/// Master details come from the master dictionary's Values in whatever order it yields them,
	/// and the grid lays the rows out in that order; returns this so the caller can chain after
	/// Open.
	/// </summary>
	public DungeonLevelList		Args(IEnumerable<NR_parts_user_dungeon_detail> userDungeons,NR_parts_mst_dungeon mstDungeon)
	{
		var mstTage = Global.param.master.mst_dungeon_detail_list.Values.Where( e => e.dungeon_id == mstDungeon.dungeon_id ).ToArray() ;
		dungeonName.text = mstDungeon.name ;

		var entries = mstTage.Select( e =>
		{
			// A master detail with no matching user record gives a locked row, because the element
			// treats a null user_detail as locked; if several records match, the first one wins.
			var	user = userDungeons.FirstOrDefault( f => f.dungeon_detail_id == e.dungeon_detail_id ) ;
			
			var item = NGUITools.AddChild<DungeonLevelListElement>(container,elementPrefab ) ;
			if( user == null )
			{
				item.SetParam( e ) ;
			}
			else
			{
				item.SetParam( user ) ;
			}
			return item ;
		}).ToArray() ;

		// When the tutorial controller exists, it receives the created rows.
		if( TQ_MainControl.V)
		{
			TQ_MainControl.V.m_elements = entries ;
		}
		
		// Reposition lays out the newly added children, and ResetPosition then moves the scroll
		// view back to its start to fit the new content.
		container.Reposition() ;
		scroll.ResetPosition() ;
		
		return this ;
	}

	/// <summary>
	/// Sends the check request for the given detail id and waits for it, with input blocked and a
	/// loader shown, then runs the error check and finally the optional callback.
	/// </summary>
	IEnumerator<YieldInstruction> RequestUserCheck( string dungeon_detail_id_list,System.Action callback = null )
	{
		var		req = new NReq_user_check() ;
		req.start( "", dungeon_detail_id_list, "", "", "", "", "", "", "", null ) ;

		MLLoading.Show(false);
		InteractionBlocker.Start() ;

		while( ! req.isDone() ) yield return null ;

		MLLoading.Hide(false);
		InteractionBlocker.End() ;

		var res = req.getResponseData();

		ErrorCheck.ResponceErrorCheck( res.header, true ) ;
		
		if( callback != null ) callback() ;
		
		yield break ;
	}
	
	/// <summary>
	/// Only reached through unlocked rows, because both element click handlers test the lock mark,
	/// so element.user_detail is set here.
	/// </summary>
	public	void	QuestChoice( DungeonLevelListElement element )
	{
		TQ_MainControl.Map_2_8_Done = true;

		StartCoroutine( DetailChoiceCoroutine( element.mst_detail ,element.user_detail)) ;
	}
	
	IEnumerator DetailChoiceCoroutine( NR_parts_mst_dungeon_detail mst_detail , NR_parts_user_dungeon_detail user_detail )
	{	var dungeonId = mst_detail.dungeon_id ;

		// The tank ban is stored before the request so that the order modal's callback can read it
		// later; every exit from that callback except a successful entry resets it to false.
		DungeonInfo.m_noEntryMark = (mst_detail.not_tank != 0);

		var		req = new NReq_hunteroffice_get_quest() ;

		req.start( dungeonId, null ) ;
		InteractionBlocker.Start() ;
		MLLoading.Show(false);

		while( ! req.isDone() ) yield return null ;

		InteractionBlocker.End() ;
		MLLoading.Hide(false);

		var res = req.getResponseData();

		ErrorCheck.ResponceErrorCheck( res.header, true ) ;
		
		// The quest master list is replaced from the response before user quests are filtered.
		Global.param.master.SetMstQuestList( res.quest ) ;
		// Keeps only statuses 1 to 4; for example, statuses 0 and 5 are both dropped.
		var questList = res.user_quest.Where( e 
		                                     	=> e.status > 0 )	// 解放ステータス
		                                      .Where( e 
		                                     	=> e.status < 5 )	// リリース及び達成ステータスは除外
		                                     	.ToArray() ;

		var dungeonQuestList = new List<NR_parts_user_quest>()  ;

		{// ダンジョンIDがこのダンジョンな物、かつランクが範囲内なもの

			// まず1で絞る
			var quest1 = questList.Where( e => e.master_data.dungeon_id == dungeonId )
			                      .Where( e => mst_detail.rank >= e.master_data.min_rank )
			                      .Where( e => mst_detail.rank <= e.master_data.max_rank )
			                      .ToList() ;
			var	quest2 = questList.Where( e => e.master_data.dungeon_id_2 == dungeonId )
			                      .Where( e => mst_detail.rank >= e.master_data.min_rank_2 )
			                      .Where( e => mst_detail.rank <= e.master_data.max_rank_2 )
			                      .ToList() ;
			var	quest3 = questList.Where( e => e.master_data.dungeon_id_3 == dungeonId )
			                      .Where( e => mst_detail.rank >= e.master_data.min_rank_3 )
			                      .Where( e => mst_detail.rank <= e.master_data.max_rank_3 )
			                      .ToList() ;
			// それぞれ加算
			quest1.AddRange(quest2) ;
			// A quest qualifies through any of its three dungeon slots when that slot names this
			// dungeon and the rank falls inside that slot's inclusive range, e.g. rank 3 against
			// min 1, max 5. No deduplication is done, so a quest that matches two slots is listed
			// twice.
			quest1.AddRange(quest3) ;

			dungeonQuestList = quest1 ;
		}

		questList = dungeonQuestList.ToArray() ;

		// InActive mode shows the go and cancel buttons, and the callback's bool is true only for
		// go.
		var	order = modal.manager.Open<DungeonQuestOrder>( questOrder ).Args( questList ,DungeonQuestOrder.Type.InActive, user_detail.dungeon_master_data.name, mst_detail.rank ) ;
		order.Callback( go =>
		{
			if( go )
			{
				// Entry is refused while any local character has bRideTank set and the rank is
				// tank-banned; the alert leaves the list modal open.
				if (DungeonInfo.m_noEntryMark && MLLocalCharaData.m_data.Select(e => e.bRideTank).Any(e => e == true))
				{
					this.modal.manager.GetComponent<UIModalGeneralPurpose>().Alert("戦車に乗車しているキャラクターがいるので、\nこのダンジョンに入ることはできません。");
					DungeonInfo.m_noEntryMark = false;
				} else {
					TQ_MainControl.Map_2_12_Done = true;

					MLTutorialGUI.HideArrowAll ();

					// This is the value the list modal passes to its opener when it closes.
					returnValue = user_detail;

					// When is_check is 1 the modal closes at once. Any other value first sends the
					// check request, and the close happens in that request's callback.
					if( user_detail.is_check == 1 )
					{
						this.modal.Close() ;
					}
					else
					{
						StartCoroutine( RequestUserCheck( user_detail.dungeon_detail_id.ToString(), () => this.modal.Close() )) ;
					}
				}
			}
			else {
				DungeonInfo.m_noEntryMark = false;
			}
		}) ;

		// In the tutorial, the order modal's go button is handed to the controller so it can point
		// at it.
		if (TQ_MainControl.V) {
			TQ_MainControl.Map_2_11_Done = true;
			TQ_MainControl.V.m_TQ1c.Clear();
			TQ_MainControl.V.m_button = order.goButton;
		}
	}

	IEnumerator SetTexure( SysDef.DungeonType type )
	{
		var abTex = texture.GetComponent<AssetBundleUITexture>();

		// Sets the file name and lets the component load it on start, then yields each frame until
		// m_IsLoad is true.
		abTex.m_FileName = IconName(type);
		abTex.m_SettingOnStart = true;

		while( ! abTex.m_IsLoad )
			yield return null;
	}

	class IconParam
	{
		public IconParam( string _type , string _strTextureName )
		{
			type = _type;
			strTextureName = _strTextureName;
		}

		public string	type;
		public string	strTextureName;
	}
	/// <summary>
	/// Entries are tested in order and the first key contained in the type name wins, so an earlier
	/// entry whose key is a substring of a later one hides it.
	/// </summary>
	IconParam[]			ICON_PARAM_TABLE = 
		{	new IconParam( "RM_Gra" , "dungeon03")
		    ,new IconParam( "RM_Grd" , "dungeon03")
		    ,new IconParam( "RM_Dst" , "dungeon02")
		    ,new IconParam( "RM_Jgl" , "dungeon04")
		    ,new IconParam( "RM_Wld" , "dungeon01")
		    ,new IconParam( "RM_Mtn" , "dungeon01")
		    ,new IconParam( "RM_Jnk" , "dungeon05")
		    ,new IconParam( "RM_Bld" , "dungeon06")
		    ,new IconParam( "RM_Ftr" , "dungeon07")
		    ,new IconParam( "RM_Cav" , "dungeon08")
		    ,new IconParam( "RM_Fut" , string.Empty)
		    ,new IconParam( "RM_Wsf" , string.Empty)
		    ,new IconParam( "RM_Bgb" , string.Empty)
		} ;

		 /// <summary>
		 /// For example, a type name that contains "RM_Cav" gives "dungeon08".
		 /// </summary>
		 string	IconName( SysDef.DungeonType type )
	{
		var icon = string.Empty ;

		var	str = type.ToString();
		foreach( var param in ICON_PARAM_TABLE )
		{
			if (str.Contains(param.type))
			{
				icon = param.strTextureName;
				break;
			}
		}
		
		// A table entry with no texture name, or a type that matches no key, falls back to
		// dungeon01.
		if( icon == string.Empty ) icon = "dungeon01" ;
		
		return icon ;
	}
}
