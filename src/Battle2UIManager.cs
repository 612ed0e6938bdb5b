/*
 * Fronts the battle UI for the rest of the battle code. On start, a state machine creates the
 * UniSWF overlay camera, initializes the Battle2UI and attaches the button handlers. It then sets
 * m_bReady and idles, and Open and Close are routed through states from there. Most public methods
 * forward to m_ui or to child controls that are found lazily. Modal dialogs open through the NGUI
 * root. Gauge and text methods switch between the boss gauge and the enemy gauge by the round's
 * battle type. Button handlers filter input and then call the public Action fields that other code
 * assigns. The skip and menu dialogs toggle m_bPause.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Battle2AI;


public class Battle2UIManager: MonoBehaviour
{
    public bool m_bReady { get; private set; }
    public Battle2UI m_ui { get; private set; }
    /// <summary>
    /// Only declared here; nothing in this class assigns it.
    /// </summary>
    public bool m_bFast { get; private set; }
    /// <summary>
    /// True while the skip dialog or the menu is open; set and cleared by their open and close
    /// handlers.
    /// </summary>
    public bool m_bPause { get; private set; }

    /// <summary>
    /// Receives the name of the clicked command button. Not called while a modal is open or when
    /// there is no active character.
    /// </summary>
    public Action<string> m_commandCallback;
    public Action m_weaponOpenCallback;
    public Action<long> m_weaponCallback;
    /// <summary>
    /// Receives the character's riding state after it has been toggled.
    /// </summary>
    public Action<bool> m_rideCallback;
    public Action m_autoCallback;
    public Action m_skipCallback;

    SimpleStateMachineWaitCnt m_sm;

    bool bOpen;

    /// <summary>
    /// Each backing field below is filled on first access by searching this object's children.
    /// Unity's == null is also true for destroyed objects, so a lost or missing component is
    /// searched for again on the next access; if none exists, the property returns null each time.
    /// </summary>
    Battle2TargetControl __targetLockCtl;
    Battle2TargetControl m_targetLockCtl
    {
        get
        {
            if (__targetLockCtl == null)
                __targetLockCtl = GetComponentInChildren<Battle2TargetControl>();
            return __targetLockCtl;
        }
    }
    Battle2EffectEnemyGage __uiEnmyGage;
    public Battle2EffectEnemyGage m_uiEnmyGage
    {
        get
        {
            if (__uiEnmyGage == null)
                __uiEnmyGage = GetComponentInChildren<Battle2EffectEnemyGage>();
            return __uiEnmyGage;
        }
    }
    Battle2EffectBossGage __uiBossGage;
    public Battle2EffectBossGage m_uiBossGage
    {
        get
        {
            if (__uiBossGage == null)
                __uiBossGage = GetComponentInChildren<Battle2EffectBossGage>();
            return __uiBossGage;
        }
    }
    Battle2DamageControl __damageNumCtl;
    Battle2DamageControl m_damageNumCtl
    {
        get
        {
            if (__damageNumCtl == null)
                __damageNumCtl = GetComponentInChildren<Battle2DamageControl>();
            return __damageNumCtl;
        }
    }
    Battle2MissControl __missCtl;
    Battle2MissControl m_missCtl
    {
       get {
            if (__missCtl == null)
                __missCtl = GetComponentInChildren<Battle2MissControl>();
            return __missCtl;
        }
    }
    Battle2CriticalControl __criticalCtl;
    Battle2CriticalControl m_criticalCtl
    {
        get
        {
            if (__criticalCtl == null)
                __criticalCtl = GetComponentInChildren<Battle2CriticalControl>();
            return __criticalCtl;
        }
    }
    Battle2EffectScnMask __scnMask;
    Battle2EffectScnMask m_scnMask
    {
       get {
            if (__scnMask == null)
                __scnMask = GetComponentInChildren<Battle2EffectScnMask>();
            return __scnMask;
        }
    }
    Battle2CanvasManager __canvasMan;
    public Battle2CanvasManager m_canvasMan
    {
        get
        {
            if (__canvasMan == null)
                __canvasMan = GetComponentInChildren<Battle2CanvasManager>();
            return __canvasMan;
        }
    }
    Battle2EffectFadeJustBehindUI __fadeBhUi;
    public Battle2EffectFadeJustBehindUI m_fadeBhUi
    {
        get
        {
            if (__fadeBhUi == null)
                __fadeBhUi = GetComponentInChildren<Battle2EffectFadeJustBehindUI>();
            return __fadeBhUi;
        }
    }
    Battle2UITextPlay __uiTextPlay;
    public Battle2UITextPlay m_uiTextPlay
    {
        get
        {
            if (__uiTextPlay == null)
                __uiTextPlay = GetComponentInChildren<Battle2UITextPlay>();
            return __uiTextPlay;
        }
    }
    UIModalManager __modalMan;
    public UIModalManager m_modalMan
    {
        get
        {
            if (__modalMan == null)
                __modalMan = GetComponentInChildren<UIModalManager>();
            return __modalMan;
        }
    }
    Camera __uiCamera;
    /// <summary>
    /// Finds the child named "Main Camera". S_INIT_SWF gives that name to the UniSWF camera it
    /// parents under this transform, so after start-up this is normally that camera. The camera is
    /// cached only once it is found.
    /// </summary>
    public Camera m_uiCamera
    {
        get
        {
            if (__uiCamera == null)
            {
                GameObject _gameObject = HierarchyUtility.FindGameObject(this.transform, "Main Camera");
                if (_gameObject != null)
                {
                    __uiCamera = _gameObject.camera;
                }
            }
            return __uiCamera;
        }
    }
    Camera __uiOvlyCamera;
    public Camera m_uiOvlyCamera
    {
        get
        {
            if (__uiOvlyCamera == null)
            {
                GameObject _gameObject = HierarchyUtility.FindGameObject(this.transform, "UiOverlayCamera");
                if (_gameObject != null)
                {
                    __uiOvlyCamera = _gameObject.camera;
                }
            }
            return __uiOvlyCamera;
        }
    }
    Camera __effect2dCamera;
    public Camera m_effect2dCamera
    {
        get
        {
            if (__effect2dCamera == null)
            {
                GameObject _gameObject = HierarchyUtility.FindGameObject(this.transform, "Effect2DCamera");
                if (_gameObject != null)
                {
                    __effect2dCamera = _gameObject.camera;
                }
            }
            return __effect2dCamera;
        }
    }

    void Start ()
    {
        m_bReady = false;
        // Gives the critical control the damage number control, which is resolved here through its
        // lazy property.
        if (m_criticalCtl != null) {
            m_criticalCtl.m_damageNumCtl = m_damageNumCtl;
        }
        m_ui = this.GetComponentInChildren<Battle2UI>();
        // The UI root is placed at the world origin.
        m_ui.transform.position = Vector3.zero;
        m_sm = new SimpleStateMachineWaitCnt();
        m_sm.Goto(S_INIT_SWF);
    }

    void Update ()
    {
        m_sm.Update();
    }

    /// <summary>
    /// Runs once: all work happens on the entry call, which ends by moving on.
    /// </summary>
    void S_INIT_SWF(bool bFirst)
    {
        if (!bFirst) return;
        MovieClipOverlayCameraBehaviour.instance = (MLMovieClipOverlayCameraBehaviour)Instantiate(Resources.Load("Prefabs/Common/UniSWFCamera", typeof(MLMovieClipOverlayCameraBehaviour)));
        // Parenting and naming the camera "Main Camera" is what lets m_uiCamera find it under this
        // transform.
        MovieClipOverlayCameraBehaviour.instance.transform.parent = this.transform;
        MovieClipOverlayCameraBehaviour.instance.transform.position = new Vector3(0,0,-5000);
        MovieClipOverlayCameraBehaviour.instance.name = "Main Camera";
        UniSwf.Initialize();
        // The overlay camera stays inactive until S_OPEN turns it on.
        MovieClipOverlayCameraBehaviour.instance.gameObject.SetActive(false);
        UniSwf.FitCamera(UniSwf.instance);

        m_sm.Goto(S_INIT_UI);
    }
    /// <summary>
    /// Init starts on the entry call; later frames poll m_ui.m_bReady. The handlers are registered
    /// only once, because the state is left straight after.
    /// </summary>
    void S_INIT_UI(bool bFirst)
    {
        if (bFirst) {
            m_ui.Init();
        }else if (m_ui.m_bReady) {
            m_ui.OnClickEvent_RideBtn(clickRideTank);
            m_ui.OnClickEvent_CommandBtn(clickCommand);
            m_ui.OnClickEvent_OpenWeaponBtn(clickOpenWeapon);
            m_ui.OnClickEvent_CloseWeaponBtn(clickCloseWeapon);
            m_ui.OnClickEvent_CommandAuto(clickCommandAuto);
            m_ui.OnClickEvent_OpenSkip(openSkip);
            m_ui.OnClickEvent_CloseSkip(closeSkip);
            m_ui.OnClickEvent_OpenMenu(openMenu);
            m_ui.OnClickEvent_CloseMenu(closeMenu);
            m_sm.Goto(S_READY);
        }
    }
    /// <summary>
    /// The entry call sets m_bReady and moves to idle, so outside code sees ready on the frame
    /// start-up finishes.
    /// </summary>
    void S_READY(bool bFirst)
    {
        if (bFirst) {
            m_bReady = true;
            m_sm.Goto(S_IDLE);
        }
    }
    /// <summary>
    /// Resting state with no per-frame work. Open and Close leave it and return to it.
    /// </summary>
    void S_IDLE(bool bFirst)
    {}
    /// <summary>
    /// Splits opening over two frames: the overlay camera is activated on entry and m_ui.Open runs
    /// on the next update.
    /// </summary>
    void S_OPEN(bool bFirst)
    {
        if (bFirst) {
            MovieClipOverlayCameraBehaviour.instance.gameObject.SetActive(true);
        } else {
            m_ui.Open();
            m_sm.Goto(S_IDLE);
        }
    }
    void S_CLOSE(bool bFirst)
    {
        if (bFirst) {
            m_ui.Close();
            m_sm.Goto(S_IDLE);
        }
    }

    /// <summary>
    /// Goto replaces whatever state is running, including the start-up states.
    /// </summary>
    public void Open()
    {
        m_sm.Goto(S_OPEN);
    }
    public void Close()
    {
        m_sm.Goto(S_CLOSE);
    }

    /// <summary>
    /// Always passes four entries in slot order: leader, member 1, member 2, helper. An empty slot
    /// passes null, so each character's position does not depend on which slots are filled. For
    /// example, with no member 1 the order is leader, null, member 2, helper. The first three slots
    /// count as filled when user_character_id is non-zero; the helper slot uses m_helper_flag
    /// instead.
    /// </summary>
    public void SetMembers()
    {
        UIBattleCharacterParam _param;
        // リーダー
        if (MLLocalCharaData.m_leader.user_character_id != 0) {
            _param = new UIBattleCharacterParam();
            _param.Init(MLLocalCharaData.m_leader);
            m_ui.AddCharacter(_param);
        } else {
            m_ui.AddCharacter(null);
        }
        // メンバー１
        if (MLLocalCharaData.m_mem1.user_character_id != 0) {
            _param = new UIBattleCharacterParam();
            _param.Init(MLLocalCharaData.m_mem1);
            m_ui.AddCharacter(_param);
        } else {
            m_ui.AddCharacter(null);
        }
        // メンバー２
        if (MLLocalCharaData.m_mem2.user_character_id != 0) {
            _param = new UIBattleCharacterParam();
            _param.Init(MLLocalCharaData.m_mem2);
            m_ui.AddCharacter(_param);
        } else {
            m_ui.AddCharacter(null);
        }
        // ヘルパー
        if (MLLocalCharaData.m_helper_flag != 0) {
            _param = new UIBattleCharacterParam();
            _param.Init(MLLocalCharaData.m_helper);
            m_ui.AddCharacter(_param);
        } else {
            m_ui.AddCharacter(null);
        }
    }
    public void SetText(string msg = null)
    {
        m_ui.SetText(msg);
    }
    public void EnableCommand(bool f)
    {
        m_ui.EnableCommand(f);
    }
    public void SetActive(long user_character_id)
    {
        m_ui.SetActive(user_character_id);
    }
    public void UpdateParam()
    {
        m_ui.UpdateParam();
    }
    public List<UIBattleCharacterParam> GetCharacterParamList()
    {
        return m_ui.m_character_param_list;
    }
    public UIBattleCharacterParam GetActiveCharacterParam()
    {
        return m_ui.GetActiveCharacterParam();
    }
    public long GetActiveCharacterId()
    {
        return m_ui.m_active_id;
    }
    public void AutoCommand(bool f)
    {
        m_ui.AutoCommand(f);
    }
    public void SetMark(long user_character_id)
    {
        m_ui.SetMark(user_character_id);
    }
    public void Damage(long user_character_id, Action onEndCallback = null)
    {
        m_ui.Damage(user_character_id, onEndCallback);
    }
    public void RecoveryHP(long user_character_id)
    {
        m_ui.RecoveryHP(user_character_id);
    }
    public void RecoverySP(long user_character_id)
    {
        m_ui.RecoverySP(user_character_id);
    }
    public void RecoveryStatus(long user_character_id)
    {
        m_ui.RecoveryStatus(user_character_id);
    }
    public void RecoveryRevival(long user_character_id)
    {
        m_ui.RecoveryRevival(user_character_id);
    }
    public void Remove(long user_character_id, Action onEndCallback = null)
    {
        m_ui.Remove(user_character_id, onEndCallback);
    }
    public void Comeback(long user_character_id, Action onEndCallback = null)
    {
        m_ui.Comeback(user_character_id, onEndCallback);
    }
    public void Protect(long my_id, long target_id, Action onEndCallback = null)
    {
        m_ui.Protect(my_id, target_id, onEndCallback);
    }
    public void OpenTargetMonster(object item, Action onCancelCallback)
    {
        m_ui.OpenTargetMonster(item, onCancelCallback);
    }
    public void CloseTargetMonster()
    {
        m_ui.CloseTargetMonster();
    }
    /// <summary>
    /// m_ui reports the position in UniSWF stage coordinates, and it is converted here to Unity
    /// coordinates.
    /// </summary>
    public Vector3 GetStatusPos(long user_character_id)
    {
        Vector2 vec = m_ui.GetStatusPos(user_character_id);
        return UniSwf.ConvertCoordinateUniSwfToUnity(UniSwf.instance.stage, vec);
    }
    public void EnableSkip(bool f)
    {
        m_ui.EnableSkip(f);
    }
    public void VisibleSkip(bool f)
    {
        m_ui.VisibleSkip(f);
    }

    public void CloseModalAll()
    {
        m_ui.CloseModalAll();
    }

    public void Poster(string wanted_id, Action closeCallback)
    {
        m_ui.Poster(wanted_id, closeCallback);
    }
    public void Result(NReq_battle_end_battle.ResponseData res, int get_gold, int get_exp, Action closeCallback)
    {
        m_ui.Result(res, get_gold, get_exp, closeCallback);
    }
    public void Continue(string battle_token, int kill_per, int enemy_level, Action<bool> closeCallBack)
    {
        // Passes the dialog's bool result straight through: true becomes closeCallBack(true) and
        // false becomes closeCallBack(false).
        m_ui.Continue(battle_token, kill_per, enemy_level, delegate(bool b) { if (b) { closeCallBack(true); } else { closeCallBack(false); } });
    }
	
    /// <summary>
    /// Returns without opening anything, so closeCallBack is never called, when there is no active
    /// character. The weapon list holds the character's own weapons followed by the tank's weapons
    /// if a tank is present; for example, 2 hand weapons and 3 tank weapons give 5 entries.
    /// </summary>
    public void SkillModal(List<BattleSkillParam> skill_list, List<Battle2AI.AIFightEngine.SKILL> ai_skill_list, Action<BattleItemList.PassingData> closeCallBack)
    {
        var cparam = GetActiveCharacterParam();
        if (cparam == null) return;

        List<UIBattleWeaponParam> weapon_list = new List<UIBattleWeaponParam>();
        foreach (var wparam in cparam.m_weapon_list)
        {
            weapon_list.Add(wparam);
        }
        if (cparam.m_tank_param != null)
        {
            foreach (var wparam in cparam.m_tank_param.m_weapon_list)
            {
                weapon_list.Add(wparam);
            }
        }

        UIBattleNGUIRoot root = m_ui.m_ng_root;
        root.m_manager.Open<BattleModalItem>(root.m_mo_chara_item).Args(skill_list, cparam.m_is_ride, weapon_list).Callback(closeCallBack);
	}
    /// <summary>
    /// The riding state picks the dialog. A riding character gets the tank item dialog with tools,
    /// shells, the combined weapon list and the party. Otherwise the character item dialog opens
    /// with tools, the party and the AI skill list. Nothing opens without an active character.
    /// </summary>
    public void ItemModal(List<BattleToolParam> tool_list, List<BattleTankShellParam> shell_list, List<Battle2AI.AIFightEngine.SKILL> ai_skill_list, Action<BattleItemList.PassingData> closeCallBack)
    {
        var cparam = GetActiveCharacterParam();
        if (cparam == null) return;

        UIBattleNGUIRoot root = m_ui.m_ng_root;
        if (cparam.m_is_ride)
        {
            List<UIBattleWeaponParam> weapon_list = new List<UIBattleWeaponParam>();
            foreach (var wparam in cparam.m_weapon_list)
            {
                weapon_list.Add(wparam);
            }
            if (cparam.m_tank_param != null)
            {
                foreach (var wparam in cparam.m_tank_param.m_weapon_list)
                {
                    weapon_list.Add(wparam);
                }
            }
            // ToArray gives the dialog a copy of the party list as it stands when the dialog
            // opens.
            root.m_manager.Open<BattleModalTankItem>(root.m_mo_tank_item).Args(tool_list, shell_list, weapon_list, GetCharacterParamList().ToArray()).Callback(closeCallBack);
        }
        else
        {
            root.m_manager.Open<BattleModalItem>(root.m_mo_chara_item).Args(tool_list, GetCharacterParamList().ToArray(), ai_skill_list).Callback(closeCallBack);
        }
    }

    /// <summary>
    /// Lists the character's weapons, then the tank's. The riding flag and effect_id are handed to
    /// the weapon dialog unchanged.
    /// </summary>
    public void WeaponModal(string effect_id, Action<BattleItemList.PassingData> closeCallBack)
    {
        var cparam = GetActiveCharacterParam();
        if (cparam == null) return;

        List<UIBattleWeaponParam> weapon_list = new List<UIBattleWeaponParam>();
        foreach (var wparam in cparam.m_weapon_list)
        {
            weapon_list.Add(wparam);
        }
        if (cparam.m_tank_param != null)
        {
            foreach (var wparam in cparam.m_tank_param.m_weapon_list)
            {
                weapon_list.Add(wparam);
            }
        }

        UIBattleNGUIRoot root = m_ui.m_ng_root;
        root.m_manager.Open<BattleModalWeapon>(root.m_mo_weapon).Args(weapon_list, cparam.m_is_ride, effect_id).Callback(closeCallBack);
    }

    /// <summary>
    /// The weapon dialog with the fixed effect id used for tank shells.
    /// </summary>
    public void WeaponShellModal(Action<BattleItemList.PassingData> closeCallBack)
    {
        WeaponModal("effect_tank_shell", closeCallBack);
    }

    /// <summary>
    /// The item's runtime type chooses the Args overload. Any item that is neither a
    /// BattleSkillParam nor a BattleToolParam opens nothing, and closeCallBack is not called.
    /// </summary>
    public void TargetModal(object item, List<Battle2AI.AIFightEngine.SKILL> ai_skill_list, Action<BattleModalTargetSelect.PassingData> closeCallBack)
    {
        var cparam = GetActiveCharacterParam();
        if (cparam == null) return;

        UIBattleNGUIRoot root = m_ui.m_ng_root;
        if (item is BattleSkillParam)
        {
            root.m_manager.Open<BattleModalTargetSelect>(root.m_mo_target_player).Args(GetCharacterParamList().ToArray(), (BattleSkillParam)item, ai_skill_list).Callback(closeCallBack);
        }
        else if (item is BattleToolParam)
        {
            root.m_manager.Open<BattleModalTargetSelect>(root.m_mo_target_player).Args(GetCharacterParamList().ToArray(), (BattleToolParam)item, ai_skill_list).Callback(closeCallBack);
        }
    }

    public bool IsOpenModal()
    {
        return m_ui.IsOpenModal();
    }

    /// <summary>
    /// Ignored while any modal is open or when there is no active character. Otherwise the button's
    /// object name becomes the command string.
    /// </summary>
    private void clickCommand(ButtonUIWrap btn)
    {
        // 入力制限
        if (m_ui.IsOpenModal()) return;

        var cparam = m_ui.GetActiveCharacterParam();
        if (cparam == null) return;

        if (m_commandCallback != null) m_commandCallback(btn.name);
    }
    private void clickOpenWeapon()
    {
        if (m_weaponOpenCallback != null) m_weaponOpenCallback();
    }
    /// <summary>
    /// The chosen weapon is stored on the tank's data when riding, or on the character's data
    /// otherwise, before listeners are told.
    /// </summary>
    private void clickCloseWeapon(long user_weapon_id)
    {
        var cparam = m_ui.GetActiveCharacterParam();
        if (cparam == null) return;

        if (cparam.m_is_ride)
        {
            cparam.m_tank_param.m_use_weapon_id = user_weapon_id;
        }
        else
        {
            cparam.m_use_weapon_id = user_weapon_id;
        }

        if (m_weaponCallback != null) m_weaponCallback(user_weapon_id);
    }
    /// <summary>
    /// Each accepted click flips riding: not riding becomes riding and the callback receives true,
    /// and the next click sends false. Clicks are ignored while a modal is open or when there is no
    /// active character.
    /// </summary>
    private void clickRideTank(ButtonUIWrap btn)
    {
        bool b = true; // 同時処理は出来ないため暫定的対応

        // 入力制限
        if (m_ui.IsOpenModal()) return;

        var cparam = m_ui.GetActiveCharacterParam();
        if (cparam == null) return;

        AudioManager.PlaySE("se_055");

        // 相互処理を行う
        cparam.m_is_ride = cparam.m_is_ride ? false : true;
        m_ui.UpdateRide(); // ここで選択武器リセットされるため

        if (m_rideCallback != null) m_rideCallback(cparam.m_is_ride);
    }

    /// <summary>
    /// The hint text is shown and auto mode is requested only when a listener is registered.
    /// </summary>
    private void clickCommandAuto()
    {
        // 入力制限
        if (m_ui.IsOpenModal()) return;

        var cparam = m_ui.GetActiveCharacterParam();
        if (cparam == null) return;

        if (m_autoCallback != null)
        {
            SetText("画面タップでオート解除");
            m_autoCallback();
        }
    }

    private void openSkip()
    {
        m_bPause = true;
    }
    /// <summary>
    /// Closing always clears the pause flag. The skip callback runs only when the dialog reports
    /// true.
    /// </summary>
    private void closeSkip(bool f)
    {
        m_bPause = false;

        if (f && m_skipCallback != null) {
            m_skipCallback();
		}
    }
    private void openMenu()
    {
        m_bPause = true;
    }
    private void closeMenu()
    {
        m_bPause = false;
    }

    /// <summary>
    /// Target lock calls go straight to the child Battle2TargetControl.
    /// </summary>
    public void TargetOn(Action cb)
    {
        m_targetLockCtl.TARGET_ON(cb);
    }

    public void TargetOff()
    {
        m_targetLockCtl.TARGET_OFF();
    }

    public List<int> GetTargets()
    {
        return m_targetLockCtl.GET_TARGETS();
    }

    /// <summary>
    /// Wanted boss battles skip the enemy list refresh; the boss gauge is left as it is.
    /// </summary>
    public void UpdateMonsterList()
    {
        // クエストの場合はUIを更新しない、本当はここで判定しない方がいいけど。
        if ( Battle2Info.roundData.battleType == Battle2.BATTLETYPE.WANTED_BOSS )
        {
            return;
        }
        m_uiEnmyGage.UpdateMonsterList();
    }

    /// <summary>
    /// From here to UpdateGage, each call goes to the boss gauge in wanted boss battles and to the
    /// per-unit enemy gauge otherwise.
    /// </summary>
    public void StartEnemyGage()
    {
        if (Battle2Info.roundData.battleType == Battle2.BATTLETYPE.WANTED_BOSS)
        {
            m_uiBossGage.STARTGAGE();
        }
        else
        {
            m_uiEnmyGage.STARTGAGE();
        }
    }
    public void HideAllGage()
    {
        if (Battle2Info.roundData.battleType == Battle2.BATTLETYPE.WANTED_BOSS)
        {
            m_uiBossGage.HIDEALL();
        }
        else
        {
            m_uiEnmyGage.HIDEALL();
        }
    }
    /// <summary>
    /// The boss gauge has no per-unit hiding, so in boss battles this hides all of it and
    /// _unit_index is ignored.
    /// </summary>
    public void HideGage( int _unit_index )
    {
        if (Battle2Info.roundData.battleType == Battle2.BATTLETYPE.WANTED_BOSS)
        {
            m_uiBossGage.HIDEALL();
        }
        else
        {
            m_uiEnmyGage.HIDE_GAGE( _unit_index );
        }
    }
    public void ShowAllGage()
    {
        if (Battle2Info.roundData.battleType == Battle2.BATTLETYPE.WANTED_BOSS)
        {
            m_uiBossGage.SHOWALL();
        }
        else
        {
            m_uiEnmyGage.SHOWALL();
        }
    }

    /// <summary>
    /// Clears every unit's text first, so only the given unit's text stays visible. Does nothing in
    /// wanted boss battles.
    /// </summary>
    public void ShowText( int _unit_index )
    {
        // クエストの場合はUIを更新しない、本当はここで判定しない方がいいけど。
        if ( Battle2Info.roundData.battleType == Battle2.BATTLETYPE.WANTED_BOSS )
        {
            return;
        }
        m_uiEnmyGage.HIDE_ALL_TEXT();
        m_uiEnmyGage.SHOW_TEXT( _unit_index );
    }

    /// <summary>
    /// In boss battles the unit index is not used; the single boss gauge plays the turn effect.
    /// </summary>
    public void ShowGuageAnimation(int _unit_index)
    {
        if (Battle2Info.roundData.battleType == Battle2.BATTLETYPE.WANTED_BOSS)
        {
            m_uiBossGage.SHOW_TURN_EFFECT();
        }
        else
        {
            m_uiEnmyGage.SHOW_TURN_EFFECT(_unit_index);
        }
    }
    public void HideGuageAnimation(int _unit_index)
    {
        if (Battle2Info.roundData.battleType == Battle2.BATTLETYPE.WANTED_BOSS)
        {
            m_uiBossGage.HIDE_TURN_EFFECT();
        }
        else
        {
            m_uiEnmyGage.HIDE_TURN_EFFECT(_unit_index);
        }
    }

    public void UpdateGage(int _unit_index)
    {
        if (Battle2Info.roundData.battleType == Battle2.BATTLETYPE.WANTED_BOSS)
        {
            m_uiBossGage.UPDATE();
        }
        else
        {
            m_uiEnmyGage.UPDATE(_unit_index);
        }
    }


    /// <summary>
    /// Runs from the component's inspector context menu to try the screen mask.
    /// </summary>
    [ContextMenu("SHOW SCN MASK PLAY")]
    void Test_ShowScnMask()
    {
        StartCoroutine(_test_showScnMask());
    }
    /// <summary>
    /// Waits one frame, plays the mask, polls each frame until it stops, then hides it.
    /// </summary>
    IEnumerator _test_showScnMask()
    {
        yield return null;
        ShowScnPlay();
        while (IsPlayingScnPlay()) {
            yield return null;
        }
        HideScnPlay();
    }

    public void ShowScnPlay()
    {
        m_scnMask.Play();
    }
    public void HideScnPlay()
    {
        m_scnMask.Hide();
    }
    public bool IsPlayingScnPlay()
    {
        return m_scnMask.IsPlaying();
    }

    /// <summary>
    /// The damage, miss and critical controls are started and ended together as one pass of 2D
    /// effects.
    /// </summary>
    public void Start_2DPlay()
    {
        m_damageNumCtl.START_DAMAGEPLAY();
        m_missCtl.START_MISSPLAY();
        m_criticalCtl.START_CRITICALPLAY();
    }
    public void End_2DPlay()
    {
        m_damageNumCtl.END_DAMAGEPLAY();
        m_missCtl.END_MISSPLAY();
        m_criticalCtl.END_CRITICALPLAY();
    }
    public bool IsDone_2DPlay()
    {
        // True only when all three controls report done.
        return m_damageNumCtl.IS_DONE() && m_missCtl.IS_DONE() && m_criticalCtl.IS_DONE();
    }

    public void DisplayDamage(int unit_index, int num)
    {
        m_damageNumCtl.DISPLAY_DAMAGE(unit_index, num);
    }
    public void DisplayMiss(int unit_index)
    {
        m_missCtl.DISPLAY_MISS(unit_index);
    }
    public void DisplayCritical(int unit_index)
    {
        m_criticalCtl.DISPLAY_CRITICAL(unit_index);
        // Adds one to the shared critical count for every critical that is displayed.
        Battle2Info.comData.critical_num++;
    }
}
