/*
 * Drives a tank's visual movement effects from one component. Init builds a MoveBase subclass for
 * each requested MOVE_TYPE and keeps it only if its own Init finds the material, wheels or
 * animation it needs on this hierarchy. A speed call such as MOVE or FORWORD stores the speed on
 * each effect and creates its per-frame enumerator if none is running. Update then steps every
 * enumerator by hand each frame. STOP drops the enumerators and DELETE releases the effects and
 * destroys the GameObject. Init must run before any speed call, because until then the list is
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class TankMove : MonoBehaviour {
#region PARAM
    public enum MOVE_TYPE {
        ct = 0x0,
        wh,
        oh,

        none,
    }

#endregion
#region LOCAL_VALUE
    private Transform __transform;
    private List<MOVE_TYPE> MoveTypes;
    /// <summary>
    /// Holds only effects whose Init succeeded, so later loops need no further checks.
    /// </summary>
    private List<MoveBase> moves = new List<MoveBase>();
#endregion
#region PROPERTY
    private Transform m_transform {
        get {
            if (null == __transform) {
                __transform = transform;
            }
            return __transform;
        }
    }
#endregion

    /// <summary>
    /// The enumerators are stepped here instead of being passed to StartCoroutine. Setting an
    /// updater to null therefore pauses that effect at once.
    /// </summary>
    private void Update() {
        if(null != moves) {
            foreach(MoveBase move in moves) {
                if(null != move.updater) {
                    move.updater.MoveNext();
                }
            }
        }
    }

    public void Init() {
        // With no argument, the track-texture and wheel effects are built and no animation effect
        // is.
        List<MOVE_TYPE> insert_MoveType = new List<MOVE_TYPE>(){ MOVE_TYPE.ct, MOVE_TYPE.wh };
        Init(insert_MoveType);
    }

    public void Init( List<MOVE_TYPE> MoveTypes ) {
        // Clearing first lets Init be called again without doubling the effects.
        moves.Clear();
        MoveBase m = null;
        foreach(MOVE_TYPE type in MoveTypes) {
            switch(type) {
            case MOVE_TYPE.ct	:       m = new Ct_Move();	break;
            case MOVE_TYPE.wh	:       m = new Wh_Move();	break;
            case MOVE_TYPE.oh	:       m = new Oh_Move();	break;
            }
            // An effect whose Init fails, for example because no wheel transforms exist, is
            // dropped and never updated.
            if(null != m && m.Init(m_transform)) {
                moves.Add(m);
            }
        }
    }

    /// <summary>
    /// The first speed call after Init or STOP creates each enumerator. Later calls only change the
    /// speed the running enumerators read every frame.
    /// </summary>
    public void MOVE(float s) {
        foreach(MoveBase move in moves) {
            move.SetSpeed(s);
        }
    }

    public void FORWORD(float s = 1f) {
        foreach(MoveBase move in moves) {
            move.SetSpeed(s);
        }
    }

    public void BACK(float s = -1f) {
        foreach(MoveBase move in moves) {
            move.SetSpeed(s);
        }
    }

    /// <summary>
    /// Only the enumerators are cleared. Stored speeds and scroll positions stay, so the next speed
    /// call resumes from the current offset.
    /// </summary>
    public void STOP(float s = 0f) {
        foreach(MoveBase move in moves) {
            move.Stop();
        }
    }

    /// <summary>
    /// Each effect releases what it holds, then the whole GameObject, this component included, is
    /// destroyed.
    /// </summary>
    public void DELETE() {
        foreach(MoveBase move in moves) {
            move.Delete();
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// The base Init returns false, so only subclasses that override Init can ever be kept. speed
    /// starts at 1 until a speed call replaces it.
    /// </summary>
    private class MoveBase {
        public System.Collections.IEnumerator updater;
        public float speed = 1f;
        public virtual bool Init(Transform transform) {
            return false;
        }
        public virtual void Delete() {
        }
        public virtual void Stop() {
            updater = null;
        }
        /// <summary>
        /// SetMove creates the enumerator before the speed is stored. This is harmless because the
        /// enumerator does not run until the next Update.
        /// </summary>
        public void SetSpeed(float s = 0f) {
            if(null == updater) {
                SetMove();
            }
            speed = s;
        }
        protected virtual void SetMove() {
        }
    }

    private class Ct_Move : MoveBase {
        private string KEY_CODE = "_ct_a";
        private Material _material;
        private float uv;
        private float boder;
        private int textureHeight;
        private Transform m_transform;

        /// <summary>
        /// Searches the first Renderer under the transform for a material whose name contains
        /// KEY_CODE and caches it. Renderer.materials returns per-renderer instances, which is why
        /// Delete destroys this material.
        /// </summary>
        public Material m_material {
            get {
                if(null == _material && null != m_transform) {
                    Renderer MESH = m_transform.GetComponentInChildren<Renderer>();
                    if(null != MESH) {
                        Material[] ms = MESH.materials;
                        foreach(Material m in ms) {
                            if(m.name.Contains(KEY_CODE)) {
                                _material = m;
                                break;
                            }
                        }
                    }
                }
                return _material;
            }
        }
        /// <summary>
        /// boder is half the texture height in texels, for example 128 for a 256-texel texture.
        /// </summary>
        public override bool Init(Transform transform) {
            m_transform = transform;
            if(null != m_material) {
                textureHeight = m_material.mainTexture.height;
                boder = textureHeight / 2f;
                return true;
            }
            return false;
        }
        public override void Delete() {
            if(null != _material) {
                Destroy(_material);
            }
            _material = null;
            m_transform = null;
        }

        protected override void SetMove() {
            updater = Move();
        }
        /// <summary>
        /// uv moves by speed texels per frame and wraps between -boder and +boder. For example,
        /// with a height of 256 and speed 1, uv falls from 0 to -129, jumps to 128 and falls again.
        /// The offset therefore stays between -0.5 and 0.5 of the texture. A negative speed scrolls
        /// the other way.
        /// </summary>
        System.Collections.IEnumerator Move() {
            while(true) {
                uv -= speed;
                if(boder < uv) {
                    uv = -boder;
                }
                else if(-boder > uv) {
                    uv = boder;
                }
                Vector2 offset = new Vector2(0, uv/textureHeight);
                _material.SetTextureOffset("_MainTex", offset);
                yield return null;
            }
        }
    }

    private class Wh_Move : MoveBase {
        string KEY_CODE = "_wh0";
        private List<Transform> __wheels;
        private Transform m_transform;
        private int wheelLength;

        /// <summary>
        /// Rebuilds the list whenever it is null or empty. It gathers every transform under the
        /// root, the root included, whose name contains KEY_CODE.
        /// </summary>
        public List<Transform> m_wheels {
            get {
                if(null == __wheels || 0 >= __wheels.Count) {
                    if(null != m_transform) {
                        __wheels = new List<Transform>();
                        Transform[] ts = m_transform.GetComponentsInChildren<Transform>();
                        foreach(Transform t in ts) {
                            if(t.name.Contains(KEY_CODE)) {
                                __wheels.Add(t);
                            }
                        }
                    }
                }
                return __wheels;
            }
        }
        /// <summary>
        /// The wheel count is cached once here, so wheels added to the hierarchy later are not
        /// rotated.
        /// </summary>
        public override bool Init(Transform transform) {
            m_transform = transform;
            wheelLength = m_wheels.Count;
            if(0 < wheelLength) {
                return true;
            }
            else {
                Delete();
                return false;
            }
        }
        public override void Delete() {
            m_wheels.Clear();
            __wheels = null;
            m_transform = null;

            updater = null;
        }

        protected override void SetMove() {
            updater = Move();
        }
        /// <summary>
        /// Every frame, each wheel turns speed degrees about its local X axis.
        /// </summary>
        System.Collections.IEnumerator Move() {
            while(true) {
                for(int i=0;i<wheelLength;i++) {
                    m_wheels[i].Rotate( speed, 0, 0);
                }
                yield return true;
            }
        }
    }

    private class Oh_Move : MoveBase {
        private Animation __animation;
        private float m_speed;
        private Transform m_transform;

        /// <summary>
        /// Looks for an Animation only on the given transform itself, not on its children.
        /// </summary>
        public Animation m_animation {
            get {
                if(null == __animation && null != m_transform) {
                    __animation = m_transform.GetComponent<Animation>();
                }
                return __animation;
            }
        }
        /// <summary>
        /// Only the first animation state is checked. It is kept if that clip is longer than 0.5
        /// seconds. Otherwise, or when there is no Animation, the effect clears itself and reports
        /// failure.
        /// </summary>
        public override bool Init(Transform transform) {
            m_transform = transform;
            if(null != m_animation) {
                foreach(AnimationState ac in m_animation) {
                    if(0.5f < m_animation[ac.name].length) {
                        return true;
                    }
                    else {
                        break;
                    }
                }
            }
            Delete();
            return false;
        }
        public override void Delete() {
            __animation = null;
            m_transform = null;

            updater = null;
        }

        protected override void SetMove() {
            updater = Move();
        }
        /// <summary>
        /// Work is done only when speed changes from the last applied value. m_speed starts at 0,
        /// so a speed of 0 never restarts the animation. The new speed goes to the first state
        /// only, then Play starts the default clip. A negative speed plays it backwards.
        /// </summary>
        System.Collections.IEnumerator Move() {
            while(true) {
                if(speed != m_speed) {
                    __animation.Stop();
                    m_speed = speed;
                    foreach(AnimationState ac in m_animation) {
                        m_animation[ac.name].speed = speed;
                        m_animation.Play();
                        break;
                    }
                }
                yield return true;
            }
        }
    }
}
