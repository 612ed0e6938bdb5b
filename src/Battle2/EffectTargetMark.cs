/*
 * Builds a lock-on marker by instantiating the LockOn prefab under a new empty parent GameObject
 * that starts inactive. ShowUp activates it and restarts the child's animation, Hide deactivates
 * it, and Dispose destroys it. Each Update call copies m_x and m_y into the parent's local
 * position.
 */
using UnityEngine;

namespace Battle2
{
	/// <summary>
	/// 対象を追尾する赤色エフェクト
	/// </summary>
    public class EffectTargetMark
    {
        /*==========================================================================*/
        /* PUBLIC                                                                   */
		/*==========================================================================*/
		public GameObject   m_gobj;

        /// <summary>
        /// Position applied by Update, with z always 0.
        /// </summary>
        public float        m_x;
        public float        m_y;

        private EffectTargetMark()
        {
        }

        /*==========================================================================*/
        /* PUBLIC                                                                   */
        /*==========================================================================*/
        static public EffectTargetMark   Create( )
        {
            EffectTargetMark eff = new EffectTargetMark( );
            eff.Init();

            return eff;
        }

        private void    Init() 
        {
            LoadInstance();
        }

        private void    LoadInstance() 
        {
			GameObject child = (GameObject)GameObject.Instantiate( Resources.Load("0710_BattleEffect2D/LockOn"), Vector3.zero, Quaternion.identity );
            this.m_gobj = new GameObject( "LockOn Mark (parent)" );

			// Zeroing the child's local position and rotation leaves the parent's transform alone
			// to decide where the mark appears.
			child.transform.parent = this.m_gobj.transform;
			child.transform.localPosition = Vector3.zero;
			child.transform.localRotation = Quaternion.identity;
			// The mark starts hidden until ShowUp.
			this.m_gobj.SetActive( false );

        }

        /// <summary>
        /// エフェクト表示
        /// </summary>
        public void ShowUp()
        {
            if (this.m_gobj == null) { return; }
			this.m_gobj.SetActive(true);
			// Stop before Play rewinds the animation, so each ShowUp starts it from the beginning
			// even if it was still running.
			this.m_gobj.transform.GetChild(0).animation.Stop();
			this.m_gobj.transform.GetChild(0).animation.Play();
        }

        /// <summary>
        /// エフェクト非表示
        /// </summary>
        public void Hide()
        {
            if (this.m_gobj == null)
            {
                return;
            }
            this.m_gobj.SetActive(false);
        }

        /// <summary>
        /// エフェクト削除
        /// </summary>
        public void Dispose()
        {
            if (this.m_gobj == null)
            {
                return;
            }
            // Destroys the object and its child, then drops the reference. Update throws after this.
            GameObject.Destroy( this.m_gobj );
            this.m_gobj = null;
        }

		/// <summary>
		/// 表示位置の更新
		/// </summary>
        public void Update()
        {
            this.m_gobj.transform.localPosition = new Vector3(this.m_x, this.m_y, 0f );
        }

    }
}
