/*
 * A draggable character icon. SetParam binds a character record, shows its avatar photo or a dummy
 * icon, and hooks the drag callbacks, so it must run before any drag or press.
 */
using UniLinq;
using UnityEngine;

public class DungeonGetOnOffCharaElement : MonoBehaviour
{
	public int number { get; set; }
	public MLLocalCharaData.CHARADATA param { get; private set; }
	public UITexture charaTexture;
	public UISprite dummyIcon;
	public UIDragFitObject dragFitObject;
	public DungeonGetOnOff modal;

	public void SetCharaData(MLLocalCharaData.CHARADATA _param) { param = _param; }

	/// <summary>
	/// 所属先
	/// </summary>
	public IDungeonGetOnOffDragParentElement parent
	{
		get
		{
			// Searches upward from the drag object's current holder for the nearest crew or tank
			// slot; the result is null if none is found.
			return dragFitObject.parent.GetComponentInParent(typeof(IDungeonGetOnOffDragParentElement)) as IDungeonGetOnOffDragParentElement;
		}
	}

	/// <summary>
	/// パラメータのセット
	/// </summary>
	public void SetParam(MLLocalCharaData.CHARADATA param)
	{
		this.param = param;

		// アクションの設定
		dragFitObject.callbackNewParent = new NGUIEventDelegate(CallbackNewParent);
		dragFitObject.onPressCallback = CallbackOnPress;

		// Cached here so CallbackOnPress can reach the info panel.
		modal = GetComponentInParent<DungeonGetOnOff>();

		// アイコンの設定
		long IC_ID = param.user_character_id;
		AvatarModelData ad = null;
		if( AvatarAssemblerAPI.AvatarsDatas.avatars.ContainsKey( IC_ID.ToString() ) == true )
			ad = AvatarAssemblerAPI.AvatarsDatas.avatars[IC_ID.ToString()];

		bool isTexture = false;
		if (ad != null && ad.photo != null)
		{
			charaTexture.mainTexture = ad.photo;
			isTexture = true;
		}
		charaTexture.enabled = isTexture;
		dummyIcon.enabled	 = !isTexture;
	}

	/// <summary>
	/// クルーが移動したコールバック
	/// </summary>
	private void CallbackNewParent()
	{
		// クルーの移動の場合
		DungeonGetOnOffCrewElement crew = parent as DungeonGetOnOffCrewElement;
		// A character may only sit in the crew slot with its own number. Dropped on another crew
		// slot, it is pulled back to its own; drops on tank slots are kept.
		if (crew != null && crew.number != number)
		{
			// 元々居たナンバーのクルーの位置が変わっているので、引いてくる
			UIDragFitParent crewParent = modal.crewList.ToArray()[number].dragFitParent;
			crewParent.SetTarget(dragFitObject);
		}
		GetComponentInParent<DungeonGetOnOff>().RefleshButton();
	}

	/// <summary>
	/// 押してる時
	/// </summary>
	private void CallbackOnPress(UIDragFitObject obj, bool pressed)
	{
		if (pressed)
		{
			// Shows the pressed character in the info panel; any exception from SetChara is
			// swallowed.
			try
			{
				var data = param;
				modal.charaInfo.SetChara(data, true, () => { });
			}
			catch { }
		}
	}
}
