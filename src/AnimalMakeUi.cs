/*
 * Drives the panel for creating a new animal avatar or re-editing a stored one, covering naming,
 * body type, skin colour, a random make and the final save. Opening the panel switches the state
 * machine to _beforeShowPanel. If m_ExData holds warehouse character data, that loads the stored
 * character and sets remake; otherwise it starts or resumes a make. Init builds the skin button
 * lists on first use, then hands LodingCheck to Update, which advances it by hand each frame until
 * the model exists, and only then shows the model view. Back and Decide both branch on remake,
 * going either to the warehouse end callback or to the party view panel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AnimalMakeUi : MakeUiBase {

    /// <summary>
    /// ネームラベル
    /// </summary>
    public UILabel nameLabel;

    /// <summary>
    /// スキンボタンAry
    /// </summary>
    public GameObject[] skinButtonObjs;

    /// <summary>
    /// スキントグルリスト
    /// </summary>
    List<UIToggle> skinToggles;
    /// <summary>
    /// スキンボタンリスト
    /// </summary>
    List<UIButton> skinButtons;
    /// <summary>
    /// スキンデータリスト
    /// </summary>
    List<UiParamData> skinDatas;

    /// <summary>
    /// スクロール
    /// </summary>
    public UIScrollView scroll;

    /// <summary>
    /// アイコンビュー親オブジェクト
    /// </summary>
    public Transform iconViewAreal;

    /// <summary>
    /// グリッド
    /// </summary>
    UIGrid grid;

    /// <summary>
    /// キャラメイクデータ
    /// </summary>
    public AvatarMakeData makeData = null;

    /// <summary>
    /// 倉庫メイクキャラクターデータ
    /// </summary>
    private WarehouseMakeCharacterData _WarehouseMakeCharacterData;

    /// <summary>
    /// 動物メイククラス
    /// </summary>
    AnimalMake make;

    /// <summary>
    /// 再メイクフラグ
    /// </summary>
    private bool remake;

    /// <summary>
    /// ローディング処理
    /// </summary>
    IEnumerator loding;



    /// <summary>
    /// Awake
    /// </summary>
    private void Awake() {
        // The machine is created only if missing and parked in _wait, so Update has a state to run
        // before StartPanel is called.
        if(m_StateMachine == null) m_StateMachine = new SimpleStateMachine();
        m_StateMachine.Goto(_wait);
    }

    /// <summary>
    /// 更新
    /// </summary>
    private void Update() {
        if (m_StateMachine != null) {
            m_StateMachine.Update();
        }
        // loding is a bare IEnumerator stepped once per frame here instead of through
        // StartCoroutine. LodingCheck sets it back to null itself once the model exists, which
        // stops these calls.
        if(loding != null)loding.MoveNext();
    }

    /// <summary>
    /// パネルオープン
    /// </summary>
    [HideInInspector] public override void StartPanel(){
        // Switches to _beforeShowPanel, which does the actual setup and then returns the machine
        // to _wait.
        m_StateMachine.Goto(_beforeShowPanel);
        base.StartPanel();
    }

    /// <summary>
    /// パネルクローズ
    /// </summary>
    [HideInInspector] public override void ShutPanel(){
		m_StateMachine.Goto(_beforeShutPanel);
        base.ShutPanel();
    }

    /// <summary>
    /// パネル開く時のステートマネージャー
    /// </summary>
    /// <param name="i_bFirst">I b first.</param>
    protected void _beforeShowPanel(bool i_bFirst){
        // Warehouse data means an existing character is being edited; LoadAvatar sets remake, so
        // Back and Decide later take the edit branch.
        if (m_ExData is WarehouseMakeCharacterData) {
            _WarehouseMakeCharacterData = (WarehouseMakeCharacterData)m_ExData;
            LoadAvatar();
        }
        else {
            // Coming from an earlier edit, the loaded makeData is dropped so Init starts a fresh
            // make instead of reusing the stored character.
            if (remake) {
                remake = false;
                makeData = null;
            }
            Init();
        }

        if (modelViewUi == null) 
            modelViewUi = modelViewersObject.GetComponent<ModelViewUi>();

        modelViewUi.BgView(UIBgManager.BgKind.bg00_statusHuman01);

        m_StateMachine.Goto(_wait);
    }

    /// <summary>
    /// パネル閉じる前のステートマネージャー
    /// </summary>
    /// <param name="i_bFirst">I b first.</param>
    protected void _beforeShutPanel(bool i_bFirst){
        _endRady();
        m_StateMachine.Goto(_wait);
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    public void Init() {

        _endRady();

        // util doubles as the first-run flag, so the lists, the AnimalMake instance and the modal
        // references are built once. UiDestroy sets util back to null, which makes the next Init
        // rebuild them.
        if (util == null) {
            util = AvatarDataUtil.Instance;

            make = new AnimalMake();

            skinToggles = new List<UIToggle>();
            skinButtons = new List<UIButton>();
            skinDatas = new List<UiParamData>();
            for (int i = 0, length = skinButtonObjs.Length; i < length; i++) {
                skinToggles.Add(skinButtonObjs[i].GetComponent<UIToggle>());
                skinButtons.Add(skinButtonObjs[i].GetComponent<UIButton>());
                UiParamData data = skinButtonObjs[i].GetComponent<UiParamData>();
                // Each button's st_status is set to the SKIN_COLOR_CODE name for its index, so
                // button order must follow enum order; button 0 carries the name of enum value 0.
                data.st_status =((AvatarDataUtil.SKIN_COLOR_CODE)i).ToString();
                skinDatas.Add(data);
            }
            
            myModal = util.ModalInstance;
            generalModal = util.GetGeneralModalInstance;
            grid = iconViewAreal.GetComponent<UIGrid>();

        }
        

        // A null makeData means a new character, so defaults are set up and the make is
        // initialised with an empty string. Data that is already present, whether loaded or kept
        // from before, resumes through StartMake.
        if (makeData == null) {
            makeData = new AvatarMakeData();
            makeData.Init(true);
            make.Init("");
        }
        else {
            make.StartMake();
        }
        grid.Reposition();
        scroll.ResetPosition();

        nameLabel.text = makeData.name;

        // Clicks the saved colour's button through its handlers and then sets its toggle, so the
        // model and the UI agree. body_color must be a valid index into both lists.
        NGUIEventDelegate.Execute(skinButtons[makeData.body_color].onClick);
        skinToggles[makeData.body_color].value = true;

        // Input stays blocked and the loading display stays up until LodingCheck sees the model,
        // because shader loading must finish as well.
        InteractionBlocker.Start();

        // シェーダー読み込みも待たないといけない為、Avatar読み込み後にローディングを非表示にする。
        MLLoading.Show();
            
        // The callback runs only after the model exists, since the view data is built from its
        // transform; it then shows the model view panel and plays the wait animation.
        loding = LodingCheck(() => {
            // モデルビュー
            modelViewData = new ModelViewData(make.myModel.transform, true, ModelViewData.VIEW_POINT.ANIMAL_CENTER);
            modelView = m_PanelManager.ShowPanel(modelViewersObject, false);
            modelView.m_ExData = modelViewData;

            AvatarAssemblerAPI.PlayAnimation(make.myModel, "XX_mapwait");
        });

    }
        
    /// <summary>
    /// Yields one frame at a time while make.myModel is null. Once the model exists it clears
    /// loding, hides loading, ends the input block and runs the callback. If the model never
    /// appears, the loading display stays up.
    /// </summary>
    IEnumerator LodingCheck(Action collBack = null){
        while(null == make.myModel){
            yield return null;
        }
        loding = null;
        MLLoading.Hide();
        InteractionBlocker.End();
        if (collBack != null)collBack();
    }

    /// <summary>
    /// Releases the assembler and drops make and util, so the next Init goes through first-run
    /// setup again.
    /// </summary>
    public void UiDestroy(){
        if(make != null){
            make.AssemblerDestroy(true);
            make = null;
        }
        if(util != null){
            util = null;
        }

    }

    /// <summary>
    /// アバターデータロード
    /// </summary>
    private void LoadAvatar() {
        // remake is set before Init runs. makeData is built from the warehouse id and tool code,
        // so it is non-null and Init takes the StartMake branch.
        remake = true;
        makeData = new AvatarMakeData();
        makeData.Init(_WarehouseMakeCharacterData.id);
        makeData.toolCode = _WarehouseMakeCharacterData.toolCode;
        Init();
    }

    public void Back()
    {
        // An edit destroys the assembler, hides the model view and hands control to the warehouse
        // end callback. A new make poses the model, passes true as the party view's m_ExData and
        // switches to that panel.
        if (remake) {
            make.AssemblerDestroy(false);
            m_PanelManager.HidePanel(modelViewersObject);
            _WarehouseMakeCharacterData.endCallback();
        }
        else {
            make.PoseMake();
            m_PanelManager.HidePanel(modelViewersObject);
            var panel = m_PanelManager.GetPanel((int)UIPanelManager.SINGLE_PANELS.PARTY_VIEW_UI);
            panel.m_ExData = true; 
            m_PanelManager.PanelChangeByIndex((int)UIPanelManager.SINGLE_PANELS.PARTY_VIEW_UI);
        }
    }

    public void NameChange(){
        myModal.Open<UINameEntryModal>(nameEntryModal).Args(nameLabel.text).Callback(NameChangeExect);
    }

    private void NameChangeExect(string name){
        // Null or empty names from the modal are ignored, leaving the label, the data and the
        // model unchanged.
        if (!string.IsNullOrEmpty(name)) {
            nameLabel.text = name;
            makeData.name = name;
            make.NameChange(name);
        }
    }

    /// <summary>
    /// 動物種類選択
    /// </summary>
    /// <param name="animalType">Animal type.</param>
    public void AnimalTypeSelect(string animalType) {
        // Only names defined in AVATAR_BODY_TYPE are accepted, and the enum's numeric value is
        // stored. The current skin colour is reapplied after the model swap.
        if(Enum.IsDefined(typeof(MLConstantEnum.AVATAR_BODY_TYPE),animalType)){
            makeData.body = (int)Enum.Parse(typeof(MLConstantEnum.AVATAR_BODY_TYPE), animalType);
            make.ChengeAnimalModel(animalType);
            make.SetSkinColor((AvatarDataUtil.SKIN_COLOR_CODE)makeData.body_color);
        }
    }

    /// <summary>
    /// 動物色選択
    /// </summary>
    /// <param name="skin">Skin.</param>
    public void AnimalColorSelect(string skin) {
        // Unknown colour names are ignored; body_color stores the enum's numeric value, which Init
        // later uses as the button index.
        if(Enum.IsDefined(typeof(AvatarDataUtil.SKIN_COLOR_CODE),skin)){
            makeData.body_color = (int)Enum.Parse(typeof(AvatarDataUtil.SKIN_COLOR_CODE), skin);
            make.SetSkinColor(skin);
        }
    }

    /// <summary>
    /// ランダムメイク
    /// </summary>
    public void RandomMake() {
        // Range with int bounds excludes its upper bound, so with 4 buttons the index is 0 to 3.
        // The toggle is set from body_color after the click, so it reflects whatever the click
        // handler stored.
        NGUIEventDelegate.Execute(skinButtons[UnityEngine.Random.Range(0, skinButtons.Count)].onClick);
        NameChangeExect(util.GetRandomName(MLConstantEnum.CHARACTER_NAME_TYPE.ANIMAL));
        skinToggles[makeData.body_color].value = true;
    }

    /// <summary>
    /// キャラ作成
    /// </summary>
    public void Decide() {
        // On confirmation, both result callbacks are set before the create or update call, and
        // then input is blocked and loading shown; each callback ends both.
        myModal.Open<UICharaMakeFinishModal>(makeFinishModal)
            .Args(true)
            .Callback((e) =>
            {
                if (e)
                {
                    makeData.endCollback = () =>
                    {
                        m_PanelManager.HidePanel(modelViewersObject);
                        make.EndMake();

                        // Edit path: drops makeData, destroys the assembler, deletes the cached
                        // avatar data for this id and refreshes it from the user's character data.
                        // It then fetches the photo before calling the warehouse end callback.
                        if (remake) {
                            makeData = null;
                            make.AssemblerDestroy(false);
                            AvatarAssemblerAPI.AvatarsDatas.DeleteData(_WarehouseMakeCharacterData.id.ToString());
                            util.UpdateAvatarData(Global.param.user.GetUserCharacterData(_WarehouseMakeCharacterData.id, true));
                            util.GetPhoto(_WarehouseMakeCharacterData.id.ToString(), () =>
                                {
                                    _WarehouseMakeCharacterData.endCallback();
                                    m_PanelManager.HidePanel(modelViewersObject);
                                    InteractionBlocker.End();
                                    MLLoading.Hide();
                                }
                            );
                        }
                        else {
                            // New path: fetches the photo under the new userCharacterId, then
                            // clears makeData so the next open starts fresh, and switches to the
                            // party view.
                            util.GetPhoto(makeData.userCharacterId.ToString(),() => 
                            {
                                makeData = null;
                                m_PanelManager.PanelChangeByIndex((int)UIPanelManager.SINGLE_PANELS.PARTY_VIEW_UI);
                                InteractionBlocker.End();
                                MLLoading.Hide();
                            });
                        }
                    };

                    // On failure an alert shows the name-entry-failed text, and closing it reopens
                    // the name entry modal through NameChange. Input is unblocked so that the
                    // modal can be used.
                    makeData.endErrorCallback = () =>
                    {
                        // generalModal is fetched again if it is missing.
                        if (null == generalModal)
                        {
                            generalModal = util.GetGeneralModalInstance;
                        }

                        // アラート
                        generalModal.Alert(
                            TextGet.GetText(StringTableKeys.KEY.name_entory_failed)
                            , callback:NameChange
                            );

                        InteractionBlocker.End();
                        MLLoading.Hide();
                    };

                    if (remake)
                        makeData.UpdateCharacter();
                    else
                        makeData.CreateCharacter();
                    InteractionBlocker.Start();
                    MLLoading.Show();
                }
            });

    }
}
