/*
 * Map scene root. Awake publishes this object as Map2D.instance, which CtrlDungeonIcon.ShowModal
 * uses. Start's coroutine waits for the UniSwf display root, builds the main map movie clip,
 * reuses or adds a MapSkillManager and attaches the clip. Update then keeps the clip's encounter
 * gauge level in step with walking progress.
 */
using UnityEngine;
using System.Collections;
using pumpkin.tween;
using pumpkin.events;
using System.Collections.Generic;

[RequireComponent(typeof(IT_Gesture))]
public class Map2D : Main2DBase {

	// 地図用のモーダルマネージャ
	public MapModalManager modalManager;

	public static Map2D instance { get; private set; }

	public MapMainMovieClip mainUIMovieClip { get; protected set; }
	public override MainUIMovieClip baseUIMovieClip { get { return mainUIMovieClip; } }
	public override CommonModalManager baseModalManager { get { return modalManager; } }
	public MapSkillManager mapSkillManager { get; private set; }

	public bool m_bStop = false;

	protected override void Awake() {
		base.Awake();
		instance = this;
	}

	// Use this for initialization
	void Start () {
		StartCoroutine(StartCoroutine());
	}

	IEnumerator StartCoroutine()
	{
		yield return null;

		while (UniSwf.layer == null || UniSwf.layer.root == null) yield return null;

		pumpkin.display.MovieClip mc = new pumpkin.display.MovieClip("Data/Swf/05_dungeon/s_mc_map_main.swf", "s_mc_map_main");
		mainUIMovieClip = new MapMainMovieClip();
		mainUIMovieClip.Init(mc);

		// An existing MapSkillManager.V is reused; otherwise one is added to this object and
		// initialized.
		if (MapSkillManager.V == null) {
			this.mapSkillManager = this.gameObject.AddComponent<MapSkillManager>();
			this.mapSkillManager.Init();
		} else {
			this.mapSkillManager = MapSkillManager.V;
		}

		UniSwf.layer.root.addChild(mainUIMovieClip.instance);
	}

	void Update() {
		if (mainUIMovieClip != null) {
			// Progress is a percentage of the walk count at which an encounter is decided, so 30
			// of 60 steps gives 50; the level is written only when it changes.
			float now_gauge = (float)DungeonInfo.m_now_walk_num / (float)DungeonInfo.m_multi_decide_encount_walk_num * 100f;
			int now_level = DungeonDB.GetEncountGaugeLevel(MLResumeControl.GetRecordScene(0), now_gauge);
			if (now_level != mainUIMovieClip.encountGauge.level) mainUIMovieClip.encountGauge.level = now_level;
		}
	}
}
