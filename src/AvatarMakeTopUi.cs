/*
 * Top-level panel of the avatar creation screen: it prepares an AvatarMakeData, either new for a
 * class code or loaded from a warehouse entry, and passes it to the make tab panel. Showing the
 * panel moves its SimpleStateMachine to _beforeShowPanel, which reads m_ExData (an int class code
 * or a WarehouseMakeCharacterData), runs Init, sets the background and returns to _wait. The
 * remake flag marks editing an existing character, and Back and Decide branch on it. Back either
 * returns through the warehouse endCallback or moves to another panel. Decide either updates the
 * existing character or creates a new one. The panel also points the model viewer camera, with a
 * head zoom found from the model's transform hierarchy.
 */
using UnityEngine;

public class AvatarMakeTopUi : MakeUiBase
{
	public ML_PanelManager tabManager;
	public UILabel nameLabel;
	public UISprite classSprite;
	public UISprite classNameSprite;
	public AvatarMakeUi makeUi;
	private AvatarMake make;
	private AvatarMakeData makeData;
	private WarehouseMakeCharacterData _WarehouseMakeCharacterData;
	private bool isFurtherSelectStop;
	/// <summary>
	/// True while an existing warehouse character is being edited; set by LoadAvatar and cleared on
	/// the next show with an int payload.
	/// </summary>
	private bool remake;
	private int remackCode;

	#region Mono Method
	private void Awake()
	{
		// Starts idle in _wait so Update has a state to tick before the panel is ever shown.
		if (this.m_StateMachine == null)
			this.m_StateMachine = new SimpleStateMachine();
		this.m_StateMachine.Goto(this._wait);
	}
	
	// Update
	private void Update()
	{
		if (this.m_StateMachine != null)
			this.m_StateMachine.Update();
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
		// An int payload is a class code for a new character; if the previous session was a
		// remake, its loaded data is dropped so Init builds fresh data.
		if(this.m_ExData != null && this.m_ExData is int){
			if(this.remake){
				this.remake = false;
				this.makeData = null;
			}
			this.Init((int)this.m_ExData);
		}else if(this.m_ExData != null && this.m_ExData is WarehouseMakeCharacterData){
			this._WarehouseMakeCharacterData = (WarehouseMakeCharacterData)this.m_ExData;
			this.LoadAvatar();
		}
        // modelViewUi is fetched lazily from modelViewersObject; ChangeModel and SetHeadZoomMode
        // repeat the same guard.
        if (null == this.modelViewUi)
        {
            this.modelViewUi = modelViewersObject.GetComponent<ModelViewUi>();
        }
        this.modelViewUi.BgView(UIBgManager.BgKind.bg00_statusHuman01);
		this._endRady();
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

	#region Administrator Method
	/// <summary>
	/// The first call caches util, one AvatarMake and the modal instances. With no makeData, new
	/// data is built with Init(false) and make is reset. Otherwise the existing data is kept and
	/// make.StartMake resumes, so a loaded character keeps its values. The class code is cast to
	/// the icon enums to name both sprites, so code 2 picks the member with value 2 of each.
	/// </summary>
	public void Init(int classCode){
		if(this.util == null){
			this.util = AvatarDataUtil.Instance;
			this.make = new AvatarMake();
			
			this.myModal = this.util.ModalInstance;
			this.generalModal = this.util.GetGeneralModalInstance;

		}
		
		if(this.makeData == null){
			this.makeData = new AvatarMakeData();
			this.makeData.Init(false);
			this.make.Init(string.Empty);
		}else{
			this.make.StartMake();
		}
		// Links the data to the shared AvatarMake, since the make tab takes make from makeData.
		this.makeData.make = this.make;

		this.nameLabel.text = makeData.name;

		this.classSprite.spriteName = ((AvatarDataUtil.CLASS_MARK_ICONS)classCode).ToString();
		this.classNameSprite.spriteName = ((AvatarDataUtil.CLASS_NAME_ICONS)classCode).ToString();

		this.makeData.character_class = classCode;
		
		this.OpenMakeWindow();

	}

	/// <summary>
	/// makeData is built from the warehouse id before Init, so Init takes its StartMake branch
	/// instead of resetting make.
	/// </summary>
	private void LoadAvatar()
	{
		this.remake = true;
		this.makeData = new AvatarMakeData();
		makeData.Init(this._WarehouseMakeCharacterData.id);
		makeData.toolCode = _WarehouseMakeCharacterData.toolCode;

		this.Init(this.makeData.character_class);
	}

	public void Back(){
		// Ignored while the model loader is busy.
		if(this.make.myLoder.IsLoading)return;
		// Remake: destroys the assembled model and hands control back through the warehouse
		// endCallback. New character: PoseMake, then Close(true).
		if(this.remake){
            this.make.AssemblerDestroy(false);
			this.make.EndMake();
			this.m_PanelManager.HidePanel(modelViewersObject);
            _WarehouseMakeCharacterData.endCallback.Invoke();
		}else{
			this.make.PoseMake();
			this.Close(true);
		}
	}

	/// <summary>
	/// makePose picks the target: true goes to panel 13, false (after a successful creation) to
	/// panel 9; the flag also becomes that panel's m_ExData.
	/// </summary>
	private void Close(bool makePose = false){
		this.m_PanelManager.HidePanel(modelViewersObject);
		this.makeUi.Close();
        if (makePose)
        {
            ML_UIPanelBase ml_UIPanelBaseA = this.m_PanelManager.GetPanel(13);
            ml_UIPanelBaseA.m_ExData = makePose;
            this.m_PanelManager.PanelChangeByIndex(13, false);
        }
        else
        {
            ML_UIPanelBase ml_UIPanelBase = this.m_PanelManager.GetPanel(9);
            ml_UIPanelBase.m_ExData = makePose;
            this.m_PanelManager.PanelChangeByIndex(9, false);
        }
	}

	public void NameChange(){
		myModal.Open<UINameEntryModal>(nameEntryModal)
			.Args(nameLabel.text)
			.Callback(this.NameChangeExect);
	}

	public void NameChangeExect(string name){
		// Null or empty names from the modal are ignored, leaving label, data and model name
		// unchanged.
		if(!string.IsNullOrEmpty(name)){
			nameLabel.text = name;
			makeData.name = name;
			make.NameChange(name);
		}
	}

	/// <summary>
	/// Opens the finish modal with remake as its argument. On confirmation, the success and error
	/// callbacks are set on makeData before UpdateCharacter or CreateCharacter runs, then input is
	/// blocked and loading shown; each callback path ends both.
	/// </summary>
	public void Decide(){
		myModal.Open<UICharaMakeFinishModal>(makeFinishModal)
			.Args(remake)
			.Callback((bool e)=>{
            if (e)
            {
				this.makeData.endCollback = (()=>{
					this.m_PanelManager.HidePanel(modelViewersObject);
					this.make.EndMake();
					// After a remake, the local avatar data for that id is deleted, user data
					// refreshed and the photo fetched again before endCallback fires.
					if(remake){
						this.makeData = null;
                        this.make.AssemblerDestroy(false);
						AvatarAssemblerAPI.AvatarsDatas.DeleteData(_WarehouseMakeCharacterData.id.ToString());
                        util.UpdateAvatarData(Global.param.user.GetUserCharacterData(_WarehouseMakeCharacterData.id, true));
						util.GetPhoto(_WarehouseMakeCharacterData.id.ToString(), ()=>{
							this._WarehouseMakeCharacterData.endCallback.Invoke();
							this.m_PanelManager.HidePanel(modelViewersObject);
                            InteractionBlocker.End();
                            MLLoading.Hide();
						});
					}else{
                        // For a new character the photo is fetched by the new userCharacterId,
                        // then makeData is cleared and Close() goes to panel 9.
                        util.GetPhoto(makeData.userCharacterId.ToString(), ()=>{
							this.makeData = null;
							this.Close();
                            InteractionBlocker.End();
                            MLLoading.Hide();
						});
					}
				});

				// On failure a caution alert is shown whose button reopens NameChange.
				this.makeData.endErrorCallback = (()=>{
					if(null == this.generalModal) {
						this.generalModal = this.util.GetGeneralModalInstance;
					}
					this.generalModal.Alert(TextGet.GetText(StringTableKeys.KEY.name_entory_failed),this.NameChange,UIModalGeneralPurposeFlags.Caution);
					InteractionBlocker.End();
					MLLoading.Hide();
				});
				if(remake){
					this.makeData.UpdateCharacter();
				}else{
					this.makeData.CreateCharacter();
				}
                    InteractionBlocker.Start();
                    MLLoading.Show();
				}
			}
		);
	}

	private void OpenMakeWindow(){
		ML_UIPanelBase makeTabPanel = tabManager.GetPanel(0);
		makeTabPanel.m_ExData = makeData;
		tabManager.ShowPanel(0, false);
	}

	/// <summary>
	/// Builds or updates the view data for the current model; bodies 1 and 3 use CHILD_CENTER, all
	/// others ADULT_CENTER. It then shows the viewer with that data and plays the wait animation.
	/// </summary>
	public void ChangeModel(){
		if(this.modelViewData == null){
			ModelViewData.VIEW_POINT point = ModelViewData.VIEW_POINT.ADULT_CENTER;
			if(makeData.body.Equals(3)||makeData.body.Equals(1)){
				point = ModelViewData.VIEW_POINT.CHILD_CENTER;
			}
			this.modelViewData = new ModelViewData(make.myModel.transform,true,point);
		}else{
			this.modelViewData.viewObj = make.myModel.transform;
			this.modelViewData.viewPoint = ModelViewData.VIEW_POINT.ADULT_CENTER;
			if(makeData.body.Equals(3)||makeData.body.Equals(1)){
				this.modelViewData.viewPoint = ModelViewData.VIEW_POINT.CHILD_CENTER;
			}
			
		}

        if (null == this.modelViewUi)
        {
            this.modelViewUi = modelViewersObject.GetComponent<ModelViewUi>();
        }
		this.modelView = this.m_PanelManager.ShowPanel(modelViewersObject);
		this.modelView.m_ExData = this.modelViewData;
		
		make.myModel.animation.Play("XX_mapwait");

	}

	public void SetHeadZoomMode(bool flg){
        
        if (null == this.modelViewUi)
        {
            this.modelViewUi = modelViewersObject.GetComponent<ModelViewUi>();
        }
		this.modelViewUi.ChangeCameraPoint(this.GetViewPoint(flg));
	}

	/// <summary>
	/// Returns zero if the model or view data is missing. For head zoom, it scans all child
	/// transforms, inactive ones included, for the first name containing "Head". It then keeps the
	/// ADULT_CENTER x and z but takes that transform's world y: center (0,1,2) with a head at y 1.5
	/// gives (0,1.5,2). With no match or false, it returns plain ADULT_CENTER.
	/// </summary>
	private Vector3 GetViewPoint(bool type){
		if(this.make == null || null == this.make.myModel || this.modelViewData == null)return Vector3.zero;
		string st = string.Empty;
		if(type){
			Transform[] tArray = this.make.myModel.GetComponentsInChildren<Transform>(true);
			st = "Head";
			if(string.IsNullOrEmpty(st) || tArray == null)
            {
                if (this.modelViewData != null)
                {
                    this.modelViewUi = this.modelViewersObject.GetComponent<ModelViewUi>();
                }
                return Vector3.zero;
            }

			foreach(Transform t in tArray){
				if(t.name.Contains(st)){
					Vector3 viewP = this.modelViewData.GetPoint(ModelViewData.VIEW_POINT.ADULT_CENTER);
					Vector3 v = new Vector3(viewP.x,t.transform.position.y,viewP.z);
					return v;
				}
			}
		}
		return this.modelViewData.GetPoint(ModelViewData.VIEW_POINT.ADULT_CENTER);
	}

	#endregion
}
