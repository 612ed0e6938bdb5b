/*
 * Animates materials according to their names. Init checks each material name for the UV_TYPE
 * names in declaration order, and the first one found picks the UvBase subclass. That subclass
 * reads its settings from the underscore-separated parts of the name and is kept only if its Init
 * succeeds. PLAY creates each kept effect's enumerator and Update steps them once per frame.
 * DELETE releases the effects, destroys the separately passed enemy materials and destroys the
 * GameObject. OnDestroy runs DELETE too, so Init must have supplied the enemy list before this
 * component is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class UVAnimator : MonoBehaviour {
    protected enum UV_TYPE {
        Vscroll = 0x0,
		Uscroll,
		VShake,
		UShake,
		Rotation,
		Color,
    }

    private Transform __transform;
    private List<UV_TYPE> MoveTypes;
    /// <summary>
    /// These materials are destroyed in DELETE. The animated materials in uvs are only released,
    /// not destroyed.
    /// </summary>
    private List<Material> m_enemy_materials;
    private List<UvBase> uvs = new List<UvBase>();

    private Transform m_transform {
        get {
            if (null == __transform) {
                __transform = transform;
            }
            return __transform;
        }
    }

    private void Update() {
        if(null != uvs) {
            foreach(UvBase uv in uvs) {
                if(null != uv.updater) {
                    uv.updater.MoveNext();
                }
            }
        }
    }

    /// <summary>
    /// The first type name found in the material name wins. A name with none of the names is
    /// skipped.
    /// </summary>
    public void Init( List<Material> uv_materials, List<Material> enemy_materials ) {
        m_enemy_materials = enemy_materials;
        uvs.Clear();
        UvBase m = null;
        foreach(Material material in uv_materials) {
            if(material.name.Contains(UV_TYPE.Vscroll.ToString())) {
                m = new UV_Vscroll();
            }
            else if(material.name.Contains(UV_TYPE.Uscroll.ToString())) {
                m = new UV_Uscroll();
            }
            else if(material.name.Contains(UV_TYPE.VShake.ToString())) {
                m = new UV_VShake();
            }
            else if(material.name.Contains(UV_TYPE.UShake.ToString())) {
                m = new UV_VShake();
            }
            else if(material.name.Contains(UV_TYPE.Rotation.ToString())) {
                m = new UV_Rotation();
            }
            else if(material.name.Contains(UV_TYPE.Color.ToString())) {
                m = new UV_Color();
            }
            else {
                continue;
            }
            // VShake, UShake and Rotation materials get classes that do not override Init. The
            // base Init returns false, so those materials are never added or animated.
            if(null != m && m.Init(material)) {
                uvs.Add(m);
            }
        }
    }

    /// <summary>
    /// Destroying the object by any route still runs the per-effect release and destroys the enemy
    /// materials.
    /// </summary>
    void OnDestroy() {
        DELETE();
    }

    /// <summary>
    /// Each call replaces every enumerator with a fresh one, while scroll and fade positions are
    /// kept in fields.
    /// </summary>
    public void PLAY() {
        foreach(UvBase uv in uvs) {
            uv.Play();
        }
    }

    public void DELETE() {
        foreach(UvBase uv in uvs) {
            uv.Delete();
        }
        foreach(Material m in m_enemy_materials) {
            Destroy(m);
        }
        Destroy(gameObject);
    }

    private class UvBase {
        public System.Collections.IEnumerator updater;
        protected Material m_material;
        protected float speed = 1f;
        /// <summary>
        /// Material names are split on this mark. Part 2 holds a speed, and for colour fades parts
        /// 3 and 4 hold the two colours.
        /// </summary>
        protected char SPLIT_MARK = '_';
        public virtual bool Init(Material transform) {
            return false;
        }
        public virtual void Delete() {
            m_material = null;
        }
        public virtual void Stop() {
            updater = null;
        }
        public void SetSpeed(float s = 0f) {
            if(null == updater) {
                Play();
            }
            speed = s;
        }
        public virtual void Play() {
        }
    }

    private class UV_Vscroll : UvBase {
        private float uv;
        private float boder;
        private int textureHeight;
        /// <summary>
        /// The speed part counts frames per half-texture scroll, so speed becomes texels per frame.
        /// For example, a height of 256 and a part of 64 give boder 128 and speed 2, and one full
        /// cycle takes 128 frames. A missing, unparsable or zero part leaves speed at 1.
        /// </summary>
        public override bool Init(Material material) {
            m_material = material;
            if(null != m_material) {
                float tmp_speed = 1f;
                textureHeight = m_material.mainTexture.height;
                boder = textureHeight / 2f;
                string[] split_name = material.name.Split(SPLIT_MARK);
                if( 2 < split_name.Length ) {
                    if(!string.IsNullOrEmpty( split_name[2] ) && float.TryParse( split_name[2], out tmp_speed ) && !tmp_speed.Equals(0f)) {
                        speed = boder / tmp_speed;
                    }
                }
                return true;
            }
            return false;
        }
        public override void Play() {
            updater = PlayAnimaton();
        }
        /// <summary>
        /// Moves the same way as the tank track scroll: uv runs from +boder down to -boder and
        /// wraps, giving an offset between -0.5 and 0.5 of the height.
        /// </summary>
        System.Collections.IEnumerator PlayAnimaton() {
            while(true) {
                uv -= speed;
                if(boder < uv) {
                    uv = -boder;
                }
                else if(-boder > uv) {
                    uv = boder;
                }
                Vector2 offset = new Vector2(0, uv/textureHeight);
                m_material.SetTextureOffset("_MainTex", offset);
                yield return null;
            }
        }
    }

    private class UV_Uscroll : UvBase {
        private float uv;
        private float boder;
        private int textureWidth;
        /// <summary>
        /// Mirrors the vertical scroll, but derives boder and speed from the texture width.
        /// </summary>
        public override bool Init(Material material) {
            m_material = material;
            if(null != m_material) {
                float tmp_speed = 1f;
                textureWidth = m_material.mainTexture.width;
                boder = textureWidth / 2f;
                string[] split_name = material.name.Split(SPLIT_MARK);
                if( 2 < split_name.Length ) {
                    if(!string.IsNullOrEmpty( split_name[2] ) && float.TryParse( split_name[2], out tmp_speed ) && !tmp_speed.Equals(0f)) {
                        speed = boder / tmp_speed;
                    }
                }
                return true;
            }
            return false;
        }
        public override void Play() {
            updater = PlayAnimaton();
        }
        System.Collections.IEnumerator PlayAnimaton() {
            while(true) {
                uv -= speed;
                if(boder < uv) {
                    uv = -boder;
                }
                else if(-boder > uv) {
                    uv = boder;
                }
                // Width drives the speed and wrap, and the offset is applied on the U axis.
                Vector2 offset = new Vector2(uv/textureWidth, 0);
                m_material.SetTextureOffset("_MainTex", offset);
                yield return null;
            }
        }
    }

    private class UV_VShake : UvBase {
    }

    private class UV_UShake : UvBase {
    }

    private class UV_Rotation : UvBase {
    }

    private class UV_Color : UvBase {
        private float uv;
        private float boder;
        private Color myColor = Color.white;
        private Color fromColor = Color.white;
        private Color toColor = Color.white;
        /// <summary>
        /// speed here means seconds per fade. A parsed non-zero part is scaled by 0.1, so a part of
        /// 20 gives a 2-second fade. Both colours stay white unless parts 3 and 4 are given.
        /// </summary>
        public override bool Init(Material material) {
            m_material = material;
            if(null != m_material) {
                string[] split_name = material.name.Split(SPLIT_MARK);
                if( 2 < split_name.Length ) {
                    if(!string.IsNullOrEmpty( split_name[2] ) && float.TryParse( split_name[2], out speed ) && !speed.Equals(0f)) {
                        speed *= 0.1f;
                    }
                }
                if( 3 < split_name.Length ) {
                    if(!string.IsNullOrEmpty( split_name[3] )) {
                        fromColor = GetArbgColor(split_name[3]);
                    }
                }
                if( 4 < split_name.Length ) {
                    if(!string.IsNullOrEmpty( split_name[4] )) {
                        toColor = GetArbgColor(split_name[4]);
                    }
                }
                myColor = m_material.GetColor("_Base");
                return true;
            }
            return false;
        }
        public override void Play() {
            updater = PlayAnimaton();
        }
        /// <summary>
        /// uv goes from 0 to 1 over speed seconds of real time. On reaching 1 it resets and the
        /// colours swap, so the colour swings back and forth. Color.Lerp clamps t, so a last step
        /// slightly above 1 still yields toColor.
        /// </summary>
        System.Collections.IEnumerator PlayAnimaton() {
            while(true) {
                if(1.0 <= uv) {
                    uv = 0;
                    Color temp = fromColor;
                    fromColor = toColor;
                    toColor = temp;
                }
                Color nextcolor = Color.Lerp(fromColor, toColor, uv);
                m_material.SetColor("_Base", nextcolor );
                uv += Time.deltaTime / speed;
                yield return null;
            }
        }

        /// <summary>
        /// Reads 8 hex digits as red, green, blue and alpha pairs in that order. For example,
        /// FF000080 gives red with alpha 128/255. A wrong length, bad hex or null input returns
        /// white.
        /// </summary>
        Color GetArbgColor(string colorCode){
            try{
                if(colorCode.Length != 8){
                    return Color.white;
                }
                byte r = System.Convert.ToByte(System.Convert.ToInt32(colorCode.Substring(0,2),16));
                byte g = System.Convert.ToByte(System.Convert.ToInt32(colorCode.Substring(2,2),16));
                byte b = System.Convert.ToByte(System.Convert.ToInt32(colorCode.Substring(4,2),16));
                byte a = System.Convert.ToByte(System.Convert.ToInt32(colorCode.Substring(6,2),16));
                Color32 color = new Color32(r,g,b,a);
                return color;
            }
            catch(System.Exception){
                return Color.white;
            }
        }
    }
}
