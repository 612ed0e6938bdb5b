/*
 * Shows one character's status row: name, level, class icon, photo, HP bar, and either LP pips or
 * a dead marker. A tap is reported through a callback set by the owner, and disabling the row dims
 * it with an overlay.
 */
using UnityEngine;
using System;
using UniLinq;

public class CharaStateElement : MonoBehaviour {

	[SerializeField]
	UIToggle background;
	[SerializeField]
	UISlider bar;
	[SerializeField]
	UILabel hpValue;
	[SerializeField]
	UISprite[] state;
	[SerializeField]
	UISprite dead, noLp;
	[SerializeField]
	UILabel name;
	[SerializeField]
	UITexture icon;
	[SerializeField]
	UISprite blackPlane;
	[SerializeField]
	UISprite job;
	[SerializeField]
	UILabel lv;
	[SerializeField]
	UISprite[] lp;

	Action<CharaStateElement> selectedCallback;

	void Awake() {
		blackPlane.enabled = false;
		// Every row starts enabled, with the overlay hidden.
		isEnable = true;
	}

	public int backgroundGroup { get { return background.group; } }
	public bool isEnable {
		get {
			return background.GetComponent<UIButton>().isEnabled;
		}
		set {
			var button = background.GetComponent<UIButton>();
			button.isEnabled = value;
			blackPlane.enabled = !value;
		}
	}
	public UIToggle toggle { get { return background; } }

	public NR_parts_user_character chara {
		get;
		private set;
	}

	public void SetParam(NR_parts_user_character chara, bool show_lp = false) {
		
		this.chara = chara;
		var sub = AvatarDataUtil.Instance.GetWorkStatus(chara.user_character_id);
		var param = Global.param.user.GetUserCharacterParamData(chara.user_character_id);

		// HP is all or nothing: state 0 gives an empty bar and "0 / max", while any other state
		// gives a full bar.
		if(param.state == 0) {
			bar.value = 0;
			hpValue.text = "0" + " / " +  sub.hp_max;
		} else {
			bar.value = 1;
			hpValue.text = sub.hp_max + " / " + sub.hp_max;
		}

		// With LP at 0 the no-LP mark shows, and in LP mode every pip is then turned off.
		noLp.enabled = sub.lp == 0;
		name.text = chara.name;
		lv.text = sub.level.ToString();
		job.spriteName = AppUtility.GetCharaClassImageName(chara.character_class);
		AvatarModelData avatar = null;
		if(AvatarAssemblerAPI.AvatarsDatas.avatars.ContainsKey(chara.user_character_id.ToString())) {
			avatar = AvatarAssemblerAPI.AvatarsDatas.avatars[chara.user_character_id.ToString()];
		}
		
		if(avatar != null && avatar.photo != null) {
			icon.mainTexture = avatar.photo;
			icon.enabled = true;
		} else {
			icon.enabled = false;
		}

		if(show_lp) {
			if(this.noLp.enabled) {
				lp.NotNull().Do(e => {
					e.enabled = false;
				});
			} else {
				// The first lp pips get LP01 and the rest LP00. For example, lp 2 with four pips
				// gives LP01, LP01, LP00, LP00.
				int hp = sub.lp;
				lp.Do(e => {
					e.spriteName = hp <= 0 ? "LP00" : "LP01";
					hp -= 1;
				});
			}
			dead.enabled = false;
			state.NotNull().Do(e => {
				e.enabled = false;
			});
		} else {
			// 死亡チェック
			dead.enabled = !this.noLp.enabled && param.state == 0;

			// 状態を非表示
			state.NotNull().Do(e => {
				e.enabled = false;
			});

			// LP表示をすべて無効にする
			lp.Do(tmp => tmp.enabled = false);
		}
	}

	public void SetCallback(Action<CharaStateElement> selectedCallback) {
		this.selectedCallback = selectedCallback;
	}
	
	public void Selected() {
		if(selectedCallback != null) selectedCallback(this);
	}
}
