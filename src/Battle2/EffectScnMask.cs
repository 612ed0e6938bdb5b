/*
 * Loads and shows a scene mask prefab over several frames. Create only stores the parent transform
 * and a MonoBehaviour to run coroutines on. The first Update call builds the state machine in
 * S_INIT, which starts the _init coroutine and moves to the empty S_IDLE once the coroutine clears
 * _bRunningInit. ShowUp and Hide switch the loaded hierarchy on or off, and IsPlay reports whether
 * its Animation is running.
 */
using UnityEngine;
using System.Collections;

namespace Battle2
{
	/// <summary>
	/// 演出開始前のマスク
	/// </summary>
    public class EffectScnMask
    {

        /*==========================================================================*/
        /* PRIVATE                                                                   */
        /*==========================================================================*/
        private Transform           m_parent;
        private MonoBehaviour       m_mono;
        private SimpleStateMachine  m_sm;
        private Animation           m_anim;
		/// <summary>
		/// Set true when the load coroutine starts and false when it ends; S_INIT polls it to know
		/// when to move on.
		/// </summary>
		private bool				_bRunningInit = false;

		/*==========================================================================*/
		/* PROPERTY                                                                 */
		/*==========================================================================*/

		public GameObject			m_gobj { get; private set; }

		/*==========================================================================*/
		/* PUBLIC                                                                   */
		/*==========================================================================*/
		public static EffectScnMask Create( Transform parent, MonoBehaviour mono )
		{
			EffectScnMask a    = new EffectScnMask();
			a.m_parent = parent;
			a.m_mono = mono;

			return a;
		}

		public void Update()
        {
            // The first call only creates the machine and enters S_INIT; ticking starts on the
            // next call.
            if ( this.m_sm == null )
            {
                this.m_sm = new SimpleStateMachine();
				this.m_sm.Goto( S_INIT );
            }
            else
            {
                this.m_sm.Update();
            }
        }

        /*==========================================================================*/
        /* PRIVATE                                                                   */
        /*==========================================================================*/
		private void S_INIT(bool bFirst)
		{
			if (bFirst)
			{
				_bRunningInit = true;
				// The coroutine runs on the MonoBehaviour given to Create, so that object has to
				// stay active until loading ends.
				this.m_mono.StartCoroutine(this._init());
			}
			else if (!_bRunningInit)
			{
				this.m_sm.Goto(S_IDLE);
			}
		}

        private void    S_IDLE(bool bFirst) 
        {
        }

		private IEnumerator _init()
		{
			// Each yield return null waits one frame, which spreads the load, the instantiation
			// and the parenting over separate frames.
			yield return null;
			Object obj = Resources.Load("0710_BattleEffect2D/PrefScnMask");
			yield return null;
			this.m_gobj = (GameObject)GameObject.Instantiate(obj);
			yield return null;
			this.m_gobj.transform.parent = this.m_parent;
			this.m_anim = this.m_gobj.GetComponentInChildren<Animation>();
			// Hidden straight after loading, so the mask only appears on ShowUp.
			Hide();

			_bRunningInit = false;
		}

		/// <summary>
		/// 表示
		/// </summary>
		public void ShowUp()
        {
            // Needs m_gobj, which exists only after _init has finished, that is, once the machine
            // has reached S_IDLE.
            HierarchyUtility.TraverseGameObject( this.m_gobj.transform, (i) =>
            {
                i.gameObject.SetActive( true );
            });
        }

		/// <summary>
		/// 非表示
		/// </summary>
		public void Hide()
        {
            HierarchyUtility.TraverseGameObject(this.m_gobj.transform, (i) =>
            {
                i.gameObject.SetActive(false);
            });
        }

		/// <summary>
		/// 再生中かどうか
		/// </summary>
		/// <returns>再生済みか true- 現在再生中</returns>
        public bool IsPlay( )
        {
            // False before the prefab has loaded, or when it has no Animation in its children.
            return this.m_anim != null && this.m_anim.isPlaying;
        }
    }
}
