/*
 * Builds a test scene on MLSceneBase that draws a grid of IMGUI buttons, one per entry of
 * m_Buttons, and runs the entry's action when that button is clicked. The actions load SWF movie
 * clips into UniSwf layers, exercise text fields, fonts, a scroll list, asset bundle loading and
 * the loading circle, or throw exceptions. A character animation loop shares m_NowLabel, m_Step
 * and m_Timer with _update, which advances it once per frame. While m_NowLabel holds the string
 * "NONE" the loop does nothing. ButtonAnimTest starts it, and the "Clear Display" entry stops it
 * again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;
using pumpkin.text;


public class BelsarixUniSwf : MLSceneBase
{
    /// <summary>
    /// Only NONE has an explicit value, so NORMAL through BLINK02 take the values 1 to 4.
    /// </summary>
    public enum AnimState : int
    {
        NONE = 0,
        NORMAL,
        SMILE,
        BLINK01,
        BLINK02
    }

    protected override void _awake()
    {
    }

    protected override void _start()
    {
        // The SWF player runs at 60 frames per second, and the camera is fitted to it before any
        // clip is added.
        UniSwf.instance.setFps(60.0f);

        UniSwf.FitCamera(UniSwf.instance);

        // m_Buttons stays null until this runs, and OnGUI reads it on every GUI pass.
        ButtonSetDefault();
    }

    //　更新処理
    protected override void _update(float i_DeltaTime)
    {
        // m_NowLabel is passed in on every frame. AnimPlaying returns at once while the label is
        // "NONE".
        AnimPlaying(m_NowLabel);
    }

    //　アニメーションラベルの取得
    public string GetLabelByState(AnimState i_AnimState)
    {
        // NONE and any unmapped value fall through to this empty string. Passing the result of
        // GetLabelByState(NONE) to AnimPlaying therefore does not stop it, because only the
        // literal "NONE" does.
        string strLabel = string.Empty;

        switch(i_AnimState)
        {
            case AnimState.NORMAL:  strLabel = "normal";    break;
            case AnimState.SMILE:   strLabel = "01";        break;
            case AnimState.BLINK01: strLabel = "02";        break;
            case AnimState.BLINK02: strLabel = "03";        break;
            default: break;
        }

        return strLabel;
    }

    void OnGUI()
    {
        float marginX = 0;
        float marginY = 0;
        float offsetX = 0;
        float offsetY = 0;
        float interspaceX = 0;
        float interspaceY = 0;
        float height = 0;
        float width = 0;

        // Margins and gaps scale with the screen size. On a 1080x1920 screen marginX is 43.2,
        // marginY is 57.6, interspaceX is 16.2 and interspaceY is 28.8.
        marginX = Screen.width * 0.04f;
        marginY = Screen.height * 0.03f;
        offsetX = marginX;
        offsetY = marginY;
        interspaceX = Screen.width * 0.015f;
        interspaceY = Screen.height * 0.015f;

        // On that 1080x1920 screen a button is (1920-115.2-32.4)/16 = 110.775 high and
        // (1080-86.4-32.4)/3 = 320.4 wide, giving three columns.
        height = (Screen.height - offsetY * 2 - interspaceX * 2) / 16;
        width = (Screen.width - marginX * 2 - interspaceX * 2) / 3;

        // Iterating over an array copy means the "非表示" action can clear m_Buttons inside this loop
        // without the dictionary changing underneath the enumeration.
        m_Buttons.ToArray().Do((cell, i) =>
        {
            if (GUI.Button(new Rect(offsetX, offsetY, width, height), cell.Key))
            {
                cell.Value();
                return;
            }

            // The cursor moves one column right after each button. After indices 2, 5, 8 and so
            // on, it wraps back to marginX on the next row.
            offsetX += width + interspaceX;

            if (i % 3 == 2)
            {
                offsetY += height + interspaceY;
                offsetX = marginX;
            }
        });

        TextGet.GetText(StringTableKeys.KEY.BTN_OK);
    }

    void ButtonSetDefault()
    {
        // The dictionary keys are the button captions, so each caption must be unique: a duplicate
        // key in this initializer throws ArgumentException.
        m_Buttons = new Dictionary<string, Action> 
        {
            { "[mc] Create",                () => { ButtonMcCreate(); } },
            { "[mc] Wolf",                  () => { ButtonWlof(); } },
            { "[mc] ImgChange",             () => { ButtonChangeImg(); } },
            { "[mc] LoadMyPage",            () => { ButtonLoadMyPage(); } },
            { "[Text] TextTest",            () => { ButtonTextTest(); } },
            { "[Text] FontTest",            () => { ButtonFontTest(); } },
            { "[Text] GetTextTest",         () => { ButtonGetTextTest(); } },
            { "[Anim] AnimTest",            () => { ButtonAnimTest(); } },
            { "[Anim] ScrollTest",          () => { ButtonListTest(); } },
            { "[bundle] AssetBundle",       () => { ButtonAssetBundle(); } },
            { "[Test] HundlerSysError",     () => { ButtonHundlerSysError(); } },
            { "[Test] HundlerthrowError",   () => { ButtonHundlerThrowError(); } },
            { "[Test] CatchSysError",       () => { ButtonCatchSysError(); } },
            { "[Test] CatchthrowError",     () => { ButtonCatchThrow(); } },
            { "[Test] Loading",             () => { ButtonLoading(); } },
            { "[AssetBundle] AssetBundleTest2", () => {ButtonAssetBundle2();} },
            { "Clear Display",              () => { m_NowLabel = AnimState.NONE.ToString(); UniSwf.layer.root.removeAllChildren(); } },
            { "トップへ戻る",               () => { MLSceneManager.ChangeScene("BelsarixTestTop", null); } },
            { 
                "非表示",                   () =>
                    {
                        // Emptying the table makes OnGUI draw no buttons. The coroutine then waits
                        // for the 1 key and calls ButtonSetDefault, which assigns a fresh
                        // dictionary.
                        m_Buttons.Clear();
                        
                        StartCoroutine(WaitForKeyDown(KeyCode.Alpha1, ButtonSetDefault));
                    }                
            },

          
        };

        
    }

    //　ロード画面
    void ButtonLoading()
    {
        // Each click toggles the loading circle, ending it if it is showing and starting it
        // otherwise.
        if (MLLoadingCircle.GetInstance().IsLoading())
        {
            MLLoadingCircle.GetInstance().LoadingEnd();
        }
        else
        {
            MLLoadingCircle.GetInstance().LoadingStart();
        }
    }

    //　ロード完了処理
    private IEnumerator LoadWait(Func<bool> i_Action)
    {
        // i_Action is called once per frame until it returns false. A false result means loading
        // has finished.
        while (true)
        {
            if (!i_Action())
            {
                // The path uses the form "Resources/<symbol>.swf:<symbol>", the same form
                // AssetBundleTestTool builds in m_path.
                string strFilePath = "Resources/s_mc_barTop.swf:s_mc_barTop";

                MovieClip mcBar = new MovieClip(strFilePath);

                //　階層の追加
                UniSwf.layer.root.addChild(mcBar);

                yield break;
            }

            // Yielding null resumes the loop on the next frame, so the predicate is polled once
            // per frame.
            yield return null;
        }
    }

    //　AssetBundleテスト
    void ButtonAssetBundle2()
    {
        // This local shadows the m_abm field, so the lambda below captures a separate manager for
        // each click.
        AssetBundleManager2 m_abm = new AssetBundleManager2();
        m_abm.RequestSWF("11_bar", "s_mc_barTop");

        // The lambda adds the bar clip and returns false once loading stops. Until then it returns
        // true, which keeps LoadWait polling.
        StartCoroutine(LoadWait(() =>
        {
            if (!m_abm.IsLoading())
            {
                string strFilePath = "Resources/s_mc_barTop.swf:s_mc_barTop";

                MovieClip mcBar = new MovieClip(strFilePath);

                //　階層の追加
                UniSwf.layer.root.addChild(mcBar);

                return false;
            }

            return true;
        }));
    }


    //　AssetBundleテスト
    IEnumerator wwwtest()
    {
        // With version 1, a bundle already cached under that version is read from the cache
        // instead of being downloaded again.
        using (WWW www = WWW.LoadFromCacheOrDownload("http://localhost:50082/resources/Editor/swf/02_mypage/s_mc_controlRoom.swf/", 1))
        {
            yield return www;
            if (www.error != null)
            {

            }
        }
    }
    //　AssetBundleテスト
    void ButtonAssetBundle()
    {
        string url = "http://192.168.137.1:50082/resources/Editor/s_mc_controlRoom.swf";
        // The clip is added to the root layer straight away and fills in once the URL has loaded.
        // The listeners below receive the error and completion events.
        WWWMovieClip clip = new WWWMovieClip(url, "s_mc_controlRoom");

        UniSwf.layer.root.addChild(clip);

        clip.addEventListener(ErrorEvent.ERROR, (e) =>{

        });

        clip.addEventListener(CEvent.COMPLETE, (e) => {
        });
    }

    //　ハンドラーシステムエラー
    void ButtonHundlerSysError()
    {
        string a = null;

        // Calling Replace on a null reference throws NullReferenceException from inside the button
        // callback on every click.
        a.Replace("a", "b");
    }

    //　ハンドラースローエラー
    void ButtonHundlerThrowError()
    {
    }

    void ButtonCatchSysError()
    {

    }
    void ButtonCatchThrow()
    {

    }

    //　MCの生成
    void ButtonMcCreate()
    {
        string strFilePath = "Data/Swf/Test/test_mypage.swf";
        MovieClip mc_Mypage = new MovieClip(strFilePath, "test_mypage");
        UniSwf.AdjustmentTextField(mc_Mypage);
        foreach (DisplayObject obj in mc_Mypage.getAllChildren())
        {
            // Only children that are UnityTTFBitmapTextField are changed. Their format is read,
            // has fontClassName cleared, and is assigned back through the property.
            var tTF = obj as UnityTTFBitmapTextField;
            if (tTF != null)
            {
                TextFormat textFormat = tTF.textFormat;
                textFormat.fontClassName = null;
                tTF.textFormat = textFormat;
            }
        }
        UniSwf.layer.root.addChild(mc_Mypage);

        //　Header/Footerの適応
        UniSwf.OldFitHeaderMovieClip(mc_Mypage.getChildByName("mc_header"));
        // Header and footer are looked up by child name after the page has been added to the root
        // layer.
        UniSwf.OldFitFooterMovieClip(mc_Mypage.getChildByName("mc_footer"));
    }

    //　Wolfテスト
    void ButtonWlof()
    {
        // Every click throws a plain System.Exception from the GUI callback.
        throw new System.Exception();
    }

    //　画像変更のテスト
    void ButtonChangeImg()
    {
        // Nothing happens until m_Wolf refers to a clip.
        if (m_Wolf == null)
        {
            return;
        }
        
        Texture2D img = UnityEngine.Resources.Load("Data/pancake_l") as Texture2D;

        // Only the first child is redrawn, and only if it is a Sprite. Any other type casts to
        // null and is skipped.
        var sprite = m_Wolf.getChildAt(0) as pumpkin.display.Sprite;

        if (sprite != null)
        {
            sprite.graphics.clear();
            // The UV rect (0,0,1,1) maps the whole texture onto a rect the size of the texture in
            // pixels.
            sprite.graphics.drawRectUV(img, new Rect(0, 0, 1, 1), new Rect(0, 0, img.width, img.height));
        }
    }

    //　アニメーションテスト
    void ButtonAnimTest()
    {
        m_Chara5 = new MovieClip("Data/Swf/99_resouse/s_mc_char_005.swf", "s_mc_char_005");
        UniSwf.layer.root.addChild(m_Chara5);
        // Setting a real label switches the animation loop on from the next _update. Each click
        // replaces m_Chara5 but leaves m_Step and m_Timer as they were.
        m_NowLabel = GetLabelByState(AnimState.NORMAL);
    }

    //　アニメーション(直接呼び出し)テスト
    void AnimDirect()
    {
        System.Random rnd = new System.Random();

        // Next(4) returns 0 to 3, so the default branch below is never reached.
        int id = rnd.Next(4);

        switch(id)
        {
            case 0: m_NowLabel = GetLabelByState(AnimState.NORMAL);     break;
            case 1: m_NowLabel = GetLabelByState(AnimState.SMILE);      break;
            case 2: m_NowLabel = GetLabelByState(AnimState.BLINK01);    break;
            case 3: m_NowLabel = GetLabelByState(AnimState.BLINK02);    break;
            default:m_NowLabel = GetLabelByState(AnimState.NORMAL);     break;
        }
    }
    
    //　アニメテスト用
    void AnimPlaying(string i_Label)
    {
        if(AnimState.NONE.ToString() == i_Label)
        {
            return;
        }
        
        // The inner clip is fetched by name every frame, but only step 0 uses it.
        var charMovie = m_Chara5.getChildByName("m_mc_char") as MovieClip;

        switch (m_Step)
        {
            case 0:     //　リセット
                        // Step 0 lasts one frame: it resets playback, parks the inner clip on the
                        // label and moves to step 1.
                        m_Chara5.resetPlaying();
                        //　指定位置にセット
                        charMovie.gotoAndStop(i_Label);
                        
                        m_Step++;
                        break;
            case 1:     //　各種コマンド処理
                        m_Timer++;

                        // m_Timer counts frames spent in step 1. With m_TimeMax 100, the test
                        // first passes when m_Timer reaches 101. A new random label is therefore
                        // chosen every 102 updates, counting the reset frame.
                        if(m_TimeMax < m_Timer)
                        {
                            AnimDirect();

                            m_Step = 0;
                            m_Timer = 0;
                        }
                    
                        break;
        }
    }
    

    //　マイページのロードテスト
    void ButtonLoadMyPage()
    {
        string strFilePath = "Data/Swf/02_mypage/s_mc_controlRoom.swf";
        MovieClip mc_Mypage = new MovieClip(strFilePath, "s_mc_controlRoom");
        UniSwf.layer.root.addChild(mc_Mypage);

        
        //　ボタン情報
        ButtonUIWrap btnTop = new ButtonUIWrap();
        // Each wrapper is bound to a child found by a slash-separated path relative to the page,
        // and all three share the onClick handler. btnTop is local, while the other two are kept
        // in fields that are overwritten on each click.
        btnTop.Init(mc_Mypage.getChildByPath<MovieClip>("m_mc_mainMenu/m_mc_mainMenu"), false);
        btnTop.OnClickEvent(onClick);

        //　ボタン情報
        m_Btn1 = new ButtonUIWrap();
        m_Btn1.Init(mc_Mypage.getChildByPath<MovieClip>("m_mc_mainMenu/m_bt_facilities"),false);
        m_Btn1.OnClickEvent(onClick);

        //　ボタン情報
        m_Btn2 = new ButtonUIWrap();
        m_Btn2.Init(mc_Mypage.getChildByPath<MovieClip>("m_mc_mainMenu/m_bt_worldMap"), false);
        m_Btn2.OnClickEvent(onClick);
    }

    //　テキストテスト
    void ButtonGetTextTest()
    {
        string strFilePath = "Data/Swf/Test/mc_textTest.swf";
        MovieClip mc_Mypage = new MovieClip(strFilePath, "mc_textTest");
        mc_Mypage.y = Screen.height * 0.5f;
        UniSwf.layer.root.addChild(mc_Mypage);

        var swfText01 = mc_Mypage.getChildByName("m_tx01") as TextField;
        // Size is set on the field's format directly, but the color further down is applied by
        // reading the format, changing it and assigning it back. Only m_tx01 gets that white
        // color.
        swfText01.textFormat.size = 30;
        swfText01.height = 200;
        swfText01.text = TextGet.GetText(StringTableKeys.KEY.BTN_OK);
        swfText01.x = Screen.width * 0.5f;

        Color color = new Color(1.0f, 1.0f, 1.0f);

        // The Japanese suffix is appended to the string-table text, so the field shows both.
        swfText01.text += "あああ";
        TextFormat textFormat = swfText01.textFormat;
        textFormat.color = color;
        swfText01.textFormat = textFormat;

        var swfText02 = mc_Mypage.getChildByName("m_tx02") as TextField;
        swfText02.textFormat.size = 30;
        swfText02.height = 200;
        swfText02.text = TextGet.GetText(StringTableKeys.KEY.BTN_CANCEL);
        swfText02.x = Screen.width * 0.5f;

        var swfText03 = mc_Mypage.getChildByName("m_tx03") as TextField;
        swfText03.textFormat.size = 16;
        swfText03.text = TextGet.GetText(StringTableKeys.KEY.BTN_CANCEL_SMALL);
        swfText03.x = Screen.width * 0.5f;

        var swfText04 = mc_Mypage.getChildByName("m_tx04") as TextField;
        swfText04.textFormat.size = 24;
        swfText04.text = TextGet.GetText(StringTableKeys.KEY.BTN_COMPANY);
        swfText04.x = Screen.width * 0.5f;

        var swfText05 = mc_Mypage.getChildByName("m_tx05") as TextField;
        swfText05.textFormat.size = 28;
        swfText05.text = TextGet.GetText(StringTableKeys.KEY.BTN_ENTRY);
        swfText05.x = Screen.width * 0.5f;
    }

    //　テキストテスト
    void ButtonTextTest()
    {
        string strFilePath = "Data/Swf/Test/mc_textTest.swf";
        MovieClip mc_Mypage = new MovieClip(strFilePath, "mc_textTest");
        mc_Mypage.y = Screen.height * 0.5f;
        UniSwf.layer.root.addChild(mc_Mypage);

        var swfText01 = mc_Mypage.getChildByName("m_tx01") as TextField;
        // The five fields use sizes 8, 12, 16, 24 and 28 so their rendering can be compared side
        // by side.
        swfText01.textFormat.size = 8;
        swfText01.text = "ああああ１";

        var swfText02 = mc_Mypage.getChildByName("m_tx02") as TextField;
        swfText02.textFormat.size = 12;
        swfText02.text = "ああああ２";

        var swfText03 = mc_Mypage.getChildByName("m_tx03") as TextField;
        swfText03.textFormat.size = 16;
        swfText03.text = "ああああ３";

        var swfText04 = mc_Mypage.getChildByName("m_tx04") as TextField;
        swfText04.textFormat.size = 24;
        swfText04.text = "ああああ４";


        var swfText05 = mc_Mypage.getChildByName("m_tx05") as TextField;
        swfText05.textFormat.size = 28;
        swfText05.text = "ああああ５";
    }

    //　フォントのテスト
    void ButtonFontTest()
    {
        string strFilePath = "Data/Swf/Test/mc_textTest.swf";
        MovieClip mc_Mypage = new MovieClip(strFilePath, "mc_textTest");
        mc_Mypage.y = Screen.height * 0.5f;
        UniSwf.layer.root.addChild(mc_Mypage);

        var swfText01 = mc_Mypage.getChildByName("m_tx01") as TextField;
        swfText01.textFormat.size = 24;
        TextFormat fontFormat = swfText01.textFormat;
        // Only m_tx01 to m_tx03 get the named font. m_tx04 and m_tx05 keep the font already in
        // their format, at the same size 24.
        fontFormat.font = "FOT-Kurokane Std";
        swfText01.textFormat = fontFormat;
        swfText01.text = "あいうえお_漢字_EIGO_eigo_１";

        var swfText02 = mc_Mypage.getChildByName("m_tx02") as TextField;
        swfText02.textFormat.size = 24;
        fontFormat = swfText02.textFormat;
        fontFormat.font = "FOT-Kurokane Std";
        swfText02.textFormat = fontFormat;
        swfText02.text = "あいうえお_漢字_EIGO_eigo_2";

        var swfText03 = mc_Mypage.getChildByName("m_tx03") as TextField;
        swfText03.textFormat.size = 24;
        fontFormat = swfText03.textFormat;
        fontFormat.font = "FOT-Kurokane Std";
        swfText03.textFormat = fontFormat;
        swfText03.text = "あいうえお_漢字_EIGO_eigo_3";

        var swfText04 = mc_Mypage.getChildByName("m_tx04") as TextField;
        swfText04.textFormat.size = 24;
        swfText04.text = "あいうえお_漢字_EIGO_eigo_4";

        var swfText05 = mc_Mypage.getChildByName("m_tx05") as TextField;
        swfText05.textFormat.size = 24;
        swfText05.text = "あいうえお_漢字_EIGO_eigo_5";
    }

    //　リストのテスト
    void ButtonListTest()
    {
        string strFilePath = "Data/Swf/02_mypage/s_mc_mailBox.swf";
        // The scroll area wraps the m_mc_window child, and the m_mc_scroll clip inside it acts as
        // its scroll bar.
        ModalMovieClip mc_Mypage = new ModalMovieClip(strFilePath, "s_mc_mailBox");

        MovieClip mc_Result = mc_Mypage.getChildByPath<MovieClip>("m_mc_window");
        m_ScrollBase = new ScrollBase(mc_Result);
        m_ScrollBase.SetScrollBar(mc_Result.getChildByPath<MovieClip>("m_mc_scroll"));
        m_ScrollBase.scrollEnable = true;

        int cnt = 20;

        // Builds 20 rows named "0" to "19". Each row is added to m_ScrollBase rather than to the
        // display root, and its open button gets a handler.
        Enumerable.Range(0, cnt).Do(i =>
        {
            var a = new MovieClip("Data/Swf/02_mypage/s_mc_mailBoxInner.swf", "s_mc_mailBoxInner");
            a.name = i.ToString();

            var btnOpen = a.getChildByPath<MovieClip>("m_bt_open");
            ButtonUIWrap btn = new ButtonUIWrap();
            btn.Init(btnOpen, false);
            btn.OnClickEvent((i_ButtonUIWrap, i_E) => {
                
            });

            m_ScrollBase.addChild(a);
        });

        // The modal is added to the window layer, not the root layer that the other tests use.
        UniSwf.layer.window.addChild(mc_Mypage);
    }

    //　クリック時のテスト
    void onClick(ButtonUIWrap i_Btn, CEvent i_E)
    {
    }

    private IEnumerator WaitForKeyDown(KeyCode keyCode, System.Action callback)
    {
        // GetKeyDown is true only on the frame the key goes down, so the check runs once per frame
        // until that frame comes. A null callback is skipped.
        while (!Input.GetKeyDown(keyCode))
        {
            yield return null;
        }
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// The number of frames the animation loop waits in step 1 before it picks a new label.
    /// </summary>
    int m_TimeMax = 100;
    /// <summary>
    /// The string "NONE" is the sentinel that keeps AnimPlaying idle.
    /// </summary>
    string m_NowLabel = AnimState.NONE.ToString();
    Dictionary<string, Action> m_Buttons;
    MovieClip m_Wolf;
    MovieClip m_mc_MyPage;
    MovieClip m_Chara5;

    int m_Timer = 0;
    /// <summary>
    /// The animation step: 0 repositions the clip and 1 counts frames in m_Timer.
    /// </summary>
    int m_Step = 0;

    ButtonUIWrap m_Btn1;
    ButtonUIWrap m_Btn2;

    ScrollBase m_ScrollBase;
    AssetBundleManager2 m_abm;
}
