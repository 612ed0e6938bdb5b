/*
 * Test scene whose three public click handlers each start a coroutine. Each coroutine raises
 * InteractionBlocker and MLLoading, waits until Global.param.user and its user_param exist, opens
 * a modal through modalManager, and then lowers both again. The first loads a dungeon from a
 * server request and opens its level list. The second requests receivable quests and opens the
 * order list. The third opens the get-on/off modal for the main team.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniLinq;

public class RalvidexTestSceneForNGUI : MLSceneBase
{
	public UIModalManager modalManager;
    public UIModalGeneralPurpose generalModalManager;
    public DungeonLevelList modal01;
	public DungeonQuestOrder modal02;
	public DungeonGetOnOff modal03;

    #region DUNGEON_OPEN

    public void OnClick01()
    {
        StartCoroutine(OnClick01Coroutine());
    }

    // マスター待ち
    IEnumerator OnClick01Coroutine()
    {
        InteractionBlocker.Start();
        MLLoading.Show();

		while (Global.param.user == null || Global.param.user.user_param == null) { yield return null; }

        var map = Global.param.master.mst_map_list.RandomElement().Value;
        // Picks a random map, then the entry with dungeon_id dg_0001 among that map's dungeons.
        var dungeon = Global.param.master.mst_dungeon_list.Where(e => e.Value.map_id == map.map_id).FirstOrDefault(e => e.Value.dungeon_id == "dg_0001").Value;
        var itr = OpenDungeonLevelModal(dungeon, e =>
        {
            if (e != null)
            {
            }
        });
		// Steps the nested iterator by hand and yields each value it yields, so this coroutine
		// waits exactly as it does. An early yield break there still falls through to End and Hide
		// below.
		while (itr.MoveNext()) { yield return itr.Current; }

        InteractionBlocker.End();
        MLLoading.Hide();
	}

    /// <summary>
	///
	/// マップで選択したダンジョンのレベル一覧を表示
	/// 
	/// </summary>
	/// <returns>The dungeon level modal.</returns>
	IEnumerator OpenDungeonLevelModal(NR_parts_mst_dungeon dungeon, System.Action<NR_parts_user_dungeon_detail> callback)
	{
        var req = new NReq_dungeon_get_dungeon();
		req.start(dungeon.map_id, dungeon.dungeon_id);
		while (!req.isDone()) yield return null;
        var res = req.getResponseData();

		// A true result from the error check ends the coroutine before any modal opens.
		if (ErrorCheck.ResponceErrorCheck(res.header, true))
		{
			yield break;
		}

        // A null or empty detail list shows an alert instead, and callback receives null once the
        // alert starts closing.
        if (res.user_dungeon_detail == null || !res.user_dungeon_detail.Any())
        {
			generalModalManager.Alert("このダンジョンには現在侵入できません。")
			    .onCloseStarted.AddOnce(() => callback(null));
        }
        else modalManager.Open(modal01).Args(res.user_dungeon_detail, dungeon).Callback(callback);
	}

    #endregion

    #region QUEST_ORDER

    public void OnClick02()
    {
        StartCoroutine(OnClick02Coroutine());
    }
    // マスター待ち
    IEnumerator OnClick02Coroutine()
    {
        InteractionBlocker.Start();
        MLLoading.Show();

        while (Global.param.user == null || Global.param.user.user_param == null) yield return null;

        {
            var req = new NReq_hunteroffice_get_receive_quest();
            req.start();
            while (!req.isDone()) yield return null;
            var res = req.getResponseData();
            ErrorCheck.ResponceErrorCheck(res.header, true);

            // Quest entries from the response are stored into master data before the order modal
            // is opened with the user's quests.
            Global.param.master.SetMstQuestList(res.quest);

            var questList = res.user_quest;
            modalManager.Open(modal02).Args(questList, DungeonQuestOrder.Type.InOrder, string.Empty, 0);
        }
        InteractionBlocker.End();
        MLLoading.Hide();
    }
    #endregion

    #region GET_ON_OFF

    public void OnClick03()
    {
        StartCoroutine(OnClick03Coroutine());
    }
    // マスター待ち
    IEnumerator OnClick03Coroutine()
    {
        InteractionBlocker.Start();
        MLLoading.Show();

        int cnt = 0;

        while (Global.param.user == null || Global.param.user.user_param == null) yield return null;
        while (Global.param.user.GetUserMainTeam() == null)
        {
            // Gives up after 90 frames, lifting the blocker and loading screen first.
            if (++cnt >= 90)
            {
                InteractionBlocker.End();
                MLLoading.Hide();
                yield break;
            }
            yield return null;
        }

        var mainTeam = Global.param.main_team;

        // The leader, its tank and its ride flag are captured before the modal opens, so the
        // callback can compare them with the values after the modal closes with true.
        var preChara = mainTeam.chara_list[0];
        var preTank = preChara.tank;
        var preRide = preChara.bRideTank;

        modalManager.Open(modal03)
            .Args().Callback(b =>
        {
            if (b)
            {
                var chara0 = mainTeam.chara_list[0];
                var tank0 = chara0.tank;
                var ride0 = chara0.bRideTank;
                if (preChara == chara0 && preTank == tank0 && preRide != ride0)
                {
                }
            }
        });


        // Runs right after Open returns, so the blocker and loading screen do not wait for the
        // modal to close.
        InteractionBlocker.End();
        MLLoading.Hide();
    }

	#endregion
}
