/*
 * Loads the main team's avatars and tanks one after another and reports when all are done.
 * LoadParty fills the member queues once the avatar index is ready. LoadParty_disOthrModel first
 * removes cached avatar and tank data that is not in the team, then loads, then destroys this
 * object. In both modes Update steps the loder enumerator once per frame, and each model starts
 * only after the previous one's callback sets NextMake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PartyLoader : MonoBehaviour {

	/// <summary>
	/// Enumerator currently driven by Update; HowMany treats a non-null value as loading in
	/// progress.
	/// </summary>
	IEnumerator loder;
	Queue<string> avatars = new Queue<string>();
	Queue<string> tanks = new Queue<string>();
	/// <summary>
	/// Set by the finish callbacks to let load start the next model.
	/// </summary>
	bool NextMake;
	bool indexing;

	public int HowMany
	{
		// The +1 counts the active loader itself, or the index initialisation it waits for, so the
		// value stays above zero until loder is cleared, even when both queues are empty.
		get { return (loder != null || indexing) && avatars != null && tanks != null ? avatars.Count + tanks.Count + 1 : 0; }
	}

	void Update()
	{
		if (null != loder) loder.MoveNext();
	}

	public void LoadParty(System.Action collback = null)
	{
		NR_parts_user_team team = Global.param.user.GetUserMainTeam();
		
		// Queues are filled only after the index is ready; with no main team, the callback fires
		// at once and nothing loads. The load counts as pending until the index is ready.
		indexing = true;
		AvatarDataUtil.Instance.IndexInit_Async(() => {
			indexing = false;
			if (null == team) {
				if (null != collback){
					collback();
				}
				return;
			}
			// Each member adds one avatar and one tank; the helper pair is added only when
			// helper_flag is positive and helper data exists, giving 6 or 8 entries.
			avatars.Enqueue(team.leader_user_character_id.ToString());
			avatars.Enqueue(team.member1_user_character_id.ToString());
			avatars.Enqueue(team.member2_user_character_id.ToString());
			tanks.Enqueue(team.leader_user_tank_id.ToString());
			tanks.Enqueue(team.member1_user_tank_id.ToString());
			tanks.Enqueue(team.member2_user_tank_id.ToString());

			NR_parts_user_character helper = Global.param.user.GetUserHelperData(false);
			if (0 < team.helper_flag && null != helper) {
				avatars.Enqueue(helper.user_character_id.ToString());
				tanks.Enqueue(team.helper_user_tank_id.ToString());
			}
			
			loder = load(avatars, tanks, collback);
		});
	}

	public void LoadParty_disOthrModel(System.Action collback)
	{
		// These locals hide the fields, and HowMany reads the fields rather than these queues.
		Queue<string> avatars = new Queue<string>();
		Queue<string> tanks = new Queue<string>();
		NR_parts_user_team team = Global.param.user.GetUserMainTeam();
		avatars.Enqueue(team.leader_user_character_id.ToString());
		avatars.Enqueue(team.member1_user_character_id.ToString());
		avatars.Enqueue(team.member2_user_character_id.ToString());
		tanks.Enqueue(team.leader_user_tank_id.ToString());
		tanks.Enqueue(team.member1_user_tank_id.ToString());
		tanks.Enqueue(team.member2_user_tank_id.ToString());
		
		NR_parts_user_character helper = Global.param.user.GetUserHelperData(false);
		if (0 < team.helper_flag && null != helper) {
			avatars.Enqueue(helper.user_character_id.ToString());
			tanks.Enqueue(team.helper_user_tank_id.ToString());
		}

		// Delete runs first; its callback replaces loder with the load enumerator, so Update stops
		// stepping Delete and steps the new one.
		loder = Delete(avatars, tanks, ()=>{
			loder = load(avatars, tanks, ()=> {
				loder = null;
				if (null != collback){
					collback();
				}
				Destroy(gameObject);
			});
		});
	}

	void PhotoCheck (string id, System.Action collback)
	{
		AvatarModelData data = AvatarAssemblerAPI.GetAvatarData(id);
		if(null != data && null == data.photo){
			AvatarDataUtil.Instance.GetPhoto(id, collback);
		}else{
			collback();
		}
	}

	IEnumerator load(Queue<string> avatars, Queue<string> tanks, System.Action collback)
	{
		bool makeEnd = false;
		NextMake = true;

		while (!makeEnd) {

			if (NextMake) {
				NextMake = false;
				if (0 < avatars.Count) {
					string a = avatars.Dequeue();
					// Each returned model is handed back through ReturnModel, and an avatar whose
					// cached data has no photo fetches one before the next model starts.
					AvatarAssemblerAPI.LoadData(a,(e) => {
						AvatarAssemblerAPI.ReturnModel(e);
						PhotoCheck(a, ()=>{
							NextMake = true;
						});
					}, true);
					yield return null;
				}
				else if (0 < tanks.Count) {
					string t = tanks.Dequeue();
					TankAssemblerAPI.LoadData(t,(e) => {
						TankAssemblerAPI.ReturnModel(e);
						NextMake = true;
					}, true);
					yield return null;
				}else {
					// When both queues are empty, the callback runs once and the loop ends.
					if (null != collback){
						collback();
					}
					makeEnd = true;
				}
			}
			yield return null;
		}
		loder = null;
	}

	IEnumerator Delete(Queue<string> avatars, Queue<string> tanks, System.Action collback)
	{
		bool deleteEnd = false;
		// Keys are copied into lists so that entries can be deleted while the lists are walked.
		List<string> a_keys = new List<string>(AvatarAssemblerAPI.AvatarsDatas.avatars.Keys);
		int a_length = a_keys.Count;
		List<string> t_keys = new List<string>(TankAssemblerAPI.TankDatas.tanks.Keys);
		int t_length = t_keys.Count;
		int count = 0;

		while (!deleteEnd) {
			// A single counter covers both lists; tank keys are checked after all avatar keys,
			// offset by the avatar key count.
			if (count < a_length) {
				// Keys still used by the team are skipped within the same frame, while each
				// deletion costs a frame; with 3 avatar keys and 2 tank keys, count 3 checks
				// t_keys[0] and count 5 reaches the callback.
				if (avatars.Contains(a_keys[count])) {
					count ++;
					continue;
				}
				AvatarAssemblerAPI.AvatarsDatas.DeleteData(a_keys[count]);
			}
			else if (count < a_length + t_length) {
				if (tanks.Contains(t_keys[count - a_length])) {
					count ++;
					continue;
				}
				TankAssemblerAPI.TankDatas.DeleteData(t_keys[count - a_length]);
			}
			else {
				if (null != collback) collback();
			}
			count ++;
			yield return null;
		}
	}
}
