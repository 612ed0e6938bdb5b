/*
 * Shows one lottery result either as an item or as a voice pack, switching between the item and
 * voice sub-objects. For a voice pack it gathers every voice in the master list that belongs to
 * the pack. A small state machine, started in the wait state and ticked each Update, plays one of
 * those voices per voice click in turn. It keeps the play animation on until the audio reports
 * that playback has ended.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;


public class LotteryResultElement : MonoBehaviour
{
	#region Common

	[Header( "Common" )]
	public UISprite rarity;
	public UISprite icon;
	public UISprite newIcon;

	#endregion Common

	#region Item

	[Header( "Item" )]
	public UILabel getName;
	public GameObject itemObject;
	public UIButton detailButton;
	public UILabel enhance;

	private UIModalItemDetailPack detailModalManager;
	private IItemPropertyMaster itemProperty;

	#endregion Item

	#region Voice

	[Header( "Voice" )]
	public GameObject voiceObject;
	public UILabel voicePackName;
	public UILabel cvName;
	public UISprite voiceButtonAnimation;
	private SimpleStateMachine m_sm = new SimpleStateMachine();

	private List<NR_parts_mst_voice> voiceList;
	private int voiceIndex;

	#endregion Voice

	private void Start()
	{
		m_sm.Goto( _wait );
	}

	private void Update()
	{
		m_sm.Update();
	}

	public void SetItemParam( IItemPropertyMaster itemProperty, UIModalItemDetailPack detailModalManager = null )
	{
		this.itemProperty = itemProperty;
		this.detailModalManager = detailModalManager;

		itemObject.SetActive( true );
		voiceObject.SetActive( false );

		enhance.enabled = false;
		getName.text = itemProperty.GetNameForDisplay();
		newIcon.enabled = itemProperty.IsNewGetItem();
		rarity.spriteName = itemProperty.GetRaritySpriteName();
		icon.spriteName = itemProperty.icon;
		icon.MakePixelPerfect();
		// The detail button is shown only when a modal manager is given, matching the null check
		// in OnClickDetail.
		detailButton.gameObject.SetActive( detailModalManager != null );
	}

	public void SetVoiceParam( NR_parts_mst_voice_pack voiceProperty )
	{
		itemObject.SetActive( false );
		voiceObject.SetActive( true );

		voicePackName.text = voiceProperty.GetNameForDisplay();
		cvName.text = voiceProperty.cv;
		newIcon.enabled = AppUtility.IsNewGetVoicePack( voiceProperty.voice_pack_id );
		rarity.spriteName = "rarityBg99";
		icon.spriteName = voiceProperty.gender == 1 ? "iEquipVoiceM" : "iEquipVoiceF";
		icon.MakePixelPerfect();
		detailButton.gameObject.SetActive( false );

		// Filters the voice master key-value collection by pack id; the list order follows that
		// collection's enumeration order.
		voiceList = Global.param.master.mst_voice_list.Where( e => e.Value.voice_pack_id == voiceProperty.voice_pack_id ).Select( e => e.Value ).ToList();
		voiceIndex = 0;
	}

	private void _wait( bool i_bFirst )
	{
	}

	private void _play( bool i_bFirst )
	{
		if ( i_bFirst )
		{
			// On entering, plays the voice at voiceIndex and then advances the index with
			// wraparound, e.g. with 3 voices successive clicks play 0, 1, 2, 0.
			AudioManager.PlayVoice( voiceList[voiceIndex].voice_file, true );
			voiceButtonAnimation.enabled = true;
			voiceIndex++;
			voiceIndex = voiceIndex % voiceList.Count;
		}
		else
		{
			// On later frames it waits until the voice source reports PlayEnd before turning off
			// the animation and going back to _wait.
			if ( !AudioManager.Voice.status.Equals( CriAtomSource.Status.PlayEnd ) ) return;
			voiceButtonAnimation.enabled = false;
			m_sm.Goto( _wait );
		}
	}

	public void OnClickDetail()
	{
		if ( itemProperty != null && detailModalManager != null )
		{
			var bak = detailModalManager.m_kind;
			detailModalManager.m_kind = ModalItemDetailBase.KIND.OK;
			detailModalManager.SetItemId( itemProperty.item_id, false, _ => { } );
			detailModalManager.m_kind = bak;
		}
	}

	public void OnClickVoice()
	{
		m_sm.Goto( _play );
	}
}
