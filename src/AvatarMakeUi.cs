/*
 * Make tab of avatar creation: item lists for gender, body, face and hair, plus skin and hair
 * color buttons, all writing into the AvatarMakeData passed in through m_ExData and applied to its
 * AvatarMake. On show, an AvatarMakeData payload runs Init, a ColorChangeData payload applies the
 * custom color picker result, and anything else just refreshes the model view. Each tab fills a
 * pooled item list through MakeList, whose click callbacks change the data and the model. Loading
 * steps chain through the loding iterator, stepped in Update while the loader is busy.
 * isFurtherSelectStop suppresses follow-up work while Init or RandomMake set several values at
 * once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AvatarMakeUi : PartyViewUiBase {

	#region Inspector Param
	public AvatarMakeTopUi avatarMakeTopUi;
	public UIToggle[] tabToggles;
	public UIScrollView scroll;
	public Transform itemViewArea;
	/// <summary>
	/// Taken from itemViewArea in Init; lays out the list items.
	/// </summary>
	private UIGrid grid;
	#endregion

	#region Enum
	/// <summary>
	/// Order matters: female body icons are taken by casting 0 and 1.
	/// </summary>
	private enum BodyIconName : int{bodyF000,bodyF001,bodyM000,bodyM001,bodyM002};
	private enum GenderIconName : int{genderM,genderF};
	private enum TabPanel : int{Make,ColorChange};
	#endregion

	#region SkinColor
	public GameObject[] skinButtonObjs;
	/// <summary>
	/// Skin lists run parallel to skinButtonObjs, so an index equals a skin color code.
	/// </summary>
	private List<UIToggle> skinToggles;
	private List<UIButton> skinButtons;
	private List<UiParamData> skinDatas;
	private int skinLength;
	#endregion

	#region HairColor
	public GameObject[] hairButtonObjs;
	private List<UIToggle> hairToggles;
	private List<UIButton> hairButtons;
	private List<UISprite> hairSprites;
	private int hairColorLength;
	public UIButton hairColorCustomButton;
	private ColorChangeData colorData;
	/// <summary>
	/// Snapshot of the hair sprite colors taken in Init.
	/// </summary>
	private List<Color32> defaultColors;
	#endregion

	private AvatarMakeData makeData;
	private AvatarMake make;
	private AvatarDataUtil util;
	private FaceDataIndex faceIndex;
	private HairDataIndex hairIndex;
	private List<int> genderList;
	private Dictionary<int,string> genderIconNames;
	private List<int> bodyList;
	private Dictionary<int,string> bodyIconNames;
	private List<int> faceList;
	private Dictionary<int,FaceData> faceDatas;
	private List<int> hairList;
	private Dictionary<int,HairModelData> hairDatas;
	private UISprite myPallet;
	/// <summary>
	/// Pool of hidden list items reused by MakeList; usedItems maps a row index to the item shown
	/// there.
	/// </summary>
	private List<MakeItemData> itemsStok;
	private Dictionary<int,MakeItemData> usedItems;
	private bool isFurtherSelectStop;
	/// <summary>
	/// Iterator stepped once per Update; LodingCheck sets it back to null when done.
	/// </summary>
	private IEnumerator loding;
	private TabPanel nowTab;

	#region Mono Method
	private void Awake()
	{
		if (this.m_StateMachine == null)
			this.m_StateMachine = new SimpleStateMachine();
		this.m_StateMachine.Goto(this._wait);
	}
	
	// Update
	private void Update()
	{
		if (this.m_StateMachine != null)
			this.m_StateMachine.Update();
		// Stepped by hand, so only one chain runs at a time; a new assignment replaces the old
		// one.
		if(loding != null)loding.MoveNext();
	}
		
	/// <summary>
	/// 状態機械を使って初期化を行っているパネルの場合(IUIStateMachine型)は
	/// この親メソッドを使うと初期化状態になる
	/// </summary>
	[HideInInspector]
	public override void StartPanel()
	{
		this.m_StateMachine.Goto(this._beforeShowPanel);
		
		base.StartPanel();
	}
	
	/// <summary>
	/// 状態機械を使って終了を行っているパネルの場合(IUIStateMachine型)は
	/// この親メソッドを使うと終了状態になる
	/// </summary>
	[HideInInspector]
	public override void ShutPanel()
	{
		this.m_StateMachine.Goto(this._beforeShutPanel);
		
		base.ShutPanel();
	}
	
	/// <summary>
	/// パネルが表示される前に通ってくる
	/// </summary>
	/// <param name="i_bFirst">初めてか否か</param>
	protected void _beforeShowPanel(bool i_bFirst)
	{
		this._endRady();
		if(this.m_ExData != null && this.m_ExData is AvatarMakeData){
			this.makeData = (AvatarMakeData)this.m_ExData;
			this.Init(this.makeData);
		}else if(this.m_ExData != null && this.m_ExData is ColorChangeData){
			this.colorData = (ColorChangeData)this.m_ExData;
			ColorWindowFinish(this.colorData);
		}else{
			// With no payload the tab is being returned to, so only the model view is refreshed.
			avatarMakeTopUi.ChangeModel();
		}

		this.m_StateMachine.Goto(this._wait);
	}
	
	/// <summary>
	/// パネルが閉じられる前に通ってくる
	/// </summary>
	/// <param name="i_bFirst">初めてか否か</param>
	protected void _beforeShutPanel(bool i_bFirst)
	{
		this._endRady();
		this.m_StateMachine.Goto(this._wait);
	}
	#endregion

	#region Admistrator Method

	/// <summary>
	/// The first call builds the lookup tables; gender codes 1 and 2 map to the genderM and genderF
	/// icons. make is taken from makeData on every call.
	/// </summary>
	public void Init(AvatarMakeData makeData){
		if(this.util == null){
			this.util = AvatarDataUtil.Instance;
			this.grid = this.itemViewArea.gameObject.GetComponent<UIGrid>();
			this.itemsStok = new List<MakeItemData>();
			this.usedItems = new Dictionary<int, MakeItemData>();
			
			this.genderList = new List<int>();
			this.genderList.Add(1);
			this.genderList.Add(2);
			this.genderIconNames = new Dictionary<int, string>();
			this.genderIconNames[1] = GenderIconName.genderM.ToString();
			this.genderIconNames[2] = GenderIconName.genderF.ToString();
			

			this.bodyList = new List<int>();
			this.bodyIconNames = new Dictionary<int, string>();
			
			this.faceList = new List<int>();
			
			this.hairList = new List<int>();


			this.faceIndex = util.faceDataIndex;
			this.hairIndex = util.hairDataIndex;
		}
		this.make = makeData.make;
		

		// Skin button components are collected once; button i is tagged with the name of
		// SKIN_COLOR_CODE member i.
		if(this.skinToggles == null){
			this.skinToggles = new List<UIToggle>();
			this.skinButtons = new List<UIButton>();
			this.skinDatas = new List<UiParamData>();
			this.skinLength = skinButtonObjs.Length;
			for(int i=0;i<this.skinLength;i++){
				this.skinToggles.Add(skinButtonObjs[i].GetComponent<UIToggle>());
				this.skinButtons.Add(skinButtonObjs[i].GetComponent<UIButton>());
				UiParamData data = skinButtonObjs[i].GetComponent<UiParamData>();
				data.st_status = ((AvatarDataUtil.SKIN_COLOR_CODE)i).ToString();
				this.skinDatas.Add(data);
			}
			
		}

		if(this.hairToggles == null){
			this.hairToggles = new List<UIToggle>();
			this.hairButtons = new List<UIButton>();
			this.hairSprites = new List<UISprite>();
			this.defaultColors = new List<Color32>();
			this.hairColorLength = hairButtonObjs.Length;
			for(int i=0;i<this.hairColorLength;i++){
				this.hairToggles.Add(hairButtonObjs[i].GetComponent<UIToggle>());
				this.hairButtons.Add(hairButtonObjs[i].GetComponent<UIButton>());
				UISprite s = hairButtonObjs[i].transform.FindChild("spr_normal").GetComponent<UISprite>();
				// Only hair sprite 0 shows the saved hair_color; the others keep their own colors.
				if(i<1){
					s.color = this.util.ColorConvarter(this.makeData.hair_color);
				}
				this.hairSprites.Add(s);
				this.defaultColors.Add(s.color);
			}
		}else{
			defaultColors.Clear();
			UISprite s;
			s = this.hairSprites[0];
			s.color = this.util.ColorConvarter(this.makeData.hair_color);
			foreach(UISprite spr in this.hairSprites){
				defaultColors.Add(spr.color);
			}
		}
		// Set before the base model swap so the simulated clicks below and any GenderChange or
		// ModelChange calls do no follow-up work while saved values are reapplied; cleared inside
		// the callback.
		isFurtherSelectStop = true;
		string type = ((MLConstantEnum.AVATAR_BODY_TYPE)this.makeData.body).ToString();
		// Once the base model loads: apply the saved hair, click the saved skin and hair color
		// buttons, load face and skin, hide panel 1 and open the gender tab.
		this.make.ChengeBaseModel(type,()=>{
			HairModelData data = this.hairIndex.GetData(this.makeData.hair,this.makeData.body);
			this.HairChange(data);
			NGUIEventDelegate.Execute(this.skinButtons[this.makeData.body_color].onClick);
			NGUIEventDelegate.Execute(this.hairButtons[this.makeData.selecthairColor].onClick);
			isFurtherSelectStop = false;
			this._InitSkinSet();
			this.m_PanelManager.HidePanel(1);
			this.SelectGenderTab();
			this.tabToggles[0].value = true;
		});

	}

	/// <summary>
	/// Yields each frame until the loader is idle, clears loding, then runs the callback, which may
	/// assign a new LodingCheck to continue the chain.
	/// </summary>
	private IEnumerator LodingCheck(System.Action collBack=null){
		while(this.make.myLoder.IsLoading){
			yield return null;
		}
		this.loding = null;
		if(collBack != null)collBack();
	}

	private void _InitSkinSet(){
		InteractionBlocker.Start();
		MLLoading.Show(false);
		// Face is loaded, then skin set. After that load, the saved face is applied, and after
		// that one, the view is refreshed and input released, so each step waits for the previous
		// load.
		this.make.LoadFace_MakeFast(() => {
			string skinColor = ((AvatarDataUtil.SKIN_COLOR_CODE)makeData.body_color).ToString();
			this.make.SetSkinColor(skinColor);
			loding = LodingCheck(()=>{
				this.FaceChange(this.faceIndex.GetData(this.makeData.face,this.makeData.body));
				loding = LodingCheck(()=>{
					this.avatarMakeTopUi.ChangeModel();
					MLLoading.Hide(false);
					InteractionBlocker.End();
				});
			});
		});
	}
	
	/// <summary>
	/// Pooled items are reused before new ones are instantiated. The label depends on dataType:
	/// icon names for gender and body, partType for face, name for hair. The row whose id equals
	/// equipedId is preselected, or row 0 if none matches; idList [3,4,5] with equipedId 4 selects
	/// row 1.
	/// </summary>
	private void MakeList(List<int> idList,int equipedId,MakeItemData.DataType dataType,System.Action<MakeItemData> clickEvent){
		this.ResetViewArea();
		int len = idList.Count;
		int selectNo = 0;
		for(int i = 0 ;i<len;i++){
			MakeItemData data;
			if(0<itemsStok.Count){
				data = itemsStok[0];
				data.VisibleItem(true);
				itemsStok.RemoveAt(0);
			}else{
				GameObject g = (GameObject)Instantiate(util.GetMakeItemResource,util.POINT_ZEOR,util.ROTATE_IDENTITY);
				data = g.GetComponent<MakeItemData>();
			}
			usedItems[i] = data;
			string st = string.Empty;
			switch(dataType){
			case MakeItemData.DataType.Gender:
				st = genderIconNames[idList[i]];
				break;
			case MakeItemData.DataType.Body:
				st = this.bodyIconNames[idList[i]];
				break;
			case MakeItemData.DataType.Face:
				st = this.faceDatas[idList[i]].partType;
				break;
			case MakeItemData.DataType.Hair:
				st = this.hairDatas[idList[i]].name;
				break;
			}
			data.SetData(idList[i],dataType,st,clickEvent);
            
			if(equipedId.Equals(idList[i])){
				selectNo = i;
			}
			data.transform.parent = this.itemViewArea;
			data.transform.localScale = util.BASE_SIZE;
		}

		this.grid.Reposition();
		this.scroll.ResetPosition();
		this.usedItems[selectNo].SetToggleSelection(true);
	}

	/// <summary>
	/// Returns every shown item to the pool deselected and hidden; keys are copied first because
	/// the dictionary is changed inside the loop.
	/// </summary>
	private void ResetViewArea(){
		if(this.usedItems != null && 0 < this.usedItems.Count){
			List<int> keys = new List<int>(this.usedItems.Keys);
			int len = keys.Count;
			for(int i = 0 ; i < len;i++){
				this.itemsStok.Add(this.usedItems[keys[i]]);
				this.usedItems[keys[i]].SetToggleSelection(false);
				this.usedItems[keys[i]].VisibleItem(false);
				this.usedItems.Remove(keys[i]);
			}
		}
	}

	public void Close(){
		// Leaving the color change tab switches the manager back to panel 0 before nowTab resets.
		if(this.nowTab.Equals(TabPanel.ColorChange)){
			this.m_PanelManager.PanelChangeByIndex(0);
		}
		this.nowTab = TabPanel.Make;
	}


	//__________________________________________________________________________________
	//
	// Gender
	//__________________________________________________________________________________
	public void SelectGenderTab(){
		// Skin buttons shown, normal zoom, and the saved skin toggle marked before the gender list
		// is built.
		this.SkinSpriteActivater(true);
		this.avatarMakeTopUi.SetHeadZoomMode(false);

		this.skinToggles[makeData.body_color].value = true;

		this.MakeList(this.genderList,makeData.gender,MakeItemData.DataType.Gender,this.GenderChange);
		this.scroll.ResetPosition();
	}

	/// <summary>
	/// Records the gender. Unless suppressed, it maps the current body type to a body of the other
	/// gender: AB to 1, AG to 3, AJ or AM to 2, AL to 4.
	/// </summary>
	public void GenderChange(MakeItemData genderItem){
		if(makeData.gender.Equals(genderItem.myCode))return;
		makeData.gender = genderItem.myCode;
		if(this.isFurtherSelectStop)return;
		MLConstantEnum.AVATAR_BODY_TYPE type = (MLConstantEnum.AVATAR_BODY_TYPE)this.makeData.body;
		int changeType = 0;
		switch(type){
		case MLConstantEnum.AVATAR_BODY_TYPE.AB:
			changeType = 1;
			break;
		case MLConstantEnum.AVATAR_BODY_TYPE.AG:
			changeType = 3;
			break;
		case MLConstantEnum.AVATAR_BODY_TYPE.AJ:
		case MLConstantEnum.AVATAR_BODY_TYPE.AM:
			changeType = 2;
			break;
		case MLConstantEnum.AVATAR_BODY_TYPE.AL:
			changeType = 4;
			break;
		}
		this.ModelChange(changeType);
	}
	//__________________________________________________________________________________
	//
	// Model
	//__________________________________________________________________________________
	public void SelectModelTab(){
		this.SkinSpriteActivater(true);
		this.avatarMakeTopUi.SetHeadZoomMode(false);
		this.skinToggles[makeData.body_color].value = true;
		this.bodyList.Clear();
		// Gender 1 offers bodies 3, 4 and 5 with the bodyM icons; any other gender offers 1 and 2
		// with bodyF000 and bodyF001.
		if(makeData.gender.Equals(1)){
			this.bodyList.Add(3);
			this.bodyList.Add(4);
			this.bodyList.Add(5);
			this.bodyIconNames[3] = BodyIconName.bodyM000.ToString();
			this.bodyIconNames[4] = BodyIconName.bodyM001.ToString();
			this.bodyIconNames[5] = BodyIconName.bodyM002.ToString();
		}else{
			this.bodyList.Add(1);
			this.bodyList.Add(2);

			this.bodyIconNames[1] = ((BodyIconName)0).ToString();
			this.bodyIconNames[2] = ((BodyIconName)1).ToString();
		}
		this.MakeList(this.bodyList,makeData.body,MakeItemData.DataType.Body,this.ModelChange);
	}

	public void ModelChange(MakeItemData item){
		this.ModelChange(item.myCode);
	}
	/// <summary>
	/// Does nothing if the body is unchanged. After the new base model loads, and unless
	/// suppressed, face and hair reset to 0 and the chosen hair color, skin and name are reapplied.
	/// </summary>
	public void ModelChange(int modelType){
		if(modelType.Equals(makeData.body))return;
		makeData.body = modelType;
		string type = ((MLConstantEnum.AVATAR_BODY_TYPE)modelType).ToString();
		make.ChengeBaseModel(type,()=>{
			if(isFurtherSelectStop)return;
			makeData.face = 0;
			makeData.hair = 0;
			if(null != myPallet)this.SelectHairColor(myPallet);
			make.SetSkinColor(((AvatarDataUtil.SKIN_COLOR_CODE)makeData.body_color).ToString());
			make.NameChange(makeData.name);
			this.avatarMakeTopUi.ChangeModel();

		});
	}



	//__________________________________________________________________________________
	//
	// Face
	//__________________________________________________________________________________
	public void SelectFaceTab(){
		// Zooms to the head and rebuilds the face candidates for the current body type, keyed by
		// faceIndex.GetId so item codes index faceDatas directly.
		this.SkinSpriteActivater(true);
		this.avatarMakeTopUi.SetHeadZoomMode(true);
		this.skinToggles[makeData.body_color].value = true;
		if(this.faceDatas == null){
			this.faceDatas = new Dictionary<int, FaceData>();
		}else{
			this.faceDatas.Clear();
		}
		this.faceList.Clear();
		string bodyType = ((MLConstantEnum.AVATAR_BODY_TYPE)makeData.body).ToString();
		List<FaceData> datas = faceIndex.GetFaceDatasOfType(bodyType);
		for(int i=0,len = datas.Count;i<len;i++){
			int id = faceIndex.GetId(datas[i].id);
			faceList.Add(id);
			faceDatas[id] = datas[i];
		}
		this.MakeList(this.faceList,makeData.face,MakeItemData.DataType.Face,this.FaceChange);
	}

	public void FaceChange(MakeItemData item){
		// Reselecting the current face is ignored.
		if(item.myCode.Equals(makeData.face))return;
		makeData.face = item.myCode;
		this.FaceChange(faceDatas[item.myCode]);
	}
	public void FaceChange(FaceData inData){
		this.make.SetFaceType(inData);
	}

	public void SkinChange(string skin){
		// Accepts only names of SKIN_COLOR_CODE members and stores the member's int value; the
		// name of the member with value 2 gives body_color 2.
		if(string.IsNullOrEmpty(skin) || !System.Enum.IsDefined(typeof(AvatarDataUtil.SKIN_COLOR_CODE),skin))return;
		int code = (int)System.Enum.Parse(typeof(AvatarDataUtil.SKIN_COLOR_CODE),skin);
		if(code.Equals(makeData.body_color))return;
		makeData.body_color = code;
		this.make.SetSkinColor(skin);
	}
	//__________________________________________________________________________________
	//
	// Hair
	//__________________________________________________________________________________


	public void SelectHairTab(){
		// Hides skin buttons and shows the hair color buttons and custom button; candidates are
		// keyed the same way as faces.
		this.SkinSpriteActivater(false);
		this.avatarMakeTopUi.SetHeadZoomMode(true);
		this.hairToggles[this.makeData.selecthairColor].value = true;
		if(this.hairDatas == null){
			this.hairDatas = new Dictionary<int, HairModelData>();
		}else{
			this.hairDatas.Clear();
		}
		this.hairList.Clear();
		string type = ((MLConstantEnum.AVATAR_BODY_TYPE)this.makeData.body).ToString();
		List<HairModelData> datas = this.hairIndex.GetDatasOfType(type);
		for(int i=0,len = datas.Count;i<len;i++){
			int id = this.hairIndex.GetId(datas[i].id);
			hairList.Add(id);
			hairDatas[id] = datas[i];
		}
		this.MakeList(this.hairList,this.makeData.hair,MakeItemData.DataType.Hair,this.HairChange);
	}

	private void HairChange(MakeItemData item){
		if(item.myCode.Equals(makeData.hair))return;
		this.makeData.hair = item.myCode;
		this.HairChange(hairDatas[item.myCode]);
	}

	private void HairChange(HairModelData inData){
        this.make.SetBasePart(inData);
	}

	//__________________________________________________________________________________
	//
	// HairColorCustom
	//__________________________________________________________________________________

	public void CustomColor(){
		
		// ColorChangeData is created once over hairSprites. selectNo becomes the last hair toggle
		// that is on, and the data goes to panel 1 through makeData; nowTab lets Close return.
		if(colorData == null)this.colorData = new ColorChangeData(hairSprites,0);
		for(int i=0;i<this.hairColorLength;i++){
			if(hairToggles[i].value){
				colorData.selectNo = i;
			}
		}
		this.makeData.colorChangeData = this.colorData;
		ML_UIPanelBase makeTabPanel = m_PanelManager.GetPanel(1);
		makeTabPanel.m_ExData = makeData;
		this.m_PanelManager.PanelChangeByIndex(1);
		this.nowTab = TabPanel.ColorChange;
	}
	/// <summary>
	/// Copies the picker colors back onto the hair sprites index by index, then selects and
	/// remembers the chosen one.
	/// </summary>
	private void ColorWindowFinish(ColorChangeData colorData){
		List<UISprite> sprites = colorData.colors;
		for(int i=0;i<hairColorLength;i++){
			hairSprites[i].color = sprites[i].color;
		}
		this.hairToggles[colorData.selectNo].value = true;
		this.myPallet = hairSprites[colorData.selectNo];
		this.makeData.selecthairColor = colorData.selectNo;
		this.nowTab = TabPanel.Make;
	}
	//__________________________________________________________________________________
	//
	// HairColor
	//__________________________________________________________________________________

	public void SelectHairColor(UISprite sprite){
		// Finds the sprite by reference among hairSprites; with no match selecthairColor keeps its
		// old value. The color is still saved and applied.
		myPallet = sprite;
		int len = this.hairColorLength;
		for(int i = 0;i<len;i++){
			if(this.myPallet.Equals(hairSprites[i])){
				this.makeData.selecthairColor = i;
				break;
			}
		}
		this.makeData.hair_color = this.util.ColorConvarter(sprite.color);
		this.make.SetHairColor(sprite.color);
	}
	
	/// <summary>
	/// Skin and hair color buttons are never shown together; the custom button is enabled only with
	/// the hair buttons.
	/// </summary>
	private void SkinSpriteActivater(bool flg){
		for(int i=0;i<this.skinLength;i++){
			this.skinButtonObjs[i].SetActive(flg);
		}
		bool hairFlg = !flg;
		for(int i=0;i<this.hairColorLength;i++){
			this.hairButtonObjs[i].SetActive(hairFlg);
		}
		this.hairColorCustomButton.isEnabled = hairFlg;
	}
	//__________________________________________________________________________________
	//
	// Random
	//__________________________________________________________________________________
	public void RandomMake(){
		this.isFurtherSelectStop = true;

		InteractionBlocker.Start();
		MLLoading.Show(false);
		AvatarModelStatus status = new AvatarModelStatus();
		status.hairColor = this.util.ColorConvarter(makeData.hair_color);
		status.skinColorCode = ((AvatarDataUtil.SKIN_COLOR_CODE)makeData.body_color).ToString();
		// Random.Range with ints excludes the upper bound, giving bodies 1 to 5: 1 and 2 set
		// gender 2 with a woman's name, 3 to 5 gender 1 with a man's name.
		makeData.body = UnityEngine.Random.Range(1,6);

		switch(makeData.body){
			case 1:
			case 2:
				makeData.gender = 2;
			avatarMakeTopUi.NameChangeExect(this.util.GetRandomName(MLConstantEnum.CHARACTER_NAME_TYPE.WOMAN));
				break;
			case 3:
			case 4:
			case 5:
				makeData.gender = 1;
			avatarMakeTopUi.NameChangeExect(this.util.GetRandomName(MLConstantEnum.CHARACTER_NAME_TYPE.MAN));
				break;
		}
		
		status.baseModelType = ((MLConstantEnum.AVATAR_BODY_TYPE)makeData.body).ToString();
		// The tab calls refill faceDatas and hairDatas for the new body so random keys are drawn
		// from valid candidates.
		this.SelectFaceTab();
		var keys = new List<int>(faceDatas.Keys);
		makeData.face = RandomUtil.Get<int>(keys);
		status.faceData = faceDatas[makeData.face];

		this.SelectHairTab();
		keys = new List<int>(hairDatas.Keys);
		makeData.hair = RandomUtil.Get<int>(keys);
		status.hairData = hairDatas[makeData.hair];

		// Skin and hair color indices are drawn over the button counts, so they always index
		// existing buttons.
		makeData.body_color = UnityEngine.Random.Range(0,skinDatas.Count);
		status.skinColorCode = skinDatas[makeData.body_color].st_status;
		makeData.selecthairColor = UnityEngine.Random.Range(0,this.hairButtons.Count);
		myPallet = hairSprites[makeData.selecthairColor];
		status.hairColor = myPallet.color;
		makeData.hair_color = this.util.ColorConvarter(status.hairColor);
		// The model is rebuilt in one call; only afterwards is suppression lifted and the gender
		// tab shown.
		this.make.RundomMake(status,this,()=>{
			avatarMakeTopUi.ChangeModel();
			this.isFurtherSelectStop = false;
			this.SelectGenderTab();
			this.tabToggles[0].value = true;
			MLLoading.Hide(false);
			InteractionBlocker.End();
		});

	}

	#endregion

}
