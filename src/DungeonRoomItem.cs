/*
 * Drives one dungeon treasure box through a timer-based state machine whose current state Update
 * steps each frame. Init reads the box's TDMData and chooses a starting layout for the box, its
 * colliders, floor, effect and radar signal. FoundByDetector moves a hidden box to S_APPEAR.
 * Entering its trigger moves an idle box through S_HIT into S_SHOW_DEPOSIT_TREASURE, which fades
 * every collected material's _Alpha from 0 to 1. Hide runs S_DELETE, which fades _Alpha back to 0
 * and then deactivates the parent. States that mark the box found or opened also save the player
 * position and call DungeonRestore.Save.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DungeonRoomItem : MonoBehaviour
{
    // 宝箱オブジェクト
    public GameObject m_dbgItem; // 静的PlaceObject
    private GameObject m_goFloor;
    private BoxCollider m_item_bc;
    private BoxCollider m_item_floor_bc;
    private GameObject m_effect;
    [SerializeField]
    private float m_fDeleteTime;
    [SerializeField]
    private float m_fShowTime;
    [SerializeField]
    private DungeoonRoomProfile.TDMData m_data;
    /// <summary>
    /// Holds the children named cmn_item_in, door_L and door_R, which are shown and hidden together
    /// with this object's renderer.
    /// </summary>
    private List<GameObject> m_partsList = new List<GameObject>();
    /// <summary>
    /// Material instances of this object and of every child with a renderer; the show and delete
    /// fades write _Alpha to each of them.
    /// </summary>
    private List<Material> m_sharedMaterials = new List<Material>();

    /// <summary>
    /// Created in Awake and, if still null, in Init; the state methods use their bFirst flag for
    /// one-time setup on entry.
    /// </summary>
    private SimpleStateMachineWaitTimer m_sm = null;

    // UIで消えているか
    public bool isHide { get; private set; }
    // 入った瞬間かどうか
    public bool isEnter { get; private set; }

    /// <summary>
    /// Seconds since the current fade began; reset to 0 on entering a fade state and advanced only
    /// after that frame's alpha is written.
    /// </summary>
    public float m_elapsed;

    public void SetDeleteTime(float _fDeleteTime)
    {
        m_fDeleteTime = _fDeleteTime;
    }

    public void SetShowTime(float _fShowTime)
    {
        m_fShowTime = _fShowTime;
    }

    public void SetTDMData(DungeoonRoomProfile.TDMData _data)
    {
        m_data = _data;
    }

    public DungeoonRoomProfile.TDMData TDMData
    {
        get { return m_data; }
    }

    /// <summary>
    /// Does nothing until data has been set, so it can be called before Init.
    /// </summary>
    public void ShowRadar(bool _bDisp)
    {
        if (m_data == null)
        {
            return;
        }
        m_data.GetSignal().Disp(_bDisp);
    }

    public void GetAnimationFrame()
    {
        if (gameObject.animation == null)
        {
            return;
        }
    }

    /// <summary>
    /// Resets both fade times to 0.5 s and clears both lists before refilling them, so repeated
    /// calls do not duplicate materials or parts. The ref data is only read and stored.
    /// </summary>
    public void Init(
        GameObject _goFloor
        , BoxCollider _item_bc
        , BoxCollider _item_floor_bc
        , CtrlSignal _signal
        , ref DungeoonRoomProfile.TDMData _data
        )
    {
        if (m_sm == null)
        {
            m_sm = new SimpleStateMachineWaitTimer();
        }
        SetShowTime(0.5f);
        SetDeleteTime(0.5f);
        m_sharedMaterials.Clear();
        m_partsList.Clear();

        // 親の設定
        {
            var ren = gameObject.renderer;
            if (ren != null) // 複数マテリアル対応
            {
                var materials = ren.materials;
                foreach (var m in materials)
                {
                    // This changes this renderer's own material instances, so only this item gets
                    // the item shader and the later _Alpha fades.
                    m.shader = Shader.Find("Metal/Dungeon/DungeonItem");
                    m_sharedMaterials.Add(m);
                }
            }
        }

        // 子供の設定
        foreach (Transform tr in transform)
        {
            // 箱
            if (tr.name == "cmn_item_in")
            {
                m_partsList.Add(tr.gameObject);
            }
            else
                // ドア
                if (tr.name == "door_L")
                {
                    m_partsList.Add(tr.gameObject);
                }
                else
                    if (tr.name == "door_R")
                    {
                        m_partsList.Add(tr.gameObject);
                    }

            var ren = tr.gameObject.renderer;
            if (ren != null)
            {
                if (m_sharedMaterials.Count > 0 && m_sharedMaterials[0] != null)
                {
                    // The child takes the first collected material, so the parent and its children
                    // fade together; the child's own material instances are then collected below
                    // for the same fades.
                    tr.gameObject.renderer.material = m_sharedMaterials[0];
                }

                var materials = ren.materials;
                foreach (var m in materials)
                {
                    m.shader = Shader.Find("Metal/Dungeon/DungeonItem");
                    m_sharedMaterials.Add(m);
                }
            }

        }

        // The data is stored before the null check so the signal gets attached whenever data
        // exists.
        m_data = _data;
        if (m_data != null)
        {
            m_data.SetSignal(_signal);
        }
        m_goFloor = _goFloor;
        m_item_bc = _item_bc;
        m_item_floor_bc = _item_floor_bc;

        // 情報が無い場合
        if (m_data == null)
        {
            // Without data no layout is applied, and the state machine keeps its current state
            // (S_IDLE right after Awake).
            return;
        }

        // TQ2の箱の場所の固定化
        if (TQ_MainControl.Dungeon_RoomSet_TQ2)
        {
            // Forcing is_deposit to 1 sends every box in a TQ2 room down the deposit paths below,
            // whatever its profile says.
            m_data.is_deposit = 1;
        }
        
        // ロジカルに対象外
        if (m_data.is_deposit == 0)
        {
            // StaticPlaceObject対応
            if (m_dbgItem != null)
            {
                m_dbgItem.SetActive(false);
            }
            // is_deposit 0: the box is fully visible, the radar is shown, and it rests in S_IDLE
            // with no effect created.
            renderer.enabled = true;

            foreach (var tr in m_partsList)
            {
                tr.SetActive(true);
            }

            // 床表示
            m_goFloor.SetActive(true);

            // レーダー表示
            ShowRadar(true);

            m_sm.Goto(S_IDLE, 0f);
            isHide = false;
            return;
        }

        // エフェクトをアタッチ
        m_effect = Instantiate(Resources.Load("Effects/06_battle/fx_treasure00")) as GameObject;
        m_effect.transform.parent = transform;
        m_effect.transform.localPosition = Vector3.zero;

        // 見つけていたら
        if (m_data.is_find)
        {
            // レーダー表示
            ShowRadar(true);
            // エフェクト表示
            m_effect.SetActive(!m_data.is_tapped);

            // TAPして表示
            if (m_data.is_tapped)
            {
                // 当たり判定表示
                m_item_bc.isTrigger = false;
                m_item_bc.enabled = true;
                m_item_floor_bc.enabled = true;

                // StaticPlaceObject対応
                if (m_dbgItem != null)
                {
                    m_dbgItem.SetActive(true);
                }
                renderer.enabled = true;
                foreach (var tr in m_partsList)
                {
                    tr.SetActive(true);
                }

                // 床表示
                m_goFloor.SetActive(true);
                isHide = false;
                m_sm.Goto(S_IDLE, 0f);
                return;
            }

            // Found but not tapped: the effect stays visible while the box, parts, floor and
            // colliders are hidden, waiting in S_HIDE.
            m_item_bc.isTrigger = true;
            m_item_bc.enabled = false;
            m_item_floor_bc.enabled = false;

            // StaticPlaceObject対応
            if (m_dbgItem != null)
            {
                m_dbgItem.SetActive(false);
            }
            renderer.enabled = false;
            foreach (var tr in m_partsList)
            {
                tr.SetActive(false);
            }

            // 床非表示
            m_goFloor.SetActive(false);

            isHide = true;
            m_sm.Goto(S_HIDE, 0f);

            return;
        }

        // Not found: everything, including the effect, is hidden in S_HIDE until FoundByDetector
        // moves it on.
        m_effect.SetActive(false);

        // 当たり判定非表示
        m_item_bc.isTrigger = true;
        m_item_bc.enabled = false;
        m_item_floor_bc.enabled = false;

        // StaticPlaceObject対応
        if (m_dbgItem != null)
        {
            m_dbgItem.SetActive(false);
        }
        renderer.enabled = false;
        foreach (var tr in m_partsList)
        {
            tr.SetActive(false);
        }

        // 床非表示
        m_goFloor.SetActive(false);

        isHide = true;
        m_sm.Goto(S_HIDE, 0f);
    }

    private void Awake()
    {
        // Stops any animation that started automatically, so it runs only when Play is called.
        if (gameObject.animation != null)
        {
            gameObject.animation.Stop();
        }
        // A fresh machine in S_IDLE lets Update run safely before Init.
        m_sm = new SimpleStateMachineWaitTimer();
        m_sm.Goto(S_IDLE, 0f);
    }

    private void Start()
    {
    }

    private void Update()
    {
        m_sm.Update();
    }

    private void S_IDLE(bool bFirst)
    {
    }

    private void S_HIDE(bool bFirst)
    {
    }

    /// <summary>
    /// S_APPEAR is entered only from S_HIDE, which Init sets only on the deposit paths that
    /// instantiate m_effect. It lasts one call: the box is marked found and saved, and its collider
    /// is enabled while still a trigger so the player can enter it. Then it returns to S_IDLE.
    /// </summary>
    private void S_APPEAR(bool bFirst)
    {
        if (bFirst)
        {
            AudioManager.PlaySE("se_040");

            // エフェクト表示
            m_effect.SetActive(true);

            // レーダー表示
            ShowRadar(true);

            if (m_data != null)
            {
                m_data.is_find = true;
                DungeonInfo.m_DungeonWatchPlayer.SavePlayerPosition();
                DungeonRestore.Save();
            }

            // 当たり判定表示
            m_item_bc.enabled = true;

            // TQ2の箱シーン
            if (TQ_MainControl.Dungeon_RoomSet_TQ2)
            {
                TQ_MainControl.TQ2_Dungeon_2_3_1_Done = true;
            }

            m_sm.Goto(S_IDLE, 0f);
        }
    }

    //--- アイテム箱をタップして出現（ガチめの当たり）
    private void S_HIT(bool bFirst)
    {
        if (bFirst)
        {
            // 消えている
            isHide = false;

            // タップ済み
            // エフェクトは消す
            // 箱は出す
            m_data.is_tapped = true;

            // SE
            AudioManager.PlaySE("se_004");

            // !マークを表示
            DungeonInfo.m_Player.DispExclamationMark(true);

            m_sm.Goto(S_SHOW_DEPOSIT_TREASURE, 0f);
        }
    }

    //--- アイテム箱を開けて出現（ハズレ宝箱アイテムまで出てくる）
    private void S_SHOW_DEPOSIT_TREASURE(bool bFirst)
    {
        if (bFirst)
        {
            m_elapsed = 0f;
            // The fade starts at alpha 0 from here, so the parts become active without a visible
            // pop.
            renderer.enabled = true;

            //本体1枚をONにすると子供がONになる
            foreach (var tr in m_partsList)
            {
                tr.SetActive(true);
            }

            // アルファ0
            foreach (var m in m_sharedMaterials)
            {
                m.SetFloat("_Alpha", 0f);
            }
        }

        // フレーム終了やスキップ
        float fFrame = Mathf.Clamp01(m_elapsed / m_fShowTime);
        float fAlpha = Mathf.Lerp(0f, 1f, fFrame);

        // 箱の出現演出調整
        foreach (var m in m_sharedMaterials)
        {
            m.SetFloat("_Alpha", fAlpha);
        }

        // アニメ終了
        if (fFrame == 1f)
        {
            // エフェクトを消す
            m_effect.SetActive(false);

            // 当たり判定表示
            m_item_bc.isTrigger = false;
            m_item_floor_bc.enabled = true;

            // 床表示
            m_goFloor.SetActive(true);

            // TQ2にて箱センサー
            TQ_MainControl.TQ2_Dungeon_2_3_2_Done = true;

            m_sm.Goto(S_IDLE, 0f);
        }
        m_elapsed += Time.deltaTime;
    }

    //--- アイテム箱をタップして出現（ハズレ箱のみが出てくる）
    private void S_EMERGE(bool bFirst)
    {
        if (bFirst)
        {
            // 当たり判定表示
            m_item_bc.enabled = false;

            // ギミック解除済み
            m_data.is_open = true;
            DungeonInfo.m_DungeonWatchPlayer.SavePlayerPosition();
            DungeonRestore.Save();

            AudioManager.PlaySE("se_005");
            return;
        }

        if (m_data.is_open)
        {
            DungeonInfo.m_DungeonWatchPlayer.SavePlayerPosition();
            DungeonRestore.Save();
            m_sm.Goto(S_END, 0f);
        }
    }

    /// <summary>
    /// アニメーションを再生
    /// </summary>
    public void Play()
    {
        if (gameObject.animation != null)
        {
            gameObject.animation.Play();
        }
    }

    /// <summary>
    /// アニメーションが終了したかどうかを返す
    /// </summary>
    /// <returns>The done.</returns>
    public bool IsDone()
    {
        if (gameObject.animation == null)
        {
            // 指定された対象がnullの場合、保守的になる
            return true;
        }

        if (gameObject.animation.isPlaying == false)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Starts the delete fade from whatever state the box is in.
    /// </summary>
    public void Hide()
    {
        m_sm.Goto(S_DELETE, 0f);
    }

    //--- 宝箱らを非アクティブ
    private void S_DELETE(bool bFirst)
    {
        if (bFirst)
        {
            m_elapsed = 0f;
            // Every object in this hierarchy is moved to the Default layer before the fade begins.
            HierarchyUtility.TraverseGameObject(transform, tr =>
            {
                tr.gameObject.layer = LayerMask.NameToLayer("Default");
            });

            // レーダー消去
            Dungeon2D.instance.mainUIMovieClip.rader.Delete(transform.position);
        }

        // Example: with m_fDeleteTime 0.5 and m_elapsed 0.1, fFrame is 0.2 and alpha is 0.8; the
        // alpha reaches 0 once elapsed reaches 0.5.
        float fFrame = Mathf.Clamp01(m_elapsed / m_fDeleteTime);
        float fAlpha = Mathf.Lerp(1f, 0f, fFrame);

        // 箱の消去演出調整
        foreach (var m in m_sharedMaterials)
        {
            m.SetFloat("_Alpha", fAlpha);
        }

        // アニメ終了
        if (fFrame == 1f)
        {
            //--- このオブジェクトを非アクティブ
            gameObject.transform.parent.gameObject.SetActive(false);

            m_sm.Goto(S_END, 0f);
        }
        m_elapsed += Time.deltaTime;
    }

    private void S_END(bool bFirst)
    {
        if (bFirst)
        {
        }
    }

    /// <summary>
    /// Only a box in S_HIDE is moved, to S_APPEAR. Nothing happens when the debug GUI object V
    /// exists and its detector mode is NONE, or in TQ1 and TQ3 rooms. In TQ2 rooms, boxes whose
    /// name contains "_001" wait for TQ2_Dungeon_2_3_4_Done.
    /// </summary>
    public void FoundByDetector()
    {
        // Casting a Unity object to bool checks that it exists.
        if ((bool)DungeonDebugGUI2.V && (int)DungeonDebugGUI2.V.m_player.m_detectorRader.m_mode == (int)DungeonDetector.Mode.NONE)
        {
            return;
        }

        if (TQ_MainControl.Dungeon_RoomSet_TQ1)
        {
            return;
        }
        if (TQ_MainControl.Dungeon_RoomSet_TQ2)
        {
            if (gameObject.name.Contains("_001") && !TQ_MainControl.TQ2_Dungeon_2_3_4_Done)
            {
                return;
            }

            // フタ
            if (gameObject.name.Contains("_001") && TQ_MainControl.TQ2_Dungeon_2_3_4_Done)
            {
                if (m_sm.CheckState(S_HIDE))
                {
                    m_sm.Goto(S_APPEAR, 0f);
                }
            }
            else
            //--- 見えない箱は見つけたことにする
            if (m_sm.CheckState(S_HIDE))
            {
                m_sm.Goto(S_APPEAR, 0f);
            }
        }
        else
        if (TQ_MainControl.Dungeon_RoomSet_TQ3)
        {
            return;
        }

        //--- 見えない箱は見つけたことにする
        if (m_sm.CheckState(S_HIDE))
        {
            m_sm.Goto(S_APPEAR, 0f);
        }
    }

    //--- タップ
    private void SHOW()
    {
        // アイテム箱を非表示で出現済みの場合はタップ出来る
        if (m_sm.CheckState(S_IDLE))
        {
            m_sm.Goto(S_HIT, 0f);
        }
    }

    //--- タップによるギミック
    private void EMERGE()
    {
        // アイテム箱を表示済みでタップ済みの場合は押し出せる
        if (m_sm.CheckState(S_HIT))
        {
            m_sm.Goto(S_EMERGE, 0f);
            return;
        }

        // アイテム箱が非表示でロジック上箱を押し出す場合
        if (m_sm.CheckState(S_IDLE))
        {
            m_sm.Goto(S_EMERGE, 0f);
            return;
        }
    }


    /// <summary>
    /// Entry is ignored while the effect is inactive, i.e. before the box is found or after it is
    /// tapped. The player is recognised by collider name.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        // 非表示
        if (m_effect.activeSelf == false)
        {
            return;
        }
        // プレイヤーが入った
        if (col.name == "PlayerCharaCtrl")
        {
            isEnter = true;
            // アイテム箱を表示
            SHOW();
        }
    }

    /// <summary>
    /// isEnter is cleared on exit even when the entry was ignored.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        if (col.name == "PlayerCharaCtrl")
        {
            isEnter = false;
        }
    }
}
