/*
 * Edits a row of hair colour slots with RGB sliders and writes every change straight to the make
 * data and the avatar model. Init takes the make and ColorChangeData from the AvatarMakeData in
 * m_ExData. On first use it builds the button lists, seeding each slot sprite and the reset
 * defaults from the incoming colours; on every call it snapshots the colours for Cancel.
 * SelectColorPallet points myPallet and myColor at one slot, the slider handlers edit myColor, and
 * SetMyColor pushes it to the sprite, makeData.hair_color and the model. Done, Cancel and ViewMake
 * all hand ColorChangeData back to the Make tab panel.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// アバター色カスタムUI
/// </summary>
public class AvatarColorCustomUi : PartyViewUiBase {
    /// <summary>Index of each colour slider and its label.</summary>
    public enum SliderName
    {
        Red,
        Green,
        Blue,
    }


    /// <summary>
    /// 前髪ボタンObject Ary
    /// </summary>
    public GameObject[] hairButtonObjs;

    /// <summary>
    /// 前髪ボタントグルリスト
    /// </summary>
    List<UIToggle> hairToggles;
    /// <summary>
    /// 前髪ボタンボタンリスト
    /// </summary>
    List<UIButton> hairButtons;
    /// <summary>
    /// 前髪色変更部分リスト
    /// </summary>
    List<UISprite> hairSprites;

    /// <summary>
    /// 色スライダーラベルAry
    /// </summary>
    public UILabel[] colorSliderLabels;
    /// <summary>
    /// 色スライダーAry
    /// </summary>
    public UISlider[] colorSliders;

    /// <summary>
    /// 前回選択色リスト
    /// </summary>
    List<Color32> defaultColors;

    /// <summary>
    /// 色リストサイズ
    /// </summary>
    int colorLength;

    /// <summary>
    /// キャンセル用色データリスト
    /// </summary>
    List<Color32> saveColor;

    /// <summary>
    /// アバターデータユーティリティ
    /// </summary>
    AvatarDataUtil util;

    /// <summary>
    /// 色データ
    /// </summary>
    ColorChangeData colorChangeData;
    /// <summary>
    /// メイクデータ
    /// </summary>
    AvatarMakeData makeData;
    /// <summary>
    /// アバターメイク
    /// </summary>
    AvatarMake make;

    /// <summary>
    /// myColor is the working colour of the selected slot; the sliders edit it and SetMyColor
    /// copies it into myPallet.
    /// </summary>
    Color32 myColor;
    Color32 oldColor;

    /// <summary>
    /// The slot sprite being edited; it is null until a slot is first selected, and SetMyColor does
    /// nothing while it is null.
    /// </summary>
    UISprite myPallet;

    /// <summary>
    /// 汎用モーダル
    /// </summary>
    UIModalGeneralPurpose generalModal;

    /// <summary>
    /// Panel indices given to m_PanelManager; ViewMake returns to Make.
    /// </summary>
    enum TabPanel
    {
        Make = 0,
        ColorChange = 1,
    }
        
    /// <summary>
    /// Awake
    /// </summary>
    private void Awake() {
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
    }


    /// <summary>
    /// パネルオープン
    /// </summary>
    /// 
    [HideInInspector] public override void StartPanel(){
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
        // Setup runs only when m_ExData is AvatarMakeData; otherwise the previous state is kept.
        if (m_ExData != null && m_ExData is AvatarMakeData) {
            makeData = (AvatarMakeData)m_ExData;
            Init(makeData);
        }
        _endRady();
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
    /// 初期化
    /// </summary>
    /// <param name="inMakeData">In make data.</param>
    public void Init(AvatarMakeData inMakeData) {

        // defaultColors is created once and filled only during first-time button setup, so
        // ResetColors restores the colours seen by the first Init.
        if (util == null) {
            util = AvatarDataUtil.Instance;
            generalModal = util.GetGeneralModalInstance;
            defaultColors = new List<Color32>();
        }

        // The Cancel snapshot is rebuilt on every Init.
        if (saveColor == null) {
            saveColor = new List<Color32>();
        } else {
            saveColor.Clear();
        }

        make = inMakeData.make;
        colorChangeData = inMakeData.colorChangeData;
        List<UISprite> colors = colorChangeData.colors;

        // On first use colorLength comes from the button count, so colors needs at least that many
        // entries. Later calls only take the snapshot.
        if(hairToggles == null){
            hairToggles = new List<UIToggle>();
            hairButtons = new List<UIButton>();
            hairSprites = new List<UISprite>();
            colorLength = hairButtonObjs.Length;
            for (int i = 0; i < colorLength; i++) {
                hairToggles.Add(hairButtonObjs[i].GetComponent<UIToggle>());
                hairButtons.Add(hairButtonObjs[i].GetComponent<UIButton>());
                UISprite spr = hairButtonObjs[i].transform.FindChild("spr_normal").GetComponent<UISprite>();
                spr.color = colors[i].color;
                defaultColors.Add(spr.color);
                saveColor.Add(spr.color);
                hairSprites.Add(spr);
            }
        }else{
            for (int i = 0; i < colorLength; i++) {
                saveColor.Add(colors[i].color);
            }
        }

        // selectNo must be a valid slot index; clicking its button runs the same handlers as a
        // user click.
        NGUIEventDelegate.Execute(hairButtons[colorChangeData.selectNo].onClick);
        hairToggles[colorChangeData.selectNo].value = true;

        ColorSliderInit();
    }


    /// <summary> 
    /// 確定ボタン アバターステータスに戻る 
    /// </summary>
    public void Done() {
        // If several toggles were on, the last one wins. colors then becomes the live hairSprites
        // list itself, so later reads see the current sprite colours.
        for (int i = 0; i < colorLength; i++) {
            if (hairToggles[i].value) {
                colorChangeData.selectNo = i;
            }
        }
        colorChangeData.colors = hairSprites;
        ViewMake();
    }
    /// <summary>
    /// キャンセルボタン アバターステータスに戻る
    /// </summary>
    public void Cancel() {
        // Restores the snapshot, then reselecting the slot writes its colour back to makeData and
        // the model through SetMyColor.
        for (int i = 0; i < colorLength; i++) {
            hairSprites[i].color = saveColor[i];
        }
        hairToggles[colorChangeData.selectNo].value = true;
        SelectColorPallet(hairSprites[colorChangeData.selectNo]);

        ViewMake();
    }
    /// <summary>
    /// アバターステータスに戻る
    /// </summary>
    public void ViewMake() {
        var panel = m_PanelManager.GetPanel((int)TabPanel.Make);
        panel.m_ExData = colorChangeData;
        m_PanelManager.PanelChangeByIndex((int)TabPanel.Make);
    }

    /// <summary>
    /// 初期カラーに戻す
    /// </summary>
    public void ResetColors() {
        // Same reselect step as Cancel, but with the first-Init defaults.
        for (int i = 0; i < colorLength; i++) {
            hairSprites[i].color = defaultColors[i];
        }
        hairToggles[colorChangeData.selectNo].value = true;
        SelectColorPallet(hairSprites[colorChangeData.selectNo]);
    }

    /// <summary>
    /// 色指定スプライトのカラー入手
    /// </summary>
    /// <param name="sprite">Sprite.</param>
    public void SelectColorPallet(UISprite sprite) {
        myPallet = sprite;
        myColor = sprite.color;
        SetMyColor();
        ColorSliderInit();
    }

    /// <summary>
    /// 色スライダー変化Red
    /// </summary>
    /// <param name="value">Value.</param>
    public void ChangeColorRed(float value) {

        // The slider's 0 to 1 value is scaled to a byte, and the cast truncates: 0.5 * 255 = 127.5
        // becomes 127, and 1.0 gives 255.
        byte trimingValue = (byte)(value * 255);
        myColor.r = trimingValue;
        colorSliderLabels[(int)SliderName.Red].text = trimingValue.ToString("N0");

        SetMyColor();
    }

    /// <summary>
    /// 色スライダー変化Green
    /// </summary>
    /// <param name="value">Value.</param>
    public void ChangeColorGreen(float value) {
		
        byte trimingValue = (byte)(value * 255);
        myColor.g = trimingValue;
        colorSliderLabels[(int)SliderName.Green].text = trimingValue.ToString("N0");

        SetMyColor();
    }

    /// <summary>
    /// 色スライダー変化Bule
    /// </summary>
    /// <param name="value">Value.</param>
    public void ChangeColorBule(float value) {

        byte trimingValue = (byte)(value * 255);
        myColor.b = trimingValue;
        colorSliderLabels[(int)SliderName.Blue].text = trimingValue.ToString("N0");

        SetMyColor();
    }

    /// <summary>
    /// 色変更スライダーの初期化
    /// </summary>
    public void ColorSliderInit() {
        // Converting Color32 to Color rescales bytes to 0 to 1, so r = 127 becomes about 0.498,
        // the same range the slider handlers multiply by 255.
        Color color = myColor;

        colorSliders[(int)SliderName.Red].value = color.r;
        colorSliderLabels[(int)SliderName.Red].text = myColor.r.ToString("N0");

        colorSliders[(int)SliderName.Green].value = color.g;
        colorSliderLabels[(int)SliderName.Green].text = myColor.g.ToString("N0");

        colorSliders[(int)SliderName.Blue].value = color.b;
        colorSliderLabels[(int)SliderName.Blue].text = myColor.b.ToString("N0");

    }

    /// <summary>
    /// 指定色の変更
    /// </summary>
    private void SetMyColor() {
        if (null == myPallet) {
            return;
        }

        myPallet.color = myColor;
        // The hair colour is stored in whatever form ColorConvarter returns, and the model is
        // recoloured on every slider step.
        makeData.hair_color = util.ColorConvarter(myColor);
        make.SetHairColor(myColor);
    }
        
}
/// <summary>
/// カラー変更データ
/// </summary>
public class ColorChangeData {

    /// <summary>
    /// 色リスト
    /// </summary>
    public List<UISprite> colors;
    /// <summary>
    /// 選択色
    /// </summary>
    public int selectNo;

    /// <summary>
    /// selectNo defaults to the first slot.
    /// </summary>
    public ColorChangeData(List<UISprite> inColors, int inSelectNo = 0) {
        colors = inColors;
        selectNo = inSelectNo;
    }
}
