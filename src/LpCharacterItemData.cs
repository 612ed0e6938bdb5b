/*
 * Unity components that fill list cells from game data, drawn with NGUI widgets. Most classes
 * derive from ItemBase, which holds the shared button, a toggle found on first use, and show, hide
 * and destroy helpers. A screen calls one of an item's SetData variants to copy model or master
 * records into fields and widgets, often followed by a ViewData pass, and most items keep a click
 * callback that their click handler later invokes. Some items fetch extra records through
 * Global.param lookups, and the tank decal item loads materials asynchronously into a shared
 * TankDataUtil dictionary. SortGameObject is a context-menu helper that reorders children by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Shows a character's name, face and LP marks, and can animate LP recovery one mark at a time.
/// </summary>
public class LpCharacterItemData : ItemBase {

	public UILabel				nameLabel;
	public UITexture			faceTex;
	public GameObject			dummyTex;
	public UISprite[]			lpSprites;
	public UIPlayTween[]		lpTweens;

	/// <summary>
	/// Cached length of lpSprites, taken on the first SetData call while it is still zero and used
	/// as the loop bound afterwards.
	/// </summary>
	private int	lpSpritesLength;
	/// <summary>
	/// LP value from the last SetData call; PlayAnimation treats it as the total after recovery.
	/// </summary>
	private int lp;

	/// <summary>
	/// The inMethod parameter is neither stored nor called here.
	/// </summary>
	public void SetData_Avatar(AvatarModelData inData, System.Action<string> inMethod = null) {
		nameLabel.text = inData.name;

		if(null != inData.photo) {
			// 画像指定
			faceTex.mainTexture = inData.photo as Texture;
			dummyTex.SetActive(false);
		} else {
			// ダミー画像
			dummyTex.SetActive(true);
		}

		// LP初期化
		if(0 >= lpSpritesLength) {
			lpSpritesLength = lpSprites.Length;
		}

		lp = inData.avatarParam.userDataCache.lp;
		// With exactly one tween per LP sprite the method returns before any sprite name is
		// assigned; lp is already stored, so PlayAnimation can still use it.
		if(null != lpTweens && lpTweens.Length == lpSpritesLength) {
			return;
		}

		// Fills the first lp slots with LP01 and the rest with LP00; e.g. lp 3 with 5 sprites
		// gives LP01, LP01, LP01, LP00, LP00, and an lp above the sprite count fills them all.
		for(int i = 0; i < lpSpritesLength; i++) {
			if(lp > i) {
				lpSprites[i].spriteName = AssembleyUtil.LP_MARK.LP01.ToString();
			} else {
				lpSprites[i].spriteName = AssembleyUtil.LP_MARK.LP00.ToString();
			}
		}
	}

	/// <summary>
	/// Same flow as SetData_Avatar, reading LP from the tank's cached AI data instead.
	/// </summary>
	public void SetData_Tank(TankModelData inData, System.Action<string> inMethod = null) {
		nameLabel.text = inData.name;

		if(null != inData.photo) {
			// 画像指定
			faceTex.mainTexture = inData.photo as Texture;
			dummyTex.SetActive(false);
		} else {
			// ダミー画像
			dummyTex.SetActive(true);
		}

		// LP初期化
		if(0 >= lpSpritesLength) {
			lpSpritesLength = lpSprites.Length;
		}

        
		lp = inData.tankParam.userDataCache.lp;
		if(null != lpTweens && lpTweens.Length == lpSpritesLength) {
			return;
		}

		for(int i = 0; i < lpSpritesLength; i++) {
			if(lp > i) {
				lpSprites[i].spriteName = AssembleyUtil.LP_MARK.LP01.ToString();
			} else {
				lpSprites[i].spriteName = AssembleyUtil.LP_MARK.LP00.ToString();
			}
		}
	}

	// 回復
	public void PlayAnimation(int num) {
		// Returns when there are no tweens or when more points are recovered than there are
		// tweens.
		if(null == lpTweens || num > lpTweens.Length) {
			return;
		}

		// Index of the first recovered mark; marks below it were already held before recovery.
		int startNum = lp - num;

        // Sets the starting state: tweens before startNum play forward at once and the rest play
        // in reverse; e.g. lp 5 and num 2 play tweens 0 to 2 forward and 3 to 4 in reverse.
        for (int i = 0, count = lpTweens.Length; i < count; i++) {
			if(i < startNum) {
				lpTweens[i].Play(true);
			} else {
				lpTweens[i].Play(false);
			}
		}
		StartCoroutine(_play(num, startNum));
	}
	/// <summary>
	/// Counts down a 0.6 s first delay, then plays one tween forward with a sound effect per step,
	/// resetting the timer to 0.2 s each time; with num 2 and startNum 3, tween 3 starts after
	/// about 0.6 s and tween 4 about 0.2 s later.
	/// </summary>
	IEnumerator _play(int num, int startNum) {
		float time = 0.6f;
		int	  count = 0;
		while(count < num) {
			if(0.0f > time) {
				time = 0.2f;
				AudioManager.PlaySE("se_108");
				lpTweens[startNum + count].Play(true);
				count ++;
				yield return null;
			} else {
				time -= Time.deltaTime;
				yield return null;
			}
		}
	}

}


//#############################################################################
//#############################################################################
//#############################################################################
public class LpRexoveryItemData : ItemBase {

	public UILabel				lpNumLabel;
	public UILabel				lpPriceLabel;
	public GameObject			mtIcon;
	public GameObject			lpPointIcon;

	/// <summary>
	/// Master recovery row shown by the item; null when the item was set through the parameterless
	/// SetData.
	/// </summary>
	public NR_parts_mst_lp_recovery	myParam;
	/// <summary>
	/// Click callback; each SetData keeps the earlier one when passed null, and itemClick needs one
	/// to have been set.
	/// </summary>
	private System.Action<LpRexoveryItemData> collBack;

	private string LP_TEXT_1 = "ＬＰ回復　　";
	private string LP_TEXT_2 = "個";
	private string LP_TEXT_POINT = "1";

	/// <summary>
	/// Priced variant: shows the row's num and price beside the mtIcon.
	/// </summary>
	public void SetData(NR_parts_mst_lp_recovery lpMst, System.Action<LpRexoveryItemData> inCollBack = null) {
		myParam = lpMst;
		if(inCollBack != null) {collBack = inCollBack;}

		ViewData(false);
	}

	/// <summary>
	/// Point variant: clears myParam and shows a fixed amount of 1 beside the LP point icon.
	/// </summary>
	public void SetData(System.Action<LpRexoveryItemData> inCollBack = null) {
		myParam = null;
		if(inCollBack != null) {collBack = inCollBack;}

		ViewData(true);
	}

	public void ViewData(bool useLpPointFlg = false) {
		if(useLpPointFlg) {
			lpNumLabel.text = LP_TEXT_1 + LP_TEXT_POINT + LP_TEXT_2;
			lpPriceLabel.text = LP_TEXT_POINT;
			mtIcon.SetActive(false);
			lpPointIcon.SetActive(true);
		} else {
			lpNumLabel.text = LP_TEXT_1 + myParam.num.ToString() + LP_TEXT_2;
			lpPriceLabel.text = myParam.price.ToString();
			mtIcon.SetActive(true);
			lpPointIcon.SetActive(false);
		}

	}

	public void itemClick() {
		collBack(this);
	}

}

/// <summary>
/// Selectable creation option that holds a code and its DataType and passes itself to a callback on
/// click.
/// </summary>
public class MakeItemData : ItemBase {

	public enum DataType {
		Gender,
		Body,
		Face,
		Hair
	}


	public System.Action<MakeItemData> collBack;
	public UISprite	 icon;
	public DataType  myCodeType;
	public int		 myCode;

	/// <summary>
	/// An empty spriteName leaves the current icon sprite; the button is looked up on this object
	/// only when none was assigned.
	/// </summary>
	public void SetData(int code, DataType type, string spriteName = "", System.Action<MakeItemData> inCollback = null) {
		myCode = code;
		myCodeType = type;
		if(!string.IsNullOrEmpty(spriteName)) {
			icon.spriteName = spriteName;
		}
		if(inCollback != null) {collBack = inCollback;}
		if(null == button) {button = GetComponent<UIButton>();}
	}

	public void ItemClick() {
		collBack(this);
	}

}

//#############################################################################
//#############################################################################
//#############################################################################
public class PartyDataItem : ItemBase {

	/// <summary>
	/// Click callback; the SetData methods keep the current one when passed null, and ClickItem
	/// needs one.
	/// </summary>
	public System.Action<PartyDataItem>	clickListner;

	/* アバターID / タンクID */
	[NonSerialized]
	public	string	myId;
	[NonSerialized]
	public	int		myNo;//味方はこれに ID が入る
	//AI AIAV用 AssembleAvatarParamとAssembleTankParam親クラス
	[NonSerialized]
	public AssembleParamBase	myParam;
	[NonSerialized]
	public	int		myJob;
	private	string	myName;
	private	Texture	myPhoto;
	public	GameObject	noneViewParam;
	public	GameObject	viewParam;
	public	GameObject	isDead;
	public	GameObject	isLpLow;
	public	UISlider	healthGauge;
	public	UILabel		healthLabel;
	public	UISprite	healthSprite;
	public	UISprite	jobMark;
	public	UILabel		lvLabel;
	public	UISprite	lvSprite;
	public	UILabel		nameLabel;
	public	UITexture	faceTex;
	public	GameObject	dummyFaceTex;
	public	UISprite		menberMark;

	/// <summary>
	/// Set by the SetData methods from the record's state; ViewData and AddRideStatus read it.
	/// </summary>
	private bool		isDeathFlg;
	#region UI
	/// <summary>
	/// Tints the button through LightUpItem, then each assigned widget white when flg is true and
	/// grey otherwise; widgets left unassigned are skipped.
	/// </summary>
	public void LightUpIdem_helper(bool flg)
	{
		LightUpItem(flg);
		if (null != healthGauge)
		{
			if (flg)
				healthGauge.foregroundWidget.color = Color.white;
			else
				healthGauge.foregroundWidget.color = Color.grey;
		}
		if (null != healthLabel)
		{
			if (flg)
				healthLabel.color = Color.white;
			else
				healthLabel.color = Color.grey;
		}
		if (null != healthSprite)
		{
			if (flg)
				healthSprite.color = Color.white;
			else
				healthSprite.color = Color.grey;
		}

		if (null != jobMark)
		{
			if (flg)
				jobMark.color = Color.white;
			else
				jobMark.color = Color.grey;
		}
		if (null != lvLabel)
		{
			if (flg)
				lvLabel.color = Color.white;
			else
				lvLabel.color = Color.grey;
		}
		if (null != lvSprite)
		{
			if (flg)
				lvSprite.color = Color.white;
			else
				lvSprite.color = Color.grey;
		}
		if (null != nameLabel)
		{
			if (flg)
				nameLabel.color = Color.white;
			else
				nameLabel.color = Color.grey;
		}
		if (null != faceTex)
		{
			if (flg)
				faceTex.color = Color.white;
			else
				faceTex.color = Color.grey;
		}
	}

	/// <summary>
	/// Shows the none placeholder, unlike SetDataEmpty, which hides both panels.
	/// </summary>
	public void SetRemoveMemberItem() {
		viewParam.SetActive(false);
		noneViewParam.SetActive(true);
	}
	/// <summary>
	/// Changes only the button's normal and hover colours, not the other widgets.
	/// </summary>
	public void LightUpItem(bool flg) {
		if(flg) {
			button.defaultColor = Color.white;
			button.hover = Color.white;
		} else {
			button.defaultColor = Color.gray;
			button.hover = Color.gray;
		}
	}
	public void SetButtonActive(bool flg) {
		button.isEnabled = flg;
	}

	#endregion UI

	/// <summary>
	/// Marks the slot as having no member using PartyDataUtil's id and hides both panels; name,
	/// photo and params keep their old values.
	/// </summary>
	public void SetDataEmpty(int no = 0, System.Action<PartyDataItem> inMethod = null) {
		myId = PartyDataUtil.Instance.NO_MEMBER_ID;
		myNo = no;
		if(inMethod != null) {clickListner = inMethod;}

		viewParam.SetActive(false);
		noneViewParam.SetActive(false);
	}

	/// <summary>
	/// Level comes from the user character param record and class from the cached AI data; ViewData
	/// then draws name, face and status marks.
	/// </summary>
	public void SetData_Avatar(AvatarModelData inData, int no = 0, System.Action<PartyDataItem> inMethod = null) {

		myId = inData.id;
		myNo = no;
		myName = inData.name;
		myPhoto = inData.photo;
		myParam = inData.avatarParam;

		NR_parts_user_character_param param = Global.param.user.GetUserCharacterParamData(inData.avatarParam.userDataCache.id, true );
		Battle2AI.AIFightEngine.CHARADATA_AI param16 = inData.avatarParam.userDataCache;

		myJob = param16.character_class;
		if(inMethod != null) {clickListner = inMethod;}

		if(null != jobMark) {
			jobMark.spriteName = ((AvatarDataUtil.CLASS_MARK_ICONS)myJob).ToString();
		}
		if(null != lvLabel) {
			lvLabel.text = param.level.ToString();
		}

		// The gauge is full whenever state is positive, whatever the hp; only the label shows the
		// actual hp, e.g. 40/100, while a state of 0 or less shows 0 over the maximum and sets the
		// dead flag.
		if(0 < param.state ) {
			// ゲージ更新
			healthGauge.value = 1.0f;
			healthLabel.text = myParam.hp + "/" + myParam.hp_max;
			isDeathFlg = false;
		} else {
			// データ表示
			healthGauge.value = 0.0f;
			healthLabel.text = "0/" + myParam.hp_max;
			isDeathFlg = true;
		}

		ViewData();
	}

	/// <summary>
	/// Tank version: job is fixed at 0, no job mark or level is drawn, and liveness comes from the
	/// user tank record's state.
	/// </summary>
	public void SetData_Tank(TankModelData inData, int no = 0, System.Action<PartyDataItem> inMethod = null) {

		myId = inData.id;
		myNo = no;
		myName = inData.name;
		myPhoto = inData.photo;
		myParam = inData.tankParam;

		myJob = 0;

		NR_parts_user_tank param = Global.param.user.GetUserTankData(inData.tankParam.userDataCache.id, true );

		if(inMethod != null) {clickListner = inMethod;}

		if(0 < param.state ) {
			// ゲージ更新
			healthGauge.value = 1.0f;
			healthLabel.text = myParam.hp + "/" + myParam.hp_max;
			isDeathFlg = false;
		} else {
			// データ表示
			healthGauge.value = 0.0f;
			healthLabel.text = "0/" + myParam.hp_max;
			isDeathFlg = true;
		}

		ViewData();
	}



	/// <summary>
	/// Recomputes hp for display on a fresh CHARADATA_AI filled by copy from the cached data,
	/// adding the rider's skill parameters first for a tank. myParam must be the tank or avatar
	/// param type matching isTank, or the cast throws. Dead items keep their label.
	/// </summary>
	public void AddRideStatus(Battle2AI.AIFightEngine.CHARADATA_AI addRiderAi, bool isTank) {
		if (!isDeathFlg)
		{
			Battle2AI.AIFightEngine.CHARADATA_AI CharaViewer = new Battle2AI.AIFightEngine.CHARADATA_AI();
			if (isTank)
			{
				var callParam = (AssembleTankParam)this.myParam;
				CharaViewer.copy(callParam.userDataCache);
				TankDataUtil.Instance.AddSkillParam(CharaViewer, addRiderAi);
			}
			else
			{
				var callParam = (AssembleAvatarParam)this.myParam;
				CharaViewer.copy(callParam.userDataCache);
			}
			healthLabel.text = CharaViewer.hp+"/"+CharaViewer.hp_max;
		}
	}

	/// <summary>
	/// Dead with lp 0 shows isLpLow instead of isDead, and a missing photo shows the dummy face and
	/// clears the texture. The member mark is cleared on each call, so SetMembarMark must run after
	/// ViewData.
	/// </summary>
	public void ViewData() {

		nameLabel.text = myName;
		if(isDeathFlg) {
			// 死亡
			if(myParam.lp.Equals(0)) {
				isDead.SetActive(false);
				isLpLow.SetActive(true);
			} else {
				isDead.SetActive(true);
				isLpLow.SetActive(false);
			}
		} else {
			isDead.SetActive(false);
			isLpLow.SetActive(false);
		}

		viewParam.SetActive(true);
		noneViewParam.SetActive(false);

		// 画像指定
		if(null != myPhoto) {
			dummyFaceTex.SetActive(false);
			faceTex.mainTexture = myPhoto;
		} else {
			dummyFaceTex.SetActive(true);
			faceTex.mainTexture = null;
		}

		if(null != menberMark) {
			menberMark.spriteName = string.Empty;
		}
	}

	/// <summary>
	/// Uses the enum member's name as the sprite name, and none clears it; menberMark must be
	/// assigned here, unlike in ViewData.
	/// </summary>
	public void SetMembarMark(PartyDataUtil.MemberLabels labelType)
	{
		if (labelType.Equals(PartyDataUtil.MemberLabels.none))
		{
			menberMark.spriteName = string.Empty 
				;
			return;
		}
		menberMark.spriteName =System.Enum.GetName(typeof(PartyDataUtil.MemberLabels), labelType);
	}


	public void ClickItem() {
		clickListner(this);
	}
}

//#############################################################################
//#############################################################################
//#############################################################################
public class SkillItemData : ItemBase {

	/// <summary>
	/// Bundles the user, master detail and category records for one skill.
	/// </summary>
	public class SkillData {
		public				bool										itemSkill;
		public NR_parts_user_character_skill 	user_data;
		public NR_parts_mst_skill 				category;
		public NR_parts_mst_skill_detail 		master;

		/// <summary>
		/// Owned skill: user record, then master detail for its level, then category by the
		/// detail's skill_id, so each lookup needs the one before it.
		/// </summary>
		public void Init( long i_user_character_skill_id )
		{
			user_data = Global.param.user.GetUserCharacterSkillData( i_user_character_skill_id, true );
			master = Global.param.master.GetMstSkillDetailDataByLevel( user_data.skill_id, user_data.skill_level, true );
			category = Global.param.master.GetMstSkillData( master.skill_id, true );
		}

		/// <summary>
		/// When no detail exists at that level, the skill is marked as an item skill and resolved
		/// by id alone.
		/// </summary>
		public void Init( string i_skill_id, int i_level )
		{
			master = Global.param.master.GetMstSkillDetailDataByLevel( i_skill_id, i_level, true );
			if (master != null){
				category = Global.param.master.GetMstSkillData( master.skill_id, true );
			} else {
				itemSkill = true;
				Init(i_skill_id, false);
			}
		}

		/// <summary>
		/// Resolves the detail by id without a level; master must be found, since its skill_id is
		/// read next.
		/// </summary>
		public void Init( string i_skill_id , bool isItemSkill = false)
		{
			master = Global.param.master.GetMstSkillDetailData( i_skill_id, true );
			category = Global.param.master.GetMstSkillData( master.skill_id, true );
			itemSkill = isItemSkill;
		}
	}
	
	public System.Action<SkillItemData>		clickListner;
	public TweenColor						backColor;
	public UISprite							icon;
	public UILabel							nameLabel;
	public UILabel							levelLabel;
	public UILabel							useNumLabel;
	public GameObject						levelMax;
	public GameObject						lockMark;
	public GameObject						newMark;

	public SkillData		myData;		// これがそのスキル自身のデータ



	public NR_parts_mst_skill_detail		myDeteil;	// NULLの場合は取得していない
	public NR_parts_mst_skill_detail		nextDeteil;	// NULLでない場合は習得可能だが初期状態で表示する事の方が多い
	private	int		myLevelMax;
	private string	ST_LV = "Lv";
	
	/// <summary>
	/// Plays the background colour tween forward to highlight and in reverse to clear.
	/// </summary>
	public void LightUp(bool flg) {
		if(flg) {
			backColor.PlayForward();
		} else {
			backColor.PlayReverse();
		}
	}
	public void LockMark(bool flg) {
		lockMark.SetActive(flg);
	}
	public void NewMark(bool flg) {
		newMark.SetActive(flg);
	}

	/// <summary>
	/// Resets nextDeteil before ViewData so that it holds only what ViewData finds for this data.
	/// </summary>
	public void SetData(SkillData inData, System.Action<SkillItemData> inMethod = null) {

		// セット情報が変更されたら、ここでデータ生成する
		myData = inData;

		if(inMethod != null) {clickListner = inMethod;}

		nextDeteil = null;
		ViewData();
	}

	/// <summary>
	/// Draws icon, name and level from myData, whose category and master must be set; nextDeteil
	/// ends as the next-level detail for owned skills or the master itself for unowned ones.
	/// </summary>
	public void ViewData() {

		myDeteil = myData.master;
		
		// マスタ更新でアイコン差し替えできるように設カ
		icon.spriteName = MLIcon.GetSkillIcon(myData.category.category);
		// Sets the ItemBase name field to the skill name.
		name = myData.master.name;
		nameLabel.text = myData.master.name;
		useNumLabel.text = string.Empty;

		if(myData.user_data == null) { //userデータがない場合
			nextDeteil = myData.master;	// ユーザーデータが無かったら持っていないスキル
			levelMax.SetActive(false);
			// Item skills show a level; if the master table has no detail at level plus one, or
			// returns one with a different level, the max marker shows instead.
			if (myData.itemSkill) {
				var nextLevel = myData.master.level + 1;
				string skill_id = myData.master.skill_id;
				var nextMaster = Global.param.master.GetMstSkillDetailDataByLevel( skill_id, nextLevel , false );
				if (nextMaster == null ||  !(nextLevel.Equals(nextMaster.level)) ) {
					levelMax.SetActive(true);
					levelLabel.text = string.Empty;
				} else {
					levelMax.SetActive(false);
					levelLabel.text = ST_LV + myData.master.level.ToString();
				}
			} else {
				levelLabel.text = TextGet.GetText(StringTableKeys.KEY.skill_learning_modal_unacquired);
				levelLabel.color = Color.green;
			}
		}  else {
			// Owned skill: e.g. skill_level 2 looks up level 3, and no matching record means max
			// level with an empty level label.
			int nextLevel = myData.user_data.skill_level + 1;
			string skill_id = myData.user_data.skill_id;
			nextDeteil = Global.param.master.GetMstSkillDetailDataByLevel( skill_id, nextLevel, false );
			if(nextDeteil == null || !(nextLevel.Equals(nextDeteil.level)) ) {
				levelMax.SetActive(true);
				levelLabel.text = string.Empty;
			} else {
				levelMax.SetActive(false);
				// A level of 0 or less counts as unacquired, and the return skips the use count.
				if(0 < myDeteil.level) {
					levelLabel.text = ST_LV + myDeteil.level.ToString();
					levelLabel.color = Color.white;
				} else {
					levelLabel.text = TextGet.GetText(StringTableKeys.KEY.skill_learning_modal_unacquired);
					levelLabel.color = Color.green;
					return;
				}
			}

			// Shows the full use count as max/max, e.g. use_max 5 gives 5/5; the label stays empty
			// when use_max is 0.
			if(0 < myDeteil.use_max) {
				string numStr = myDeteil.use_max.ToString();
				useNumLabel.text = numStr + "/" + numStr;
			}
		}
	}
	
	
	/// <summary>
	/// Ignored until SetData has supplied data.
	/// </summary>
	public void ClickItem() {
		if(myData==null)
			return;
		clickListner(this);
	}
}

//#############################################################################
//#############################################################################
//#############################################################################
///
/// 子オブジェクトをソートするスクリプト
///
/// 利用法
///
/// 1. 適当なGameObjectにこのクラスをアタッチして、右クリックメニューから"Sort GameObject"を実行
/// 　これで、子オブジェクトの名前順にソートされます
///
public class SortGameObject : MonoBehaviour {

	// エディタ拡張でソートをかけたいのだけれど、なぜかエラーになってしまうので
	// 仕方がないので、コンテキストメニューから操作するようにしてみた

	[ContextMenu("Sort game object")]
	void Sort()
	{
		// Children are copied into a list first, because moving siblings while indexing with
		// GetChild would shift the indices.
		List<Transform> objs = new List<Transform>();

		int num = this.transform.childCount;
		for (int i = 0; i < num; i++)
		{
			objs.Add(this.transform.GetChild(i));
		}

		// string.Compare compares culture-sensitively, so the order follows the current culture's
		// rules.
		Comparison<Transform> comp = (Transform obj1, Transform obj2) =>
		{
			return string.Compare(obj1.name, obj2.name);
		};
		objs.Sort(comp);

		// Moving each child to the last index in sorted order leaves them sorted; e.g. C, A, B
		// becomes C, B, A, then C, A, B, then A, B, C.
		foreach (Transform obj in objs)
		{
			obj.SetSiblingIndex(num - 1);
		}
	}
}

public class EquipChangeItemData : ItemBase {

	/// <summary>
	/// Typed as ItemBase; ClickItem passes this item, and a callback must be set before it runs.
	/// </summary>
	public System.Action<ItemBase>	clickListner;

	/* アバターID / タンクID */
	[NonSerialized]
	public	string				myId;
	[NonSerialized]
	public	NR_Base				myData;
	public	UISprite			iconBack;//ダミーまたは鎧や武器アイコンが入る
	public	UISprite			icon;
	public	UILabel				nameLabel;
	public	UILabel				numLabel;
	public	GameObject			equipMork;
	public	GameObject			detaileButton;

	public	StringTableKeys.KEY	emptyMsg		= StringTableKeys.KEY.EQUIPMENT_EMPTY;

	/// <summary>
	/// Set only through SetData; ViewDetailModal does nothing while it is null.
	/// </summary>
	private	UIModalItemDetailPack	modalManagerForItemDetail;

	void Start() {
	}
	
	public void SetButtonActive(bool flg) {
		button.isEnabled = flg;
	}
	
	public void SetEquipMarkActive(bool flg) {
		equipMork.SetActive(flg);
	}

	public void SetDetaileButtonActive(bool flg) {
		if(null!=detaileButton) {
			detaileButton.SetActive(flg);
		}
	}
	

	// -----------------------------------------------------------------------------
	public void SetDataNoSelect(System.Action<ItemBase> inMethod = null) {
		if(inMethod != null) {clickListner = inMethod;}

		// The empty-state setters differ only in this string table key, and each ends in
		// EmptyView.
		nameLabel.text = TextGet.GetText(StringTableKeys.KEY.EQUIPMENT_NOT_SELECT);

		EmptyView();
	}

	public void SetDataNoSlot(System.Action<ItemBase> inMethod = null) {
		if(inMethod != null) {clickListner = inMethod;}

		nameLabel.text = TextGet.GetText(StringTableKeys.KEY.EQUIPMENT_CANNOT_MOUNT);

		EmptyView();
	}
	
	public void SetDataEmpty(System.Action<ItemBase> inMethod = null) {
		if(inMethod != null) {clickListner = inMethod;}

		nameLabel.text = TextGet.GetText(StringTableKeys.KEY.EQUIPMENT_EMPTY);

		EmptyView();
	}
	public void SetDataRemove(System.Action<ItemBase> inMethod = null) {
		if(inMethod != null) {clickListner = inMethod;}

		nameLabel.text = TextGet.GetText(StringTableKeys.KEY.EQUIPMENT_NOT_MOUNT);

		EmptyView();
	}

	/// <summary>
	/// Clears the icon, sets the blank backing icon and drops data and id, so ViewDetailModal does
	/// nothing afterward.
	/// </summary>
	private void EmptyView() {
		if(null != icon) {icon.spriteName = string.Empty;}
		if(null != iconBack) {iconBack.spriteName = MLIcon.GetBlankIcon();}
		myData = null;
		myId = string.Empty;

		if(null != numLabel) {numLabel.text = string.Empty;}
	}

	/// <summary>
	/// Only stores data, callback and modal and draws nothing; the base ViewData is empty.
	/// </summary>
	public void SetData(NR_Base inData, System.Action<ItemBase> inMethod = null,UIModalItemDetailPack inModal = null) {
		if(inMethod != null) {clickListner = inMethod;}
		if(inModal != null) { modalManagerForItemDetail = inModal; }
		myData = inData;
	}

	public virtual void ViewData() {
	}

	public void ClickItem() {
		clickListner(this);
	}

	/// <summary>
	/// Opens the detail modal for myData and hides its fitting button; the modal must carry a
	/// ModalItemDetailBase.
	/// </summary>
	public void ViewDetailModal()
	{
		if (myData == null || null == modalManagerForItemDetail)
		{
			return ;
		}
		var modal = modalManagerForItemDetail.SetUserItem(myData, null);
		var detail = modal.GetComponent<ModalItemDetailBase>();
			detail.EnableFittingButton(false);
	}
}


//_____________________________________________________________
public class ItemBase : MonoBehaviour {
	/// <summary>
	/// The name field is declared here and excluded from serialization.
	/// </summary>
	[NonSerialized]
	public	string	name;
	public	UIButton button;
	/// <summary>
	/// Found among the children on first use and cached.
	/// </summary>
	private	UIToggle toggle;
	public void VisibleItem(bool flg = false) {
		gameObject.SetActive(flg);
	}

	/// <summary>
	/// A missing toggle is tolerated here, but SetToggleGroup needs one.
	/// </summary>
	public void SetToggleSelection(bool flg = false) {
		if(null == toggle) {
			toggle = transform.GetComponentInChildren<UIToggle>();
		}
		if(null!=toggle)
			toggle.value = flg;	// 👍 表示だけし変えなければいい
	}

	public void SetToggleGroup(int group = 1) {
		if(null == toggle) {
			toggle = transform.GetComponentInChildren<UIToggle>();
		}
		toggle.group = group;
	}

	public void EnableItem(bool flg = false) {
		button.isEnabled = flg;
	}

	/// <summary>
	/// Destroys the whole game object, not only this component.
	/// </summary>
	public void Destroy() {
		Destroy(gameObject);
	}
}


//#############################################################################
//#############################################################################

public class TankDecalItemData : ItemBase {

	/// <summary>
	/// Locked items call unlockClickListner with the master row and unlocked items call
	/// selectClickListner with themselves; each SetData clears the other listener.
	/// </summary>
	public System.Action<NR_parts_mst_tank_decal>	unlockClickListner;
	public System.Action<TankDecalItemData>			selectClickListner;

	public UITexture	texture;
	public GameObject	lockMark;
	public GameObject	noneLabel;

	public	NR_parts_user_tank_decal		myData;
	public	NR_parts_mst_tank_decal			myMstData;

	/// <summary>
	/// True once the decal is found in the cache or the load callback has run, even when the load
	/// failed.
	/// </summary>
	public  bool							loadedFlg = false;

	/// <summary>
	/// Runs the click path first, then checks the toggle.
	/// </summary>
	public void SetSelectedItemn() {
		ClickItem();
		SetToggleSelection(true);
	}

	/// <summary>
	/// Clears the texture only; the lock mark and none label keep their state.
	/// </summary>
	public void SetDataEmpty(System.Action<TankDecalItemData> inMethod = null) {
		
		if(inMethod != null) {selectClickListner = inMethod;}

		texture.mainTexture = null;
	}
	/// <summary>
	/// set data none.
	/// </summary>
	public void SetDataNone(System.Action<TankDecalItemData> inMethod = null) {
		myData = null;
		if(inMethod != null) {selectClickListner = inMethod;}

		noneLabel.SetActive ( true );
		SetLockMarkActive ( false );

		// デカールの画像を初期化
		if( null == texture )
			texture = GetComponentInChildren<UITexture>();
		texture.mainTexture = null;
	}

	/// <summary>
	/// Locked decal: only master data is held and the lock mark is on.
	/// </summary>
	public void SetData(NR_parts_mst_tank_decal inMstData, System.Action<NR_parts_mst_tank_decal> inMethod = null) {
		VisibleItem(true);
		myData = null;
		myMstData = inMstData;
		if(inMethod != null) {unlockClickListner = inMethod;}
		selectClickListner = null;
		SetLockMarkActive(true);
		noneLabel.SetActive ( false );

		GetDecal();
	}

	/// <summary>
	/// Owned decal: the master row is looked up from tank_decal_id and the lock mark is off.
	/// </summary>
	public void SetData(NR_parts_user_tank_decal inData, System.Action<TankDecalItemData> inMethod = null) {
		VisibleItem(true);
		myData = inData;
		myMstData = Global.param.master.GetMstTankDecalData(myData.tank_decal_id, true );
		if(inMethod != null) {selectClickListner = inMethod;}
		unlockClickListner = null;
		SetLockMarkActive(false);
		noneLabel.SetActive ( false );

		GetDecal();
	}

	// 押された
	public void ClickItem() {
		// The lock mark's active state decides which listener runs, so SetLockMarkActive sets the
		// route.
		if(lockMark.activeSelf) {
			if(unlockClickListner != null ) {
				unlockClickListner(myMstData);
			}
			return;
		}
		if(selectClickListner != null){
			selectClickListner(this);
		}
	}

	private void SetLockMarkActive(bool flg) {
		lockMark.SetActive(flg);
	}

	/// <summary>
	/// Uses the shared material cache when it holds decal_code; otherwise it requests the material
	/// and LoadCollback finishes the work.
	/// </summary>
	private void GetDecal() {

		loadedFlg = false;

		if(TankDataUtil.Instance.decalDataIndex.ContainsKey(myMstData.decal_code)) {
			SetIconImage();
			loadedFlg = true;
		} else {
			string decalFileName = TankDataUtil.Instance.GetDecalFileName(myMstData.decal_code);
			string decalPath     = TankDataUtil.Instance.GetDecalPath;

			TankDataUtil.Instance.LoderInstance.RequestOneMaterial( decalPath
 																 , decalFileName
																 , LoadCollback);
		}
	}

	/// <summary>
	/// A null result hides the item. Otherwise the material is cached under the loaded object's
	/// name, which SetIconImage looks up by the decal file name.
	/// </summary>
	private void LoadCollback(UnityEngine.Object obj) {
		loadedFlg = true;
		if(obj == null) {
			VisibleItem( false );
			return;
		}
		var mat = (Material)obj;
		TankDataUtil.Instance.decalDataIndex[obj.name] = mat;

		SetIconImage();
	}

	/// <summary>
	/// Sets the icon image.
	/// </summary>
	private void SetIconImage() {
		// もしUIの指定忘れてたら取得
		if(null == texture) {
			texture = GetComponentInChildren<UITexture>();
		}

		//画像を指定
		string decalFileName = TankDataUtil.Instance.GetDecalFileName(myMstData.decal_code);
		// If no cached material matches the file name, the texture keeps its current image.
		if(TankDataUtil.Instance.decalDataIndex.ContainsKey(decalFileName)) {
		texture.mainTexture = TankDataUtil.Instance.decalDataIndex[decalFileName].mainTexture;
		}
	}
}

//#############################################################################
//#############################################################################
//#############################################################################
public class TeamingItemData : ItemBase {
	public System.Action<TeamingItemData>	clickListner;

	/* アバターID / タンクID */
	[NonSerialized]
	public	string	myId;
	private	string	myName;
	private	int		myJob;
	private	Texture	myPhoto;
	private int	lp;//10までの値を参照
	public	GameObject	noneViewParam;
	public	GameObject	viewParam;
	public	GameObject	isDead;
	public	GameObject	isLpLow;
	public	UISlider	healthGauge;
	public	UILabel		healthLabel;
	public	UISprite	jobMark;
	public	UILabel		lvLabel;
	public	UILabel		nameLabel;
	public	UITexture	faceTex;
	public	UISprite	badStatusMark;

	private bool isDeathFlg;
		

	#region UI
	public void SetRemoveMemberItem() {
		viewParam.SetActive(false);
		noneViewParam.SetActive(true);

	}
	public void LightUpItem(bool flg) {
		if(flg) {
			button.defaultColor = Color.white;
			button.hover = Color.white;
			} else {
				button.defaultColor = Color.gray;
				button.hover = Color.gray;
			}
	}
	public void SetButtonActive(bool flg) {
		button.isEnabled = flg;
	}
#endregion UI

	/// <summary>
	/// 従来処理
	/// </summary>
	public void SetDataEmpty(System.Action<TeamingItemData> inMethod = null) {
		// Only the id and listener are reset, and both panels are hidden.
		myId = PartyDataUtil.Instance.NO_MEMBER_ID;
		if(inMethod != null) {clickListner = inMethod;}

		viewParam.SetActive(false);
		noneViewParam.SetActive(false);
	}

	/// <summary>
	/// Class and level come from the user character records, while lp, dead flag and hp come from
	/// the avatar param and its cache.
	/// </summary>
	public void SetData_Avatar(AvatarModelData inData, System.Action<TeamingItemData> inMethod = null) {

		myId = inData.id;
		myName = inData.name;
		myPhoto = inData.photo;

		long userCharaId = inData.avatarParam.userDataCache.id;
		NR_parts_user_character chara = Global.param.user.GetUserCharacterData(userCharaId, true );
		NR_parts_user_character_param param = Global.param.user.GetUserCharacterParamData(userCharaId, true );

		myJob = chara.character_class;
		if(inMethod != null) {clickListner = inMethod;}

		nameLabel.text = myName;
		if(null != jobMark) {
			jobMark.spriteName = ((AvatarDataUtil.CLASS_MARK_ICONS)myJob).ToString();
		}
		if(null != lvLabel) {
			lvLabel.text = param.level.ToString ();
		}
		lp = inData.avatarParam.lp;
		// The dead flag must be set before SetBadStatus, which clears the mark for dead members.
		isDeathFlg = inData.avatarParam.userDataCache.dead;
		SetHealthGauge(inData.avatarParam.hp, inData.avatarParam.hp_max);

		SetBadStatus(0);

		ViewData();
	}

	/// <summary>
	/// rideAvatarId is not read here; job is 0 and no job mark or level is set.
	/// </summary>
	public void SetData_Tank(TankModelData inData, long rideAvatarId, System.Action<TeamingItemData> inMethod = null) {

		myId = inData.id;
		myName = inData.name;
		myPhoto = inData.photo;

		myJob = 0;

		if(inMethod != null) {clickListner = inMethod;}

		nameLabel.text = myName;

		Battle2AI.AIFightEngine.CHARADATA_AI tankData = inData.tankParam.userDataCache;
		lp = tankData.lp;
		isDeathFlg = tankData.dead;
		SetHealthGauge(inData.tankParam.hp, inData.tankParam.hp_max);

		SetBadStatus(0);

		ViewData();
	}

	/// <summary>
	/// The rate is now/max when now is positive and 0 otherwise; e.g. 30 of 120 gives 0.25 and the
	/// label 30/120.
	/// </summary>
	private void SetHealthGauge(float now, float max) {
		float healthRate = 0.0f;
		if (0.0f < now) {
			healthRate = now / max;
		} else {
			healthRate = 0.0f;
		}
		healthLabel.text = now + "/" + max;
		healthGauge.value = healthRate;
	}

	/// <summary>
	/// A dead member with lp 0 shows isLpLow instead of isDead; the face texture is set even when
	/// myPhoto is null.
	/// </summary>
	public void ViewData() {
		// 死亡
		if(isDeathFlg) {
			if(lp.Equals(0)) {
				isDead.SetActive(false);
				isLpLow.SetActive(true);
			} else {
				isDead.SetActive(true);
				isLpLow.SetActive(false);
			}
		} else {
			isDead.SetActive(false);
			isLpLow.SetActive(false);
		}

		// 画像指定
		faceTex.mainTexture = myPhoto;
		viewParam.SetActive(true);
		noneViewParam.SetActive(false);
	}

	/// <summary>
	/// Positive codes map to a BAD_STATUS_ICON member name; dead members and codes of 0 or less
	/// clear the mark.
	/// </summary>
	public void SetBadStatus(int badStatusCode ) {
		if(isDeathFlg) {
			badStatusMark.spriteName = string.Empty;
		} else {
			if( 0 < badStatusCode ) {
				badStatusMark.spriteName = ((AssembleyUtil.BAD_STATUS_ICON)badStatusCode).ToString();
			}
			else {
				badStatusMark.spriteName = string.Empty; // 非表示にする
			}
		}
	}
	
	/// <summary>
	/// Unlike most other items here, a missing listener is skipped instead of being called.
	/// </summary>
	public void ClickItem() {
		if(clickListner!=null) {
			clickListner(this);
		}
	}
}


/// <summary>
/// Holds a single public, serialized status string.
/// </summary>
public class UiParamData : MonoBehaviour {

	public string st_status;

}
