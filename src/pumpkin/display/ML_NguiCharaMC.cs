/*
 * Character variant of ML_NguiMovieClip that drives labelled frames of the "m_mc_char" child.
 * After each load it stops on the normal label and schedules random blinks through a tween whose
 * completion calls _onBlink again. On destroy it removes the tweens on that child, which ends the
 * loop. GotoAndPlayLabel switches animation, and restarts the first inner clip when the current
 * state is requested again.
 */
using UnityEngine;
using pumpkin.tweener;

namespace pumpkin.display
{
	[ExecuteInEditMode]
	public class ML_NguiCharaMC : ML_NguiMovieClip {
		private const float BLINK_TIME_MIN = 2.5f;
		private const float BLINK_TIME_MAX = 5.5f;
		
		public enum ANIM {
			Normal = 0,
			BlindEye,
			Blink,
			Blink2,
			Blink3,
		}
		
		public ANIM		m_AnimState;
		/// <summary>
		/// The array is indexed by casting ANIM, so its order must match the enum: Normal is 0 and
		/// Blink3 is 4.
		/// </summary>
		private string[] m_Label = new string[]{"normal","01","02","03","04"};
		
		public override void Awake () {
			base.Awake();
		}

		public override void Update () {
			base.Update();
		}
		
		public void GotoAndPlayLabel( ANIM i_Anim )
		{
			// Requesting the current state replays the first child clip from frame 0 instead of
			// seeking the label again.
			if( m_AnimState == i_Anim )
			{
				MovieClip _mc = movieClip.getChildByPath<MovieClip>("m_mc_char").getChildAt<MovieClip>(0);
				_mc.gotoAndPlay(0);
			}
			else
			{
				m_AnimState = i_Anim;
				MovieClip _mc = movieClip.getChildByPath<MovieClip>("m_mc_char");
				_mc.gotoAndPlay( m_Label[ (int)m_AnimState ] );
			}
		}
		
		
		
		protected override void _loadEnd()
		{
			m_AnimState = ANIM.Normal;
			MovieClip _mc = movieClip.getChildByPath<MovieClip>("m_mc_char");
			_mc.gotoAndStop( m_Label[ (int)m_AnimState ] );
			_mc.addTween("time", Random.Range(BLINK_TIME_MIN, BLINK_TIME_MAX)).OnComplete(_onBlink);
		}
		
		protected override void _onDestroy()
		{
			MovieClip _mc = movieClip.getChildByPath<MovieClip>("m_mc_char");
			if(_mc != null)
			{
				_mc.removeTweens();
			}
		}

		void _onBlink()
		{
			// Weighted labels: Blink 6, Blink2 3 and Blink3 1, for a total weight of 10.
			object[,] data = { {m_Label[2], 6}, {m_Label[3], 3}, {m_Label[4], 1} };

			int rate = 0;
			for(int i = 0; i < data.GetLength(0); i++)
			{
				rate += (int)data[i, 1];
			}

			string label = (string)data[0, 0];
			// The integer Range excludes its upper bound, giving 0 to 9, and the loop takes the
			// first row whose weight is at least work minus random. For example, random 5 gives 6
			// >= 5, so "02". Random 2 fails on 6 >= 8, then passes 3 >= 2, so "03". Random 0 gives
			// "04". The odds come out to 6, 3 and 1 in ten.
			int random = Random.Range(0, rate);
			int work = rate;
			for(int i = 0; i < data.GetLength(0); i++)
			{
				int value = (int)data[i, 1];
				if(value >= work - random)
				{
					label = (string)data[i, 0];
					break;
				}
				work -= value;
			}
			

			MovieClip _mc = movieClip.getChildByPath<MovieClip>("m_mc_char");
			_mc.gotoAndStop( label );
			// Each direct child clip restarts from frame 1 so the chosen blink plays instead of
			// holding one frame.
			for (int i = 0; i < _mc.numChildren; i++)
			{
				var dec = _mc.getChildAt(i);
				if(dec is MovieClip)
				{
					((MovieClip)dec).gotoAndPlay(1);
				}
			}
			_mc.addTween("time", Random.Range(BLINK_TIME_MIN, BLINK_TIME_MAX)).OnComplete(_onBlink);
		}
	}
}
