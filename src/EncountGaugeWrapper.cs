/*
 * Drives the encounter gauge clip. On every frame, Update compares the dungeon's average monster
 * level with the party's average level to pick a colour, and the color and level setters redraw
 * the gauge when they are assigned. Reflesh switches the gauge to the frame for the current colour
 * and keeps the inner wave animation running from the same point.
 */
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;
using UniLinq;
using UnityEngine;

    /// <summary>
    /// エンカウント風景のラッパー
    /// </summary>
    public class EncountGaugeWrapper : IMovieClipWrap
    {
        #region enum

        /// <summary>
        /// Each name doubles as a frame label, because Reflesh calls ToString on it.
        /// </summary>
        public enum Color
        {
            Green,
            Yellow,
            Orange,
            Red,
            OFF
        }

        #endregion

        #region Properties

        public MovieClip instance { get; private set; }

        public Color color
        {
            get
            {
                return _color;
            }
            set
            {
                _color = value;
                Reflesh();
            }
        }

        /// <summary>
        /// Clamped to 0 to 3, e.g. 5 becomes 3 and -2 becomes 0.
        /// </summary>
        public int level
        {
            get
            {
                return _level;
            }
            set
            {
                _level = value;
                if (_level < 0)
                    _level = 0;
                if (_level > 3)
                    _level = 3;

                Reflesh();
            }
        }
        #endregion

        #region memberVariables

        private MovieClip wave;

        #endregion

        #region privateFields

        /// <summary>
        /// -1 means not yet computed. It is filled in once, on the first frame where the local
        /// character data is valid, and set to 0 if no character resolves.
        /// </summary>
        private double myCharaLevel = 0;

        #endregion

        #region privateMethods

        // 再描画
        private void Reflesh()
        {
            if (color == Color.OFF)
            {
                instance.gotoAndStop(color.ToString());
                wave.visible = false;
            }
            else
            {
                wave.visible = true;
                // Saves the wave's playhead so the frame change below does not restart the wave
                // animation.
                int CurrentFrame = wave.getChildAt<MovieClip>(0).currentFrame;
                instance.gotoAndStop(color.ToString());
                wave.gotoAndStop(wave.getFrameLabel(color.ToString()) + level);
                wave.getChildAt<MovieClip>(0).gotoAndPlay(CurrentFrame);
            }

        }
        #endregion

        private Color _color;
        private int _level;
        #region Override

        public void Init(MovieClip target)
        {
            instance = target;
            instance.addEventListener(CEvent.ENTER_FRAME, Update);
            wave = instance.getChildByName<MovieClip>("m_mc_encountWave");
            var back = instance.getChildByName<MovieClip>("m_mc_encountBack");
            // Clips the wave to the size of the back panel so it does not draw outside the gauge.
            wave.clipRect = (new Rect(0, 0, back.width, back.height));
            myCharaLevel = -1;

            Reflesh();
        }

        void Update(CEvent cEvent)
        {
            // While the encounter debug switch is off or either room-set flag is on, the gauge is
            // held at level 0 and green.
            if (!MLDebugDungeon.Encount.m_use || TQ_MainControl.Dungeon_RoomSet_TQ1 || TQ_MainControl.Dungeon_RoomSet_TQ2)
            {
                int l = 0;
                Color c = Color.Green;
                if (l != level) level = l;
                if (c != this.color) this.color = c;

                return;
            }

            //エンカウントゲージ更新処理 LV保持部
            if (myCharaLevel < 0)
            {
                if (MLLocalCharaData.IsValid())
                {
                    var myCharas = MLLocalCharaData.m_data.Select(e => Global.param.user.GetUserCharacterParamData(e.user_character_id, false)).NotNull().ToArray();
                    myCharaLevel = !myCharas.Any() ? 0 : myCharas.Select(e => e.level).Average();
                }
            }

            int _level = 0;
            var RoomNum = MLResumeControl.GetRecordScene(0);
            var per = ((float)DungeonInfo.m_now_walk_num / (float)DungeonInfo.m_multi_decide_encount_walk_num) * 100.0f;
            _level = DungeonDB.GetEncountGaugeLevel(RoomNum, per);
            if (level != _level)
            {
                _level = level;
            }

            var average = DungeonInfo.m_average_monster_lv;
            // Example: monsters average 12 and the party averages 8, so dif is 4 and the gauge is
            // orange. A gap of 6 or more gives red, 3 to under 6 orange, 0 to under 3 yellow, and
            // a negative gap green.
            var dif = average - myCharaLevel;
            Color color = Color.Red;
            if (dif >= 6)
            {
                color = Color.Red;
            }
            else if (6 > dif && dif >= 3)
            {
                color = Color.Orange;
            }
            else if (3 > dif && dif >= 0)
            {
                color = Color.Yellow;
            }
            else
            {
                color = Color.Green;
            }

            // Assigns only on change, because each assignment redraws the gauge.
            if (color != this.color)
            {
                this.color = color;
            }
        }

        #endregion

    }
