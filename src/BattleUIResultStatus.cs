/*
 * Builds the battle result screen: one panel per character showing level, exp left to the next
 * level and an exp gauge, with a level-up animation each time the gauge fills. Play loads the
 * result swf with input blocked, creates a StatusItem per character and hides unused panels. The
 * state machine then waits for the panel animation to end, fits the collider to the OK button and
 * enters _main, which updates every item each frame. Clicking OK in _main fades the screen out,
 * runs the end callback and destroys the object.
 */
using UnityEngine;
using UniLinq;
using pumpkin;
using pumpkin.display;
using pumpkin.events;
using pumpkin.tween;
using pumpkin.swf;
using pumpkin.geom;
using pumpkin.text;
using pumpkin.tweener;

public class BattleUIResultStatus : MonoBehaviour{
    private const int CHARA_MAX = 4;

    /// <summary>
    /// One character panel. m_exp is the exp shown so far and m_next_exp the target after the
    /// battle. The gauge advances one level at a time, and each time it fills, lvup raises the
    /// level and starts the next step toward the target.
    /// </summary>
    private class StatusItem
    {
        private bool m_lvup = false;
        MovieClip m_mc;
        MovieClip m_mc_lv;
        GaugeUIWrap m_gauge;
        BitmapTextField m_tx_lv;
         BitmapTextField m_tx_exp;
        int m_lv;
        int m_exp;
        int m_next_exp;
        int m_max_lv;
        System.Action m_lvup_callback = null;
        public StatusItem()
        {
        }

        /// <summary>
        /// Example: level 3 at 150 exp, with thresholds of 100 for level 3 and 200 for level 4, and
        /// add_exp 80. The target is 230 and max_exp is 100, so the bar starts at scaleX 0.5.
        /// updateExp caps m_exp at 200 with 0 remaining and sets m_lvup, and the gauge value is
        /// 100. When the bar fills, lvup moves to level 4; with a level 5 threshold of 350, m_exp
        /// becomes 230, with 120 remaining and a value of 30 out of 150.
        /// </summary>
        public void Init(MovieClip mc_main, MovieClip mc_lv, UIBattleCharacterParam chara, int add_exp,int max_lv, System.Action lvup_callback)
        {
            m_mc            = mc_main;
			m_mc_lv         = mc_lv;
			m_max_lv        = max_lv;
            m_lvup_callback = lvup_callback;

            m_mc_lv.gotoAndStop(1);

            m_tx_lv  = m_mc.getChildByPath<BitmapTextField>("m_mc_playerPanel_result/m_tx_levelNum");
			m_tx_exp = m_mc.getChildByPath<BitmapTextField>("m_mc_playerPanel_result/m_mc_ExpGauge/m_tx_ExpNum");
			
			BitmapTextField tx_ato = m_mc.getChildByPath<BitmapTextField>("m_mc_playerPanel_result/m_mc_ExpGauge/m_mc_ato");
			if(tx_ato != null)
				tx_ato.text = "あと";

            NR_parts_mst_character_level current;
            NR_parts_mst_character_level next;
            int max_exp;
            if (chara != null )
            {
                MovieClip mc_icon = m_mc.getChildByPath<MovieClip>("m_mc_playerPanel_result/m_mc_playerIcon");

                AvatarModelData model = null;
                if (AvatarAssemblerAPI.AvatarsDatas.avatars.ContainsKey(chara.m_user_character_id.ToString()))
                {
                    model = AvatarAssemblerAPI.AvatarsDatas.avatars[chara.m_user_character_id.ToString()];
                }
                
                if (model != null && model.photo != null)
                {
                    UniSwf.ExchangeImageResizeCenter(mc_icon, model.photo);
                    mc_icon.visible = true;
                }
                else
                {
                    mc_icon.visible = false;        //キャラの画像が無い場合はOFFで良いのか？(通常キャラ以外対応。
                }

                BitmapTextField tx_name = m_mc.getChildByPath<BitmapTextField>("m_mc_playerPanel_result/m_tx_playerName");
                tx_name.text = chara.m_user_character.name;

                // Classes not listed keep the "H" mark.
                string pos = "H";
                switch ((MLConstantEnum.CHARACTER_CLASS)chara.m_user_character.character_class)
                {
                    case MLConstantEnum.CHARACTER_CLASS.CLASS_HUNTER: pos = "H"; break;
                    case MLConstantEnum.CHARACTER_CLASS.CLASS_MECANIC: pos = "M"; break;
                    case MLConstantEnum.CHARACTER_CLASS.CLASS_SOLIDER: pos = "S"; break;
                    case MLConstantEnum.CHARACTER_CLASS.CLASS_TRIDER: pos = "T"; break;
                    case MLConstantEnum.CHARACTER_CLASS.CLASS_ANIMAL: pos = "A"; break;
                }
                mc_icon = m_mc.getChildByPath<MovieClip>("m_mc_playerPanel_result/m_mc_jobMark");
                mc_icon.gotoAndStop(pos);

                m_lv = chara.m_user_character_param.level;
                m_exp = chara.m_user_character_param.exp;
                m_next_exp = m_exp;
				
                // Level 0 is shown and looked up as level 1.
                if (m_lv == 0)
                    m_lv = 1;
                // A character at 0 hp is greyed and gains no exp. One with a nonzero
                // helper_user_id gains none either. Only other characters get add_exp added to
                // their target.
                if (chara.m_hp == 0)
                    m_mc.colorTransform = Color.gray;
                else if (chara.m_user_character.helper_user_id.Equals(0)) 
                    m_next_exp += add_exp;

                current = getLevelUpTable(m_lv);
                next = getLevelUpTable(m_lv + 1);
                
                // At the top level the next entry is null, and max_exp becomes 1, so the scaleX
                // division below never has a zero divisor.
                max_exp = next == null ? 1 : next.exp - current.exp;
            }
            else
            {
                //落ちた仲間用
                m_lv = MathUtil.RandomRange(1, 10);

                current = getLevelUpTable(m_lv);
                next = getLevelUpTable(m_lv + 1);

                max_exp = next == null ? 1 : next.exp - current.exp;
                // With no character data, a random level and a random exp inside that level are
                // made up, and add_exp is still added.
                m_exp = current.exp + MathUtil.RandomRange(0, max_exp-1);
                m_next_exp = m_exp + add_exp;
            }

            NR_parts_mst_character_level next_exp_table = getLevelUpTable(m_lv + 1);
            // Exp already earned within the current level, or 0 at the top level where there is no
            // next entry.
            int current_exp = next_exp_table == null ? 0 : m_exp - getLevelUpTable(m_lv).exp;

            updateExp(next_exp_table);


            m_gauge = new GaugeUIWrap();
            m_gauge.Init( m_mc.getChildByPath<MovieClip>("m_mc_playerPanel_result/m_mc_ExpGauge/m_mc_ExpBar"), max_exp);
            // scaleX starts at the old fraction while value gets the capped target. Update waits
            // for scaleX to reach 1 before calling lvup.
            m_gauge.bar.scaleX = (float)current_exp / max_exp;
            m_gauge.value = m_exp - getLevelUpTable(m_lv).exp;
        }

        public void Update()
        {
            if ( m_lvup && m_gauge.bar.scaleX >= 1.0f )
            {
                //レベルアップ
			    lvup();
            }
        }

        private void updateExp(NR_parts_mst_character_level next_lv)
        {
            if (next_lv != null)
            {
                // m_exp is capped at the next level's threshold, and reaching it exactly marks a
                // level-up. At the top level "--" is shown and no level-up occurs.
                m_exp = next_lv.exp >= m_next_exp ? m_next_exp : next_lv.exp;
                updateText(next_lv.exp - m_exp);
                m_lvup = next_lv.exp == m_exp ? true : false;
            }
            else
            {
                updateText(-1);
                m_lvup = false;
            }

        }

        private void updateText(int remain_exp)
        {
            m_tx_lv.text = m_lv.ToString();
            if ( remain_exp >= 0 )
                m_tx_exp.text = remain_exp.ToString();
            else
                m_tx_exp.text = "--";

        }

        private void lvup()
        {
            // Cleared first so Update cannot start another level-up while the animation plays.
            m_lvup = false;
            m_mc_lv.play();

            //レベルアップの再生完了待ち
            m_mc_lv.addTween("gotoAndStop", m_mc_lv.totalFrames)
                .OnComplete(() =>
                {
		            m_mc_lv.gotoAndStop(1);
                    m_lv++;

                    NR_parts_mst_character_level current = getLevelUpTable(m_lv);
                    NR_parts_mst_character_level next = getLevelUpTable(m_lv + 1);
                    
                    updateExp(next);
                    
                    int max_exp = next == null ? 1 : next.exp - current.exp;

                    m_gauge.bar.scaleX = 0;
                    m_gauge.maxValue = max_exp;
		            m_gauge.value = m_exp - current.exp;
                });

            // The callback fires as the animation starts, not when it ends.
            m_lvup_callback();
        }

        private NR_parts_mst_character_level getLevelUpTable(int level)
        {
            NR_parts_mst_character_level lv = null;
            // Levels above max_lv give null. Otherwise every master entry is scanned and the last
            // one with a matching level wins; no match also gives null.
            if ( level <= m_max_lv )
                Global.param.master.mst_character_level_list.Where(e => e.Value.level == level).Do(e => lv = e.Value);

            return lv;
        }
    };

    //メンバーオブジェクト
	public UIMovieClipBehaviour m_mcb;

    MovieClip m_mc;
    MovieClip m_mc_status;
    MovieClip m_mc_yes;
    StatusItem[] m_status;
    SimpleStateMachineWaitCnt m_sm;
    bool m_is_jingle = false;

    System.Action m_closeStartCallback = null;
    System.Action m_closeEndCallback = null;

    public bool IsLoading
    {
        get { return !m_mcb.isLoadingComplete; }
    }

    public System.Action closeStartCallback
    {
        set { m_closeStartCallback = value;}
    }

    public System.Action closeEndCallback
    {
        set { m_closeEndCallback = value; }
    }

    void Awake()
    {
        m_sm = new SimpleStateMachineWaitCnt();
        m_sm.Goto(_wait);
        m_is_jingle = false;
    }

    void Update()
    {
        m_sm.Update();
    }

    //オープン処理
	public void Play(UIBattleCharacterParam[] chara_list, int add_exp, int max_lv, System.Action callbackLoaded = null)
    {
		// Input stays blocked from the start of loading until the load callback runs.
		InteractionBlocker.Start();
		
		m_mcb.LoadFromAssetBundle("06_battle", "s_mc_result", () => 
		{
			InteractionBlocker.End();
			
			if(callbackLoaded != null)
				callbackLoaded();
			
			m_mcb.Play();

	        m_mc = m_mcb.movieClipBehaviour.movieClip;
			
			// _open adds m_mc.y back in when placing the collider, so this screen-fit shift is
			// kept there.
			m_mc.y += ML_UIFitBase.GetOffset();
			
	        m_mc_yes = m_mc.getChildByPath<MovieClip>("m_mc_result_commandWheel/m_bt_resultOk");
	        m_mc_yes.gotoAndStop("off");
	        
	        m_mc_status = m_mc.getChildByPath<MovieClip>("m_mc_result_statePanel");
	
	        MovieClip mc;
	        int i = 0;
	        if (chara_list != null)
	        {
		        // Panels are named from 1, so index 0 uses m_mc_result_player01 and its
		        // m_mc_levelUp01.
		        m_status = new StatusItem[chara_list.Length];
		
		        for (i = 0; i < chara_list.Length; ++i)
		        {
		            string player_idx = (i + 1).ToString();
		            m_status[i] = new StatusItem();
		            m_status[i].Init(
		                m_mc_status.getChildByPath<MovieClip>("m_mc_result_player0" + player_idx),
		                m_mc_status.getChildByPath<MovieClip>("m_mc_result_player0" + player_idx + "/m_mc_levelUp0" + player_idx),
		                chara_list[i],
		                add_exp,
		                max_lv,
		                levelUpCallback
		                );
		        }
		        // i carries on from the character count, so with 2 characters, panels 03 and 04
		        // are hidden, stopped and have all their children hidden. If chara_list is null,
		        // nothing is hidden and m_status stays null, which _main then skips.
		        for (; i < CHARA_MAX; ++i)
		        {
		            mc = m_mc_status.getChildByPath<MovieClip>(string.Format("m_mc_result_player{0:D2}", i+1));
		            mc.visible = false;
		            mc.stop();
					
					foreach(DisplayObject d in mc.getChildren())
						d.visible = false;
		        }
	        }
	
	        m_sm.Goto(_open);
			
		});
    }

    public void Close()
    {
        // A second Close while closing is ignored, so the start and end callbacks run once.
        if (m_sm.CheckState(_close))
            return;

        m_mc.mouseChildrenEnabled = false;
        m_sm.Goto(_close);

        if ( m_closeStartCallback != null )
            m_closeStartCallback();
    }

    //オープン待ち
    private void _wait(bool i_bFirst)
    {
    }

    private void _open(bool i_bFirst)
    {
        if (i_bFirst)
        {
            m_mc.mouseChildrenEnabled = false;
        }
        else
        {
            // The collider is placed only after the status panel's animation stops, so the
            // button's final position is used. Swf y grows downward, so it is subtracted from the
            // object's local y.
            if ( !m_mc_status.isPlaying )
            {
                Vector2 v = new Vector2();
                v.x = m_mcb.gameObject.transform.localPosition.x + m_mc_yes.x;
                v.y = m_mcb.gameObject.transform.localPosition.y - (m_mc_yes.y + m_mc.y);

                BoxCollider2D collider = GetComponent<BoxCollider2D>();
                collider.center = v;
                collider.size = new Vector2(m_mc_yes.width, m_mc_yes.height);

                m_mc.mouseChildrenEnabled = true;
                m_sm.Goto(_opened, 30);
            }
        }
    }

    private void _opened(bool i_bFirst)
    {
		//チュートリアル処理
		if ( TQ_MainControl.Dungeon_RoomSet_TQ3 && !TQ_MainControl.Battle_3_25_Start)
		{
			// Setting this flag keeps the tutorial arrow from being shown again.
			TQ_MainControl.Battle_3_25_Start = true;
			MLTutorialGUI.ShowArrowSwf(Arrow.Down,m_mc_yes);
		}
		
		m_sm.Goto(_main);
    }

    private void _main(bool i_bFirst)
    {
        if (m_status == null)
            return;

        for (int i = 0; i < m_status.Length; ++i)
        {
            m_status[i].Update();
        }
    }

    private void _close(bool i_bFirst)
    {
        if ( i_bFirst )
        {
            // Fades the whole screen to alpha 0 over 0.5 seconds. The end callback runs before the
            // object is destroyed.
            m_mc.addTween("alpha", 0, "time", 0.5f, "transition", "easeOutCubic")
                .OnComplete(() =>
                {
                    if (m_closeEndCallback != null)
                        m_closeEndCallback();
                    Destroy(this.gameObject);
                });
        }

    }

    //クリック
	void OnClick()
    {
		// Clicks before the screen reaches _main, or once closing has begun, do nothing.
		if ( m_sm.CheckState(_main) )
		{
			AudioManager.PlaySE("se_001");
			
			Close();
			m_mc_yes.gotoAndStop("on");
			
			//チュートリアル
			if ( TQ_MainControl.Dungeon_RoomSet_TQ3 )
			{
				MLTutorialGUI.HideArrowAll();
				
				TQ_MainControl.Battle_3_26_Done = true;
			}
		}
    }

    private void levelUpCallback()
    {
        // Plays the jingle once per screen, however many characters level up.
        if (!m_is_jingle)
        {
            AudioManager.PlayJNG("jng_001");
            m_is_jingle = true;
        }
    }

};
