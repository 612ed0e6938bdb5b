/*
 * Debug menu scene. _start fills m_Buttons with labelled actions that change scene, create or
 * remove a garage item model, reset tutorial state or open the battle help modal. OnGUI draws one
 * button per entry in dictionary order and places each with setPos in a three-column grid sized
 * for ten rows.
 */
using UnityEngine;

using UniLinq;

using System.Collections.Generic;

public class ZendadexTestScene : MLSceneBase
{
    /// <summary>
    /// Item code passed to m_item_viewer.CreateModel by the model button.
    /// </summary>
    public string m_item_code;
    [Space(5)]
	public GarageItemViewer m_item_viewer;

	public UIModalManager m_manager;
	public BattleModalHelp m_help;

	#region Buttons

	Dictionary<string, System.Action> m_Buttons;
	
	#endregion


    protected override void _awake()
    {
    }

    protected override void _start()
    {
		m_Buttons = new Dictionary<string, System.Action>(){
			{
				"NGUI",
				() => { MLSceneManager.ChangeScene( "ZendadexTestNGUI" ); }
			},

			{
				"NGUIAsset",
				() => { MLSceneManager.ChangeScene( "ZendadexTestNGUIAsset" ); }
			},

			{
				"倉庫",
				() => { MLSceneManager.ChangeScene("WarehouseScene"); }
			},

			{
				"ハンターオフィス",
				() => { MLSceneManager.ChangeScene("HunterOfficeScene"); }
			},

			{
				"ガレージ",
				() => { MLSceneManager.ChangeScene("GarageScene"); }
			},

			{
				"ラボ",
				() => { MLSceneManager.ChangeScene("LaboScene"); }
			},
			
			{
				"モデル表示",
				() => { m_item_viewer.CreateModel( m_item_code );}
			},
			
			{
				"モデル削除",
				() => { m_item_viewer.DestroyModel(); }
			},

			{
				"チュートリアル初期化",
				() => {
					this._initTutorial();
				}
			},

			{
				"クエスト03",
				() => {
					this._setTutorialQuest03();
				}
			},

			{
				"戦闘ヘルプ",
				() => {
					// Opens the battle help modal through m_manager with "?" as its argument.
					m_manager.Open(m_help).Args("?");
				}
			},

			{
				"戻る",
				() => { MLSceneManager.ChangeScene("DebugMenuScene"); }
			},
		};
	}

    protected override void _update(float i_DeltaTime)
    {
	}


	protected override void _destroy()
	{
	}

	private void OnGUI()
	{
		float MARGIN_X = 0.04f * Screen.width;
		float MARGIN_Y = 0.03f * Screen.height;

		float NOW_X = MARGIN_X;
		float NOW_Y = MARGIN_Y;

		float INTERSPACE_X = 0.015f * Screen.width;
		float INTERSPACE_Y = 0.015f * Screen.height;

		float height = (Screen.height - NOW_Y * 2.0f - INTERSPACE_X * 2.0f) / 10.0f;
		float width = (Screen.width - MARGIN_X * 2.0f - INTERSPACE_X * 2.0f) / 3.0f;


		m_Buttons.ToArray().Do(
			(cell, i) =>
			{
				// setPos moves NOW_X and NOW_Y from the entry's index. y advances before index 0
				// too, so the first row starts one row step below MARGIN_Y.
				this.setPos( i, ref NOW_X, ref NOW_Y );

				if(GUI.Button(new Rect(NOW_X, NOW_Y, width, height), cell.Key))
				{
					cell.Value();
				}
			}
		);
	}

	void _initTutorial()
	{
		MLTutorialManager.Initialize( false, MLConstantEnum.Tutorial.TP_END );
	}
	void _setTutorialQuest03()
	{
		// The tutorial manager is first initialized with false and TP_END. The TQ_MainControl
		// steps then run, and the manager is initialized again with true at the TQ3 step.
		MLTutorialManager.Initialize( false, MLConstantEnum.Tutorial.TP_END );

		//TQ_MainControlが作られていて無かったら作ってやる
		TQ_MainControl.CreateIfTutorial_OR_DestroyIfNot();
		//もし壊すほどでもないが消したほうがいいやつを消す
		TQ_MainControl.ResetFlags( );

		MLTutorialManager.Initialize( true, MLConstantEnum.Tutorial.TP_TQ3_GO_DEUNGEON );
	}

	public void setPos( int ct, ref float x, ref float y)
	{
		float MARGIN_X = 0.04f * Screen.width;
		float MARGIN_Y = 0.03f * Screen.height;

		float INTERSPACE_X = 0.015f * Screen.width;
		float INTERSPACE_Y = 0.015f * Screen.height;

		float height = (Screen.height - MARGIN_Y * 2.0f - INTERSPACE_X * 2.0f) / 10.0f;
		float width = (Screen.width - MARGIN_X * 2.0f - INTERSPACE_X * 2.0f) / 3.0f;


		x = MARGIN_X + (width + INTERSPACE_X) * (ct % 3);
		// At 1920×1080 the height is (1080 − 64.8 − 57.6) / 10 = 95.76, so the first row sits at
		// 32.4 + 95.76 + 28.8 = 156.96.
		if(ct % 3 == 0) y = y + (height + INTERSPACE_X);
	}
}
