/*
 * Holds the tutorial-quest state as one optional singleton plus many static step flags that other
 * tutorial code reads and sets. CreateIfTutorial_OR_DestroyIfNot creates the singleton under
 * Global.staticObject while a tutorial runs and destroys it otherwise. Its Start adds the three
 * per-quest controllers, fills the quest id list, turns debug encounters off and clears every
 * flag. The computed properties derive the quest id, encounter rules and battle phases from
 * MLTutorialManager and the TQ3 controller. Because the flags are static they outlive the
 * singleton, so ResetFlags is what returns them to false.
 */
using UnityEngine;
using System.Collections.Generic;

public class TQ_MainControl : MonoBehaviour {


	[SerializeField]
	public DungeonLevelListElement[] m_elements;
	[SerializeField]
	public UIButton m_button;

	public long m_user_quest_id;

	/// <summary>
	/// This is static, so it survives destroying the singleton; ResetFlags sets it back to 0.
	/// </summary>
	public static int m_iGetNum = 0;

	public TQ1_Control m_TQ1c;
	public TQ2_Control m_TQ2c;
	public TQ3_Control m_TQ3c;

	//Map
	public static bool Map_DoneSceneChanged;
	public static bool Map_GoingToDungeon;
	public static bool Map_DisableAllInput;
	public static bool Map_2_6_CanTouchUP_Only;
	public static bool Map_2_6_Done;
	public static bool Map_2_8_CanTouchUP_Only;
	public static bool Map_2_8_Done;
	public static bool Map_2_9_CanTouchUP_Only;
	public static bool Map_2_9_Done;
	public static bool Map_2_11_CanTouchUP_Only;
	public static bool Map_2_11_Done;
	public static bool Map_2_12_CanTouchUP_Only;
	public static bool Map_2_12_Done;

	//Dungeon
	public static bool Dungeon_DoneSceneChanged;
	public static bool Dungeon_DisableAllInput;
	public static bool Dungeon_2_2_CanTouchUP_Only;
	public static bool Dungeon_2_2_Done;
	public static bool Dungeon_2_3_Done;
	public static bool Dungeon_2_4_Done;
	public static bool Dungeon_2_4_SceneChanged;
	public static bool Dungeon_2_6_CanTouchUP_Only;
	public static bool Dungeon_2_6_Done;

	//MyPage
	public static bool MyPage_DoneSceneChanged;

	//--DG_2_3
	public static bool Dungeon_2_3_2_CanHit_Only;
	public static bool Dungeon_2_3_3_CanHit_Only;
	public static bool TQ2_Dungeon_2_3_1_Done;
	public static bool TQ2_Dungeon_2_3_2_Done;
	public static bool TQ2_Dungeon_2_3_3_Done;
	public static bool TQ2_Dungeon_2_3_4_Done;
	public static bool TQ2_Dungeon_2_3_6_Done;
	public static bool TQ2_Dungeon_2_3_7_Done;

	//Battle
	public static bool Battle_DoneSceneChanged;
	public static bool Battle_Free_Cmd;
	public static bool Battle_EnableAuto;
	public static bool Battle_EnableAttack;
	public static bool Battle_ClickAttack;
	public static bool Battle_EnableSelectTarget;
	public static bool Battle_EnebleSelectKarrapolitan;
	public static bool Battle_TargetOnKarrapolitan;
	public static bool Battle_LockOnTarrapolitan;
	public static bool Battle_EnableTargetAttack;
	public static bool Battle_3_3_Done;
	public static bool Battle_3_4_Done;
	public static bool Battle_3_5_Done;
	public static bool Battle_3_6_Done;
	public static bool Battle_3_9_Done;
	public static bool Battle_3_11_Done;
	public static bool Battle_3_12_Done;
	public static bool Battle_3_13_Start;
	public static bool Battle_3_13_StartRecovery;
	public static bool Battle_3_13_DoneRecovery;
	public static bool Battle_3_13_StartAttack;
	public static bool Battle_3_13_Done;
	public static bool Battle_3_22_BfStart;
	public static bool Battle_3_22_Start;
	public static bool Battle_3_22_Done;
	public static bool Battle_3_25_Start;
	public static bool Battle_3_26_Done;
	public static bool Battle_Free_Win;

	//-------------------------------------------------
	private static List< string > m_tutorial_quest_guid_list = new List< string >();

	//-------------------------------------------------
	public static TQ_MainControl V
	{
		get;
		private set;
	}

	//-------------------------------------------------
	public static void CreateIfTutorial_OR_DestroyIfNot()
	{
		if( MLTutorialManager.IsTutorial() )
		{
			if( V == null ){
				// The object is created once; while V is set, later calls during a tutorial keep
				// the same object.
				GameObject tmp =  new GameObject( typeof( TQ_MainControl ).Name );
				tmp.transform.parent = Global.staticObject.transform;
				V = tmp.AddComponent<TQ_MainControl>();
			}
		}
		else
		{
			Delete_IfExists();
		}
	}

	//-------------------------------------------------
	public static void Delete_IfExists()
	{
		if( V != null )
		{
			// V is cleared together with the destroy, so a later call during a tutorial builds a
			// fresh instance.
			GameObject.Destroy( V.gameObject );
			V = null;
		}
	}

	//==================================================
	public static string m_quest_id
	{
		get{
			// The three checks exclude each other because each compares the same current tutorial
			// quest, so at most one id is returned. Outside a tutorial, or for any other quest,
			// the result is empty.
			if( Dungeon_RoomSet_TQ1 ){ return "qid_00000";}
			if( Dungeon_RoomSet_TQ2 ){ return "qid_00001";}
			if( Dungeon_RoomSet_TQ3 ){ return "qid_00002";}
			return string.Empty;
		}
	}




	//=========================================================================
	void Start()
	{
		// The controllers are added to this GameObject, so they are destroyed together with the
		// singleton.
		m_TQ1c = gameObject.AddComponent<TQ1_Control>();
		m_TQ2c = gameObject.AddComponent<TQ2_Control>();
		m_TQ3c = gameObject.AddComponent<TQ3_Control>();
		m_tutorial_quest_guid_list.Add("109c54");
		m_tutorial_quest_guid_list.Add("afe584");
		m_tutorial_quest_guid_list.Add("7d538b");
		m_tutorial_quest_guid_list.Add("990b9b");

		// Debug encounters start off. Update turns them on every frame while the third tutorial
		// quest is active, and nothing here turns them off again.
		MLDebugDungeon.Encount.m_use = false;

		ResetFlags();
	}

	void Update()
	{
		// チュートリアルクエストのときはデバッグエンカウントを強制する
		if( Dungeon_RoomSet_TQ3 ){
			MLDebugDungeon.Encount.m_use = true;
		}
	}

	//-------------------------------------------------
	public static void ResetFlags()
	{	//Map
		// Every step flag, including Battle_3_25_Start, is cleared here.
		Map_DoneSceneChanged = false;

		Map_GoingToDungeon      = false;
		Map_DisableAllInput     = false;

		Map_2_6_CanTouchUP_Only = false;
		Map_2_6_Done            = false;

		Map_2_8_CanTouchUP_Only = false;
		Map_2_8_Done            = false;

		Map_2_9_CanTouchUP_Only = false;
		Map_2_9_Done            = false;

		Map_2_11_CanTouchUP_Only= false;
		Map_2_11_Done           = false;

		Map_2_12_CanTouchUP_Only= false;
		Map_2_12_Done           = false;


		//Dungeon
		Dungeon_DoneSceneChanged= false;

		Dungeon_DisableAllInput = false;

		Dungeon_2_2_CanTouchUP_Only = false;
		Dungeon_2_2_Done         = false;

		Dungeon_2_3_Done         = false;

		Dungeon_2_4_Done         = false;
		Dungeon_2_4_SceneChanged = false;

		Dungeon_2_6_CanTouchUP_Only = false;
		Dungeon_2_6_Done         = false;


		//MyPage
		MyPage_DoneSceneChanged  = false;
		// The counter is reset along with the MyPage flags, so ResetFlags also brings it back to
		// 0.
		m_iGetNum = 0;


		//--DG_2_3
		Dungeon_2_3_2_CanHit_Only = false;
		Dungeon_2_3_3_CanHit_Only = false;
		TQ2_Dungeon_2_3_1_Done = false;
		TQ2_Dungeon_2_3_2_Done = false;
		TQ2_Dungeon_2_3_3_Done = false;
		TQ2_Dungeon_2_3_4_Done = false;
		TQ2_Dungeon_2_3_6_Done = false;
		TQ2_Dungeon_2_3_7_Done = false;


		//Battle
		Battle_DoneSceneChanged = false;
		Battle_Free_Cmd = false;
		Battle_EnableAuto = false;
		Battle_EnableAttack = false;
		Battle_ClickAttack = false;
		Battle_EnableSelectTarget = false;
		Battle_EnebleSelectKarrapolitan = false;
		Battle_TargetOnKarrapolitan = false;
		Battle_LockOnTarrapolitan = false;
		Battle_EnableTargetAttack = false;
		Battle_3_3_Done = false;
		Battle_3_4_Done = false;
		Battle_3_5_Done = false;
		Battle_3_6_Done = false;
		Battle_3_9_Done = false;
		Battle_3_11_Done = false;
		Battle_3_12_Done = false;
		Battle_3_13_Start = false;
		Battle_3_13_StartRecovery = false;
		Battle_3_13_DoneRecovery = false;
		Battle_3_13_StartAttack = false;
		Battle_3_13_Done = false;
		Battle_3_22_BfStart = false;
		Battle_3_22_Start = false;
		Battle_3_22_Done = false;
		Battle_3_25_Start = false;
		Battle_3_26_Done = false;
		Battle_Free_Win = false;
	}

	//-------------------------------------------------
	public static bool DisableDrumPad
	{
		get
		{
			// This is true only when dungeon input is blocked and the 2_2 touch-up exception is
			// not active; with both flags true the pad stays usable.
			if( Dungeon_DisableAllInput &&
			   ! Dungeon_2_2_CanTouchUP_Only )
			{
				return true;
			}
			return false;
		}
	}

	//-------------------------------------------------
	public void Init()
	{
		// This forwards to the three controllers created in Start, so it fails on null fields if
		// called before Start has run.
		m_TQ1c.Init();
		m_TQ2c.Init();
		m_TQ3c.Init();
	}

	//-------------------------------------------------
	public static List< string > tutorial_quest_guid_list{
		// The getter returns the live static list, not a copy, so callers that change it change
		// the shared one.
		get{ return m_tutorial_quest_guid_list; }
	}

	//-------------------------------------------------
	public static bool Map_DisableEncount
	{
		get{
			// Map encounters are off for the whole tutorial, whatever quest is running.
			return MLTutorialManager.IsTutorial();
		}
	}
	//-------------------------------------------------
	public static bool Dungeon_DisableEncount
	{
		get{
			// This has the same condition as Dungeon_RoomSet_TQ3 and Battle_TQ3: true only while
			// the tutorial runs its third quest.
			return MLTutorialManager.IsTutorial() &&
				   MLTutorialManager.GetTutorialQuest() == TutotialQuest.TQ_3;
		}
	}

	//-------------------------------------------------
	public static bool Dungeon_RoomSet_TQ1
	{
		get{
			return MLTutorialManager.IsTutorial() &&
				   MLTutorialManager.GetTutorialQuest() == TutotialQuest.TQ_1;
		}
	}
	//-------------------------------------------------
	public static bool Dungeon_RoomSet_TQ2
	{
		get{
			return MLTutorialManager.IsTutorial() &&
				   MLTutorialManager.GetTutorialQuest() == TutotialQuest.TQ_2;
		}
	}
	//-------------------------------------------------
	public static bool Dungeon_RoomSet_TQ3
	{
		get{
			return MLTutorialManager.IsTutorial() &&
				   MLTutorialManager.GetTutorialQuest() == TutotialQuest.TQ_3;
		}
	}

	//-------------------------------------------------
	public static bool Battle_TQ3
	{
		get{
			return MLTutorialManager.IsTutorial() &&
				   MLTutorialManager.GetTutorialQuest() == TutotialQuest.TQ_3;
		}
	}
	//-------------------------------------------------
	public static bool Battle_TQ3_First
	{
		get{
			// The result is false when the singleton or its TQ3 controller does not exist, so it
			// can be read outside the tutorial without a null check.
			return V != null && V.m_TQ3c != null &&
				   V.m_TQ3c.Is_FirstBattle();
		}
	}
	//-------------------------------------------------
	public static bool Battle_TQ3_Second
	{
		get{
			return V != null && V.m_TQ3c != null &&
				   V.m_TQ3c.Is_SecondBattle();
		}
	}



	//-------------------------------------------------
	public static bool Battle_MyTurn
	{
		get{
			// Each link is null-checked in order. The result is true only when a round exists, it
			// has a current unit and that unit's bPlayerOrEnemy flag is set.
			return    Battle2Info.roundData != null &&
					  Battle2Info.roundData.GetCurUnit() != null &&
					  Battle2Info.roundData.GetCurUnit().bPlayerOrEnemy;
		}
	}
}
