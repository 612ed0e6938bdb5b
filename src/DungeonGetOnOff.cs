/*
 * A modal that lets the player drag party characters between crew slots and tank slots, then
 * writes the chosen boarding back to MLLocalCharaData. Args must run first. It numbers the slots,
 * sets icons, binds up to four eligible characters and the four party tank slots, and seats riding
 * characters in their tanks. After each drop, the character elements call RefleshButton.
 * OnClickOKCoroutine rebuilds bRideTank and user_tank_id from where each character ended up, and
 * returnValue tells the caller whether OK or Cancel closed the modal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

/// <summary>
/// ダンジョンで搭乗するキャラクターの移動
/// </summary>
public class DungeonGetOnOff : UIModalPassingData<bool>
{
	/// <summary>
	/// Kind of slot a character can sit in; RefleshButton uses it to test whether every character
	/// is already in a crew slot.
	/// </summary>
	public enum DragFieldType
	{
		Tank,
		Crew,
	}

	#region DragAndDropTankElement
	[Header("Drag & Drop")]
	public DungeonGetOnOffTankElement tank01;
	public DungeonGetOnOffTankElement tank02;
	public DungeonGetOnOffTankElement tank03;
	public DungeonGetOnOffTankElement tank04;
	#endregion
	#region DragAndDropCrewElement
	public DungeonGetOnOffCrewElement crew01;
	public DungeonGetOnOffCrewElement crew02;
	public DungeonGetOnOffCrewElement crew03;
	public DungeonGetOnOffCrewElement crew04;
	#endregion
	#region DragAndDropCharaElement
	public DungeonGetOnOffCharaElement chara01;
	public DungeonGetOnOffCharaElement chara02;
	public DungeonGetOnOffCharaElement chara03;
	public DungeonGetOnOffCharaElement chara04;
	#endregion

	#region buttonElement
	[Header("Button")]
	public UIButton buttonGetOffAll;
	#endregion

	#region otherUIElement
	[Header("Others")]
	public BattlePartsTargetChara charaInfo;
	#endregion

	#region accessor
	/// <summary>
	/// Yields the current field values in fixed order on every enumeration, so index 0-3 lines up
	/// with the index into tankParams.
	/// </summary>
	public IEnumerable<DungeonGetOnOffTankElement> tankList
	{
		get
		{
			yield return tank01;
			yield return tank02;
			yield return tank03;
			yield return tank04;
		}
	}

	public IEnumerable<DungeonGetOnOffCrewElement> crewList
	{
		get
		{
			yield return crew01;
			yield return crew02;
			yield return crew03;
			yield return crew04;
		}
	}

	public IEnumerable<DungeonGetOnOffCharaElement> charaList
	{
		get
		{
			yield return chara01;
			yield return chara02;
			yield return chara03;
			yield return chara04;
		}
	}
	#endregion

	/// <summary>
	/// Builds the whole modal state and returns this for chaining. If no character passes the
	/// filter, it alerts and closes the modal instead.
	/// </summary>
	public DungeonGetOnOff Args()
	{
		// 枠に番号を振る
		crewList.Do((e, i) => e.number = i);
		// Chara element i and crew slot i share number i. CallbackNewParent and OnClickGetOff rely
		// on this to pair a character with its home crew slot.
		charaList.Do((e, i) => e.number = i);

		int p = 0;

		// アイコンの指定
		MLLocalCharaData.CHARADATA[] charaParams = MLLocalCharaData.m_data.ToArray();

		p = 0;
		// Element p shows the avatar photo of m_data[p]. p only advances for elements that have a
		// UITexture child, so an element without one uses up no m_data entry.
		foreach (DungeonGetOnOffCharaElement cd in charaList)
		{
			UITexture icon = cd.GetComponentInChildren<UITexture>();
			if (icon != null)
			{
				long IC_ID = MLLocalCharaData.m_data[p].user_character_id;
				if( AvatarAssemblerAPI.AvatarsDatas.avatars.ContainsKey( IC_ID.ToString() ) == true )
				{
					Texture2D tex = AvatarAssemblerAPI.AvatarsDatas.avatars[IC_ID.ToString()].photo;
					icon.mainTexture = tex;
					icon.enabled = true;
				}
				else
				{
					icon.enabled = false;
				}
				p++;
			}
		}

		p = 0;
		// Tank icons are keyed by the tank id of the character at the same m_data position, not by
		// the party tank list built below.
		foreach (DungeonGetOnOffTankElement td in tankList)
		{
			UITexture icon = td.GetComponentInChildren<UITexture>();
			if (icon != null)
			{
				long CM_ID = MLLocalCharaData.m_data[p].user_tank_id;
				if( TankAssemblerAPI.TankDatas.tanks.ContainsKey( CM_ID.ToString() ) == true )
				{
					Texture2D tex = TankAssemblerAPI.TankDatas.tanks[CM_ID.ToString()].photo;
					icon.mainTexture = tex;
					icon.enabled = true;
				}
				else
				{
					icon.enabled = false;
				}
				p++;
			}
		}

		List<MLLocalCharaData.CHARADATA> charaDatas = new List<MLLocalCharaData.CHARADATA>();
		foreach (MLLocalCharaData.CHARADATA data in MLLocalCharaData.m_data)
		{
			// Only characters with a nonzero id, hp above zero and a character_class other than
			// 210 are offered. If there are more than four, the Zip below drops the extras.
			if(data.user_character_id != 0 && data.hp > 0 && data.character_class != 210)
			{
				charaDatas.Add(data);
			}
		}

		long[] localTanks =
		{
			MLLocalCharaData.m_leader.user_tank_id,
			MLLocalCharaData.m_mem1.user_tank_id,
			MLLocalCharaData.m_mem2.user_tank_id,
			MLLocalCharaData.m_helper.user_tank_id
		};

		List<NR_parts_user_tank> currentTankParam = new List<NR_parts_user_tank>();

		// Zero ids and ids whose GetUserTankData(…, false) lookup returns null are skipped, so
		// currentTankParam can hold fewer than four entries.
		foreach(var lt in localTanks)
		{
			if (lt == 0)
			{
				continue;
			}
			var tankParam = Global.param.user.GetUserTankData(lt, false);
			if(tankParam == null)
			{
				continue;
			}
			else
			{
				currentTankParam.Add(tankParam);
			}
		}

		// For each of the four party slots (leader, mem1, mem2, helper), resolves the id again (0
		// stays 0) and takes the matching currentTankParam entry. The result always has four
		// items, and an item is null where nothing matches.
		var tankParams	=(
			from tankId in
			(
				from userTankId in new long[]
				{
					MLLocalCharaData.m_leader.user_tank_id,
					MLLocalCharaData.m_mem1.user_tank_id,
					MLLocalCharaData.m_mem2.user_tank_id,
					MLLocalCharaData.m_helper.user_tank_id
				}
				select userTankId == 0 ? 0 :
						Global.param.user.GetUserTankData(userTankId, true).user_tank_id
			)
			select currentTankParam.FirstOrDefault(tankParam => tankParam.user_tank_id == tankId)
		).ToList();
		
		// キャラのセット
		charaList.Do(e => e.gameObject.SetActive(false));
		// Zip stops at the shorter list. With two eligible characters, only chara01 and chara02
		// are shown and given a param; the rest stay hidden with a null param.
		foreach (var zip in charaDatas.Zip(charaList, (param, elem) => new { param, elem }))
		{
			zip.elem.gameObject.SetActive(true);
			zip.elem.SetParam(zip.param);
		}

		// 車両のセット
		p = 0;
		var fillDatas = new List<ZIP_FILL_DATA>();
		foreach (var changeEle in tankList)
		{
			ZIP_FILL_DATA fillData = new ZIP_FILL_DATA();

			// tankParams has four items, so each real slot p gets tankParams[p]. That item may be
			// null, which Reflesh shows as a no-ride slot.
			if (changeEle == null || p >= tankParams.Count)
			{
				fillData = new ZIP_FILL_DATA(new NR_parts_user_tank(), new DungeonGetOnOffTankElement());    // PrefabのPoolに入れない用の仮データ
			}
			else
			{ 
				fillData = new ZIP_FILL_DATA(tankParams[p], changeEle);	
			}

			if (fillData.element != null)
				fillData.element.SetParam(fillData.user_tank);

			fillDatas.Add(fillData);

			p++;
		}
		// fillDatas always has four items because tankList always yields four.
		this.tank01 = fillDatas[0].element;
		this.tank02 = fillDatas[1].element;
		this.tank03 = fillDatas[2].element;
		this.tank04 = fillDatas[3].element;

		// クルーのセット
		crewList.Do(e => e.SetParam());

		#region DragAndDropStatusSet
		float duration = UIDragFitParent.duration;  // 一時的にアニメーションのスピードを速める
		UIDragFitParent.duration = 0;   // 速度を0にしてすぐ配置　(本来は速度を変えた方が良いが、処理が重くて時間がかかるためこうしている)

		// A riding character is moved into the tank slot whose param has the same user_tank_id. A
		// character that is not riding, or whose tank has no slot, stays in its crew slot.
		charaList.Do(e =>
		{
			MLLocalCharaData.CHARADATA charaParam = e.param;
			if (charaParam == null)
				return;
			if (!charaParam.bRideTank)
				return;

			var tankEle = tankList.FirstOrDefault(elem => elem.param != null && elem.param.user_tank_id == charaParam.user_tank_id);
			if (tankEle == null)
				return;

			tankEle.dragFitParentElement.SetTarget(e.dragFitObject);                         // 車両にキャラクターを入れる
		});

		// Restores the saved duration so the player's own drags animate again.
		UIDragFitParent.duration = duration;
		#endregion

		// chara01 has a null param only when no character passed the filter, because Zip fills
		// slots from the first one.
		if (charaList.FirstOrDefault().param == null)
		{
			string strNoChannCaution = TextGet.GetText(StringTableKeys.KEY.getting_on_off_modal_no_char);
			{
				Dungeon2D.instance.modalManager.general.Alert(strNoChannCaution, null);
			}
			modal.Close();
			return this;
		}
		// キャラ情報の表示
		charaInfo.SetChara(charaList.FirstOrDefault().param, true, () => { });

		RefleshButton();

		return this;
	}

	/// <summary>
	/// Pairs a tank record with the slot element that shows it, while Args rebuilds the tank
	/// fields.
	/// </summary>
	public class ZIP_FILL_DATA
	{
		public NR_parts_user_tank user_tank;
		public DungeonGetOnOffTankElement element;

		public ZIP_FILL_DATA()
		{
		}

		public ZIP_FILL_DATA(NR_parts_user_tank _user_tank, DungeonGetOnOffTankElement _element)
		{
			user_tank = _user_tank;
			element = _element;
		}
	};

	#region ButtonCallbackFunc
	/// <summary>
	/// OKボタンが押された時
	/// </summary>
	public void OnClickOK()
	{
		StartCoroutine(OnClickOKCoroutine());
	}

	/// <summary>
	/// Cancelボタンが押された時
	/// </summary>
	public void OnClickCancel()
	{
		// false tells the caller nothing changed. Only OnClickOKCoroutine writes to m_data.
		returnValue = false;

		// モーダルを閉じるのみ
		modal.Close();
	}

	/// <summary>
	/// Moves character i into crew slot i for all four pairs, using the numbering from Args.
	/// </summary>
	public void OnClickGetOff()
	{
		// 全員下ろす
		crewList.Zip(charaList, (c, d) => new { c, d }).Do(e => e.c.dragFitParent.SetTarget(e.d.dragFitObject));
	}
	#endregion

	/// <summary>
	/// ボタンの反映
	/// </summary>
	public void RefleshButton()
	{
		if (buttonGetOffAll != null)
		{
			// Disabled only when every character, hidden ones included, sits in a crew slot. A
			// character whose parent lookup returns null keeps the button enabled.
			buttonGetOffAll.isEnabled = !charaList.All(e => (e.parent != null) && e.parent.fieldType == DragFieldType.Crew);
		}
	}

	public IEnumerator<YieldInstruction> OnClickOKCoroutine()
	{
		// The party's tank ids as they were before this edit; the cleanup below reassigns any of
		// them that end up unused.
		long[] localTanks =
		{
			MLLocalCharaData.m_leader.user_tank_id,
			MLLocalCharaData.m_mem1.user_tank_id,
			MLLocalCharaData.m_mem2.user_tank_id,
			MLLocalCharaData.m_helper.user_tank_id
		};

		// Clears every ride flag first, so only characters now in an accepted tank slot end up
		// riding.
		MLLocalCharaData.m_data.Do(e => e.bRideTank = false);

		// クルーの反映
		charaList.Do(e =>
		{
			if(e.param != null)
			{
				var tankParent = e.parent as DungeonGetOnOffTankElement;
				if (tankParent != null)
				{
					var tankUserParam = Global.param.user.GetUserTankData(tankParent.param.user_tank_id, false);
					// A character is seated only if the tank record exists and its state is
					// nonzero. Otherwise it stays not riding and loses its tank id in the crew
					// cleanup.
					if (tankUserParam != null && tankUserParam.state != 0)
					{
						e.param.user_tank_id = tankParent.param.user_tank_id;         // 戦車に乗った時にキャラクターのデータを書き換え		
						e.param.bRideTank = true;
					}
				}
			}
		});

		// クルーのお掃除
		MLLocalCharaData.m_data.Where(e => !e.bRideTank).Do(e => e.user_tank_id = 0);

		// 戦車のお掃除
		foreach (var user_tank_id in localTanks)
		{
			// A party tank id that no character references any more goes to the first m_data
			// character with an id and no tank, without setting it riding. For example, if nobody
			// rides the leader's tank, the first tankless character gets that id.
			if (user_tank_id == 0)
				continue;

			bool is_chain = false;
			foreach (MLLocalCharaData.CHARADATA data in MLLocalCharaData.m_data)
			{
				if (data.user_tank_id == user_tank_id)
				{
					is_chain = true; break;
				}
			}

			if (is_chain == false)
			{
				foreach (MLLocalCharaData.CHARADATA data in MLLocalCharaData.m_data)
				{
					//キャラがいて、戦車がまだ設定されていないなら
					if (data.user_character_id != 0 && data.user_tank_id == 0)
					{
						data.user_tank_id = user_tank_id;
						break;
					}
				}
			}
		}

		// true tells the caller that m_data now holds the new boarding.
		returnValue = true;
		modal.Close();

		yield break;
	}
}
