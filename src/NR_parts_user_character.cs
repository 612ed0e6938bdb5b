/*
 * Holds one user's character record in memory: ids, appearance values, equipped item ids, a helper
 * skill JSON string and a set of voice ids. Every value sits in a private encoded field and is
 * decoded each time it is read. initialize fills the fields from a dictionary, one key at a time,
 * through the base class's _parse. getCombinationData reads the decoded values back and joins them
 * into one comma-separated line. Numbers are stored XORed with a per-field constant,
 * bitwise-complemented, or both, and strings are stored as Base64 of their UTF-8 bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The public properties are get-only and the private m_ setters are called only from initialize,
/// so after construction initialize is the only member shown here that changes the record.
/// </summary>
[System.Serializable]
public class NR_parts_user_character : NR_Base_parts
{
    #region SERIALIZE_DATA

    /// <summary>
    /// Holds user_character_id as constant ^ ~value, so the raw value never sits in the field. The
    /// getter undoes this because ~(k ^ (k ^ ~v)) = ~~v = v.
    /// </summary>
    private long enc_user_character_id ;
    /// <summary>
    /// Code in this class reads and writes through m_ properties rather than the enc_ field, so the
    /// encoding stays in one place. Assigning enc_ directly would store a value that no longer
    /// decodes to what was meant.
    /// </summary>
    private long m_user_character_id {
        get
        {
            return ~(1851025602L^ enc_user_character_id);
        }
        set
        {
            enc_user_character_id = 1851025602L^~value;
        }
    }
    // Properties
    public long user_character_id  { get { return m_user_character_id; } }

    /// <summary>
    /// Plain XOR scheme: applying the same constant twice gives back the input. A field never set
    /// holds 0, so it reads back as the constant itself.
    /// </summary>
    private long enc_user_id ;
    private long m_user_id {
        get
        {
            return -1680212968L^ enc_user_id;
        }
        set
        {
            enc_user_id = -1680212968L^value;
        }
    }
    // Properties
    public long user_id  { get { return m_user_id; } }

    /// <summary>
    /// Uses the same complement-plus-XOR scheme as user_character_id, with its own constant.
    /// </summary>
    private long enc_helper_user_id ;
    private long m_helper_user_id {
        get
        {
            return ~(-1922986455L^ enc_helper_user_id);
        }
        set
        {
            enc_helper_user_id = -1922986455L^~value;
        }
    }
    // Properties
    public long helper_user_id  { get { return m_helper_user_id; } }

    /// <summary>
    /// Stores the name as Base64 of its UTF-8 bytes. UTF-8 covers every character, so any non-null
    /// string round-trips exactly, and null stays null both ways.
    /// </summary>
    private string enc_name ;
    private string m_name {
        get
        {
            // Only the setter below writes enc_name, so FromBase64String here always receives text
            // that ToBase64String produced.
            return enc_name != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String( enc_name)) : null;
        }
        set
        {
            enc_name = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
        }
    }
    // Properties
    public string name  { get { return m_name; } }

    /// <summary>
    /// int field using XOR alone, the same round trip as user_id but on 32 bits.
    /// </summary>
    private int enc_character_class ;
    private int m_character_class {
        get
        {
            return 1882183254^ enc_character_class;
        }
        set
        {
            enc_character_class = 1882183254^value;
        }
    }
    // Properties
    public int character_class  { get { return m_character_class; } }

    /// <summary>
    /// Complement only. A field never set holds 0 and reads back as -1, because ~0 = -1.
    /// </summary>
    private int enc_gender ;
    private int m_gender {
        get
        {
            return ~enc_gender;
        }
        set
        {
            enc_gender = ~value;
        }
    }
    // Properties
    public int gender  { get { return m_gender; } }

    /// <summary>
    /// Same complement-only scheme as gender, so an unset body also reads as -1.
    /// </summary>
    private int enc_body ;
    private int m_body {
        get
        {
            return ~enc_body;
        }
        set
        {
            enc_body = ~value;
        }
    }
    // Properties
    public int body  { get { return m_body; } }

    /// <summary>
    /// Combined scheme, as for user_character_id: stored as k ^ ~v and decoded as ~(k ^ stored).
    /// </summary>
    private int enc_body_color ;
    private int m_body_color {
        get
        {
            return ~(2002472180^ enc_body_color);
        }
        set
        {
            enc_body_color = 2002472180^~value;
        }
    }
    // Properties
    public int body_color  { get { return m_body_color; } }

    /// <summary>
    /// Same combined scheme as body_color, with a different constant.
    /// </summary>
    private int enc_face ;
    private int m_face {
        get
        {
            return ~(-1755422444^ enc_face);
        }
        set
        {
            enc_face = -1755422444^~value;
        }
    }
    // Properties
    public int face  { get { return m_face; } }

    /// <summary>
    /// Same combined scheme again, with its own constant.
    /// </summary>
    private int enc_hair ;
    private int m_hair {
        get
        {
            return ~(247623088^ enc_hair);
        }
        set
        {
            enc_hair = 247623088^~value;
        }
    }
    // Properties
    public int hair  { get { return m_hair; } }

    /// <summary>
    /// Base64-of-UTF-8 storage, identical to name; null passes through unchanged.
    /// </summary>
    private string enc_hair_color ;
    private string m_hair_color {
        get
        {
            return enc_hair_color != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String( enc_hair_color)) : null;
        }
        set
        {
            enc_hair_color = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
        }
    }
    // Properties
    public string hair_color  { get { return m_hair_color; } }

    /// <summary>
    /// The initializer equals the XOR constant, so before initialize runs the slot decodes to k ^ k
    /// = 0.
    /// </summary>
    private long enc_user_weapon_id_1  = -1091457207L;
    private long m_user_weapon_id_1 {
        get
        {
            return -1091457207L^ enc_user_weapon_id_1;
        }
        set
        {
            enc_user_weapon_id_1 = -1091457207L^value;
        }
    }
    // Properties
    public long user_weapon_id_1  { get { return m_user_weapon_id_1; } }

    /// <summary>
    /// -1 is the complement of 0, so this slot decodes to 0 until set.
    /// </summary>
    private long enc_user_weapon_id_2  = -1L;
    private long m_user_weapon_id_2 {
        get
        {
            return ~enc_user_weapon_id_2;
        }
        set
        {
            enc_user_weapon_id_2 = ~value;
        }
    }
    // Properties
    public long user_weapon_id_2  { get { return m_user_weapon_id_2; } }

    /// <summary>
    /// 1486643170 and -1486643171 are bitwise complements of each other. Their XOR is -1, and the
    /// outer ~ turns that into 0, so the decoded start value is 0.
    /// </summary>
    private long enc_user_weapon_id_3  = 1486643170L;
    private long m_user_weapon_id_3 {
        get
        {
            return ~(-1486643171L^ enc_user_weapon_id_3);
        }
        set
        {
            enc_user_weapon_id_3 = -1486643171L^~value;
        }
    }
    // Properties
    public long user_weapon_id_3  { get { return m_user_weapon_id_3; } }

    /// <summary>
    /// Complement scheme starting at -1, so the head slot reads 0 until set.
    /// </summary>
    private long enc_user_head_id  = -1L;
    private long m_user_head_id {
        get
        {
            return ~enc_user_head_id;
        }
        set
        {
            enc_user_head_id = ~value;
        }
    }
    // Properties
    public long user_head_id  { get { return m_user_head_id; } }

    /// <summary>
    /// Initializer equals the XOR constant, so the decoded start value is 0.
    /// </summary>
    private long enc_user_upper_body_id  = -1175462186L;
    private long m_user_upper_body_id {
        get
        {
            return -1175462186L^ enc_user_upper_body_id;
        }
        set
        {
            enc_user_upper_body_id = -1175462186L^value;
        }
    }
    // Properties
    public long user_upper_body_id  { get { return m_user_upper_body_id; } }

    /// <summary>
    /// Same pattern: k ^ k = 0 before any assignment.
    /// </summary>
    private long enc_user_hand_id  = 1560612009L;
    private long m_user_hand_id {
        get
        {
            return 1560612009L^ enc_user_hand_id;
        }
        set
        {
            enc_user_hand_id = 1560612009L^value;
        }
    }
    // Properties
    public long user_hand_id  { get { return m_user_hand_id; } }

    /// <summary>
    /// Starts at -1 under the complement scheme, so it reads 0.
    /// </summary>
    private long enc_user_lower_body_id  = -1L;
    private long m_user_lower_body_id {
        get
        {
            return ~enc_user_lower_body_id;
        }
        set
        {
            enc_user_lower_body_id = ~value;
        }
    }
    // Properties
    public long user_lower_body_id  { get { return m_user_lower_body_id; } }

    /// <summary>
    /// Initializer matches the XOR constant, so it decodes to 0.
    /// </summary>
    private long enc_user_foot_id  = 873883211L;
    private long m_user_foot_id {
        get
        {
            return 873883211L^ enc_user_foot_id;
        }
        set
        {
            enc_user_foot_id = 873883211L^value;
        }
    }
    // Properties
    public long user_foot_id  { get { return m_user_foot_id; } }

    /// <summary>
    /// Complement of 0, like the other -1 initializers.
    /// </summary>
    private long enc_user_upper_accessory_id  = -1L;
    private long m_user_upper_accessory_id {
        get
        {
            return ~enc_user_upper_accessory_id;
        }
        set
        {
            enc_user_upper_accessory_id = ~value;
        }
    }
    // Properties
    public long user_upper_accessory_id  { get { return m_user_upper_accessory_id; } }

    /// <summary>
    /// Initializer equals the constant, so it starts decoded as 0.
    /// </summary>
    private long enc_user_lower_accessory_id  = -1425407520L;
    private long m_user_lower_accessory_id {
        get
        {
            return -1425407520L^ enc_user_lower_accessory_id;
        }
        set
        {
            enc_user_lower_accessory_id = -1425407520L^value;
        }
    }
    // Properties
    public long user_lower_accessory_id  { get { return m_user_lower_accessory_id; } }

    /// <summary>
    /// As with user_weapon_id_3, the initializer is the complement of the XOR constant, so ~(k ^
    /// ~k) = ~(-1) = 0. Across the equipment slots, every initializer is chosen so that the slot
    /// reads 0 before initialize.
    /// </summary>
    private long enc_user_face_accessory_id  = 1236510230L;
    private long m_user_face_accessory_id {
        get
        {
            return ~(-1236510231L^ enc_user_face_accessory_id);
        }
        set
        {
            enc_user_face_accessory_id = -1236510231L^~value;
        }
    }
    // Properties
    public long user_face_accessory_id  { get { return m_user_face_accessory_id; } }

    /// <summary>
    /// Last equipment slot, also starting at -1 under the complement scheme, so it reads 0.
    /// </summary>
    private long enc_user_other_id  = -1L;
    private long m_user_other_id {
        get
        {
            return ~enc_user_other_id;
        }
        set
        {
            enc_user_other_id = ~value;
        }
    }
    // Properties
    public long user_other_id  { get { return m_user_other_id; } }

    /// <summary>
    /// Keeps the skill JSON only as encoded text; nothing in this class parses it. The decoded
    /// string goes unchanged into getCombinationData.
    /// </summary>
    private string enc_helper_skill_json ;
    private string m_helper_skill_json {
        get
        {
            return enc_helper_skill_json != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String( enc_helper_skill_json)) : null;
        }
        set
        {
            enc_helper_skill_json = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
        }
    }
    // Properties
    public string helper_skill_json  { get { return m_helper_skill_json; } }

    /// <summary>
    /// Voice ids are strings, unlike the numeric ids above, and use the same Base64-of-UTF-8
    /// storage.
    /// </summary>
    private string enc_attack_hand_voice_id_1 ;
    private string m_attack_hand_voice_id_1 {
        get
        {
            return enc_attack_hand_voice_id_1 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String( enc_attack_hand_voice_id_1)) : null;
        }
        set
        {
            enc_attack_hand_voice_id_1 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
        }
    }
    // Properties
    public string attack_hand_voice_id_1  { get { return m_attack_hand_voice_id_1; } }

    /// <summary>
    /// Second hand-attack voice id, with the same null-preserving encoding.
    /// </summary>
    private string enc_attack_hand_voice_id_2 ;
    private string m_attack_hand_voice_id_2 {
        get
        {
            return enc_attack_hand_voice_id_2 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String( enc_attack_hand_voice_id_2)) : null;
        }
        set
        {
            enc_attack_hand_voice_id_2 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
        }
    }
    // Properties
    public string attack_hand_voice_id_2  { get { return m_attack_hand_voice_id_2; } }

    /// <summary>
    /// The shoot voice pair mirrors the hand pair.
    /// </summary>
    private string enc_attack_shoot_voice_id_1 ;
    private string m_attack_shoot_voice_id_1 {
        get
        {
            return enc_attack_shoot_voice_id_1 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String( enc_attack_shoot_voice_id_1)) : null;
        }
        set
        {
            enc_attack_shoot_voice_id_1 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
        }
    }
    // Properties
    public string attack_shoot_voice_id_1  { get { return m_attack_shoot_voice_id_1; } }

    private string enc_attack_shoot_voice_id_2 ;
    private string m_attack_shoot_voice_id_2 {
        get
        {
            return enc_attack_shoot_voice_id_2 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String( enc_attack_shoot_voice_id_2)) : null;
        }
        set
        {
            enc_attack_shoot_voice_id_2 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
        }
    }
    // Properties
    public string attack_shoot_voice_id_2  { get { return m_attack_shoot_voice_id_2; } }

    /// <summary>
    /// The rice voice pair follows the same storage rule.
    /// </summary>
    private string enc_attack_rice_voice_id_1 ;
    private string m_attack_rice_voice_id_1 {
        get
        {
            return enc_attack_rice_voice_id_1 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String( enc_attack_rice_voice_id_1)) : null;
        }
        set
        {
            enc_attack_rice_voice_id_1 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
        }
    }
    // Properties
    public string attack_rice_voice_id_1  { get { return m_attack_rice_voice_id_1; } }

    private string enc_attack_rice_voice_id_2 ;
    private string m_attack_rice_voice_id_2 {
        get
        {
            return enc_attack_rice_voice_id_2 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String( enc_attack_rice_voice_id_2)) : null;
        }
        set
        {
            enc_attack_rice_voice_id_2 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
        }
    }
    // Properties
    public string attack_rice_voice_id_2  { get { return m_attack_rice_voice_id_2; } }

    /// <summary>
    /// Skill voice ids, encoded like the other voice strings.
    /// </summary>
    private string enc_skill_voice_id_1 ;
    private string m_skill_voice_id_1 {
        get
        {
            return enc_skill_voice_id_1 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String( enc_skill_voice_id_1)) : null;
        }
        set
        {
            enc_skill_voice_id_1 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
        }
    }
    // Properties
    public string skill_voice_id_1  { get { return m_skill_voice_id_1; } }

    private string enc_skill_voice_id_2 ;
    private string m_skill_voice_id_2 {
        get
        {
            return enc_skill_voice_id_2 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String( enc_skill_voice_id_2)) : null;
        }
        set
        {
            enc_skill_voice_id_2 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
        }
    }
    // Properties
    public string skill_voice_id_2  { get { return m_skill_voice_id_2; } }

    /// <summary>
    /// Damage voice ids, with the same null-in, null-out behaviour.
    /// </summary>
    private string enc_damage_voice_id_1 ;
    private string m_damage_voice_id_1 {
        get
        {
            return enc_damage_voice_id_1 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String( enc_damage_voice_id_1)) : null;
        }
        set
        {
            enc_damage_voice_id_1 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
        }
    }
    // Properties
    public string damage_voice_id_1  { get { return m_damage_voice_id_1; } }

    private string enc_damage_voice_id_2 ;
    private string m_damage_voice_id_2 {
        get
        {
            return enc_damage_voice_id_2 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String( enc_damage_voice_id_2)) : null;
        }
        set
        {
            enc_damage_voice_id_2 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
        }
    }
    // Properties
    public string damage_voice_id_2  { get { return m_damage_voice_id_2; } }

    /// <summary>
    /// Lose voice pair.
    /// </summary>
    private string enc_lose_voice_id_1 ;
    private string m_lose_voice_id_1 {
        get
        {
            return enc_lose_voice_id_1 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String( enc_lose_voice_id_1)) : null;
        }
        set
        {
            enc_lose_voice_id_1 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
        }
    }
    // Properties
    public string lose_voice_id_1  { get { return m_lose_voice_id_1; } }

    private string enc_lose_voice_id_2 ;
    private string m_lose_voice_id_2 {
        get
        {
            return enc_lose_voice_id_2 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String( enc_lose_voice_id_2)) : null;
        }
        set
        {
            enc_lose_voice_id_2 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
        }
    }
    // Properties
    public string lose_voice_id_2  { get { return m_lose_voice_id_2; } }

    /// <summary>
    /// Win voice pair.
    /// </summary>
    private string enc_win_voice_id_1 ;
    private string m_win_voice_id_1 {
        get
        {
            return enc_win_voice_id_1 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String( enc_win_voice_id_1)) : null;
        }
        set
        {
            enc_win_voice_id_1 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
        }
    }
    // Properties
    public string win_voice_id_1  { get { return m_win_voice_id_1; } }

    private string enc_win_voice_id_2 ;
    private string m_win_voice_id_2 {
        get
        {
            return enc_win_voice_id_2 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String( enc_win_voice_id_2)) : null;
        }
        set
        {
            enc_win_voice_id_2 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
        }
    }
    // Properties
    public string win_voice_id_2  { get { return m_win_voice_id_2; } }

    /// <summary>
    /// The single level-up voice id ends the list of serialized fields.
    /// </summary>
    private string enc_level_up_voice_id ;
    private string m_level_up_voice_id {
        get
        {
            return enc_level_up_voice_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String( enc_level_up_voice_id)) : null;
        }
        set
        {
            enc_level_up_voice_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
        }
    }
    // Properties
    public string level_up_voice_id  { get { return m_level_up_voice_id; } }



    #endregion //SERIALIZE_DATA

    // Convert from Dictionary to SerializeFields
    public override bool initialize(Dictionary<object, object> i_Data)
    {
        // A null dictionary fails at once, before any field is touched, so the record keeps its
        // previous values.
        if (i_Data == null)
        {
            return false;
        }

        // SerializeFieldsのパース処理
        long local_user_character_id = m_user_character_id;
		// Each local is seeded with the current decoded value before _parse gets it by ref. If
		// _parse succeeds without writing, the old value is stored back unchanged. The steps run
		// in a fixed order and return at the first failure, so a failure partway through leaves
		// the earlier fields updated and the later ones as they were.
		if (!_parse(ref local_user_character_id, i_Data, "user_character_id"))
        {
            return false;
        }
        // Writing through m_user_character_id re-encodes the parsed number. Assigning
        // enc_user_character_id directly would skip the complement-and-XOR step.
        m_user_character_id = local_user_character_id;

        long local_user_id = m_user_id;
		if (!_parse(ref local_user_id, i_Data, "user_id"))
        {
            return false;
        }
        m_user_id = local_user_id;

        long local_helper_user_id = m_helper_user_id;
		if (!_parse(ref local_helper_user_id, i_Data, "helper_user_id"))
        {
            return false;
        }
        m_helper_user_id = local_helper_user_id;

        string local_name = m_name;
		// The string fields pass a fourth argument to _parse. Name and hair_color pass true, while
		// helper_skill_json and every voice id below pass false.
		if (!_parse(ref local_name, i_Data, "name", true))
        {
            return false;
        }
        m_name = local_name;

        int local_character_class = m_character_class;
		// The int fields go through the int overload of _parse, and the long ids above go through
		// the long overload.
		if (!_parse(ref local_character_class, i_Data, "character_class"))
        {
            return false;
        }
        m_character_class = local_character_class;

        int local_gender = m_gender;
		if (!_parse(ref local_gender, i_Data, "gender"))
        {
            return false;
        }
        m_gender = local_gender;

        int local_body = m_body;
		if (!_parse(ref local_body, i_Data, "body"))
        {
            return false;
        }
        m_body = local_body;

        int local_body_color = m_body_color;
		if (!_parse(ref local_body_color, i_Data, "body_color"))
        {
            return false;
        }
        m_body_color = local_body_color;

        int local_face = m_face;
		if (!_parse(ref local_face, i_Data, "face"))
        {
            return false;
        }
        m_face = local_face;

        int local_hair = m_hair;
		if (!_parse(ref local_hair, i_Data, "hair"))
        {
            return false;
        }
        m_hair = local_hair;

        string local_hair_color = m_hair_color;
		if (!_parse(ref local_hair_color, i_Data, "hair_color", true))
        {
            return false;
        }
        m_hair_color = local_hair_color;

        long local_user_weapon_id_1 = m_user_weapon_id_1;
		// Equipment ids begin from their initializers, which decode to 0. A slot left unwritten by
		// a successful _parse therefore stays 0 on the first call.
		if (!_parse(ref local_user_weapon_id_1, i_Data, "user_weapon_id_1"))
        {
            return false;
        }
        m_user_weapon_id_1 = local_user_weapon_id_1;

        long local_user_weapon_id_2 = m_user_weapon_id_2;
		if (!_parse(ref local_user_weapon_id_2, i_Data, "user_weapon_id_2"))
        {
            return false;
        }
        m_user_weapon_id_2 = local_user_weapon_id_2;

        long local_user_weapon_id_3 = m_user_weapon_id_3;
		if (!_parse(ref local_user_weapon_id_3, i_Data, "user_weapon_id_3"))
        {
            return false;
        }
        m_user_weapon_id_3 = local_user_weapon_id_3;

        long local_user_head_id = m_user_head_id;
		if (!_parse(ref local_user_head_id, i_Data, "user_head_id"))
        {
            return false;
        }
        m_user_head_id = local_user_head_id;

        long local_user_upper_body_id = m_user_upper_body_id;
		if (!_parse(ref local_user_upper_body_id, i_Data, "user_upper_body_id"))
        {
            return false;
        }
        m_user_upper_body_id = local_user_upper_body_id;

        long local_user_hand_id = m_user_hand_id;
		if (!_parse(ref local_user_hand_id, i_Data, "user_hand_id"))
        {
            return false;
        }
        m_user_hand_id = local_user_hand_id;

        long local_user_lower_body_id = m_user_lower_body_id;
		if (!_parse(ref local_user_lower_body_id, i_Data, "user_lower_body_id"))
        {
            return false;
        }
        m_user_lower_body_id = local_user_lower_body_id;

        long local_user_foot_id = m_user_foot_id;
		if (!_parse(ref local_user_foot_id, i_Data, "user_foot_id"))
        {
            return false;
        }
        m_user_foot_id = local_user_foot_id;

        long local_user_upper_accessory_id = m_user_upper_accessory_id;
		if (!_parse(ref local_user_upper_accessory_id, i_Data, "user_upper_accessory_id"))
        {
            return false;
        }
        m_user_upper_accessory_id = local_user_upper_accessory_id;

        long local_user_lower_accessory_id = m_user_lower_accessory_id;
		if (!_parse(ref local_user_lower_accessory_id, i_Data, "user_lower_accessory_id"))
        {
            return false;
        }
        m_user_lower_accessory_id = local_user_lower_accessory_id;

        long local_user_face_accessory_id = m_user_face_accessory_id;
		if (!_parse(ref local_user_face_accessory_id, i_Data, "user_face_accessory_id"))
        {
            return false;
        }
        m_user_face_accessory_id = local_user_face_accessory_id;

        long local_user_other_id = m_user_other_id;
		if (!_parse(ref local_user_other_id, i_Data, "user_other_id"))
        {
            return false;
        }
        m_user_other_id = local_user_other_id;

        string local_helper_skill_json = m_helper_skill_json;
		// From here on, every string field passes false as the fourth argument, unlike name and
		// hair_color.
		if (!_parse(ref local_helper_skill_json, i_Data, "helper_skill_json", false))
        {
            return false;
        }
        m_helper_skill_json = local_helper_skill_json;

        string local_attack_hand_voice_id_1 = m_attack_hand_voice_id_1;
		if (!_parse(ref local_attack_hand_voice_id_1, i_Data, "attack_hand_voice_id_1", false))
        {
            return false;
        }
        m_attack_hand_voice_id_1 = local_attack_hand_voice_id_1;

        string local_attack_hand_voice_id_2 = m_attack_hand_voice_id_2;
		if (!_parse(ref local_attack_hand_voice_id_2, i_Data, "attack_hand_voice_id_2", false))
        {
            return false;
        }
        m_attack_hand_voice_id_2 = local_attack_hand_voice_id_2;

        string local_attack_shoot_voice_id_1 = m_attack_shoot_voice_id_1;
		if (!_parse(ref local_attack_shoot_voice_id_1, i_Data, "attack_shoot_voice_id_1", false))
        {
            return false;
        }
        m_attack_shoot_voice_id_1 = local_attack_shoot_voice_id_1;

        string local_attack_shoot_voice_id_2 = m_attack_shoot_voice_id_2;
		if (!_parse(ref local_attack_shoot_voice_id_2, i_Data, "attack_shoot_voice_id_2", false))
        {
            return false;
        }
        m_attack_shoot_voice_id_2 = local_attack_shoot_voice_id_2;

        string local_attack_rice_voice_id_1 = m_attack_rice_voice_id_1;
		if (!_parse(ref local_attack_rice_voice_id_1, i_Data, "attack_rice_voice_id_1", false))
        {
            return false;
        }
        m_attack_rice_voice_id_1 = local_attack_rice_voice_id_1;

        string local_attack_rice_voice_id_2 = m_attack_rice_voice_id_2;
		if (!_parse(ref local_attack_rice_voice_id_2, i_Data, "attack_rice_voice_id_2", false))
        {
            return false;
        }
        m_attack_rice_voice_id_2 = local_attack_rice_voice_id_2;

        string local_skill_voice_id_1 = m_skill_voice_id_1;
		if (!_parse(ref local_skill_voice_id_1, i_Data, "skill_voice_id_1", false))
        {
            return false;
        }
        m_skill_voice_id_1 = local_skill_voice_id_1;

        string local_skill_voice_id_2 = m_skill_voice_id_2;
		if (!_parse(ref local_skill_voice_id_2, i_Data, "skill_voice_id_2", false))
        {
            return false;
        }
        m_skill_voice_id_2 = local_skill_voice_id_2;

        string local_damage_voice_id_1 = m_damage_voice_id_1;
		if (!_parse(ref local_damage_voice_id_1, i_Data, "damage_voice_id_1", false))
        {
            return false;
        }
        m_damage_voice_id_1 = local_damage_voice_id_1;

        string local_damage_voice_id_2 = m_damage_voice_id_2;
		if (!_parse(ref local_damage_voice_id_2, i_Data, "damage_voice_id_2", false))
        {
            return false;
        }
        m_damage_voice_id_2 = local_damage_voice_id_2;

        string local_lose_voice_id_1 = m_lose_voice_id_1;
		if (!_parse(ref local_lose_voice_id_1, i_Data, "lose_voice_id_1", false))
        {
            return false;
        }
        m_lose_voice_id_1 = local_lose_voice_id_1;

        string local_lose_voice_id_2 = m_lose_voice_id_2;
		if (!_parse(ref local_lose_voice_id_2, i_Data, "lose_voice_id_2", false))
        {
            return false;
        }
        m_lose_voice_id_2 = local_lose_voice_id_2;

        string local_win_voice_id_1 = m_win_voice_id_1;
		if (!_parse(ref local_win_voice_id_1, i_Data, "win_voice_id_1", false))
        {
            return false;
        }
        m_win_voice_id_1 = local_win_voice_id_1;

        string local_win_voice_id_2 = m_win_voice_id_2;
		if (!_parse(ref local_win_voice_id_2, i_Data, "win_voice_id_2", false))
        {
            return false;
        }
        m_win_voice_id_2 = local_win_voice_id_2;

        string local_level_up_voice_id = m_level_up_voice_id;
		if (!_parse(ref local_level_up_voice_id, i_Data, "level_up_voice_id", false))
        {
            return false;
        }
        m_level_up_voice_id = local_level_up_voice_id;

        // True is returned only when all 39 keys have passed _parse in turn.
        return true;
    }

	// Combination Data
	public string getCombinationData()
	{
		// Builds one record line from the decoded public getters: 39 values joined by 38 commas
		// and ended with ';'. For example, an unset gender shows as -1 and an unset equipment slot
		// as 0.
		StringBuilder sb = new StringBuilder();
		// The order here is the same as the field order above. String concatenation turns a null
		// name, JSON or voice id into an empty string between its commas.
		sb.Append(user_character_id + "," + user_id + "," + helper_user_id + "," + name + "," + character_class + "," + gender + "," + body + "," + body_color + "," + face + "," + hair + "," + hair_color + "," + user_weapon_id_1 + "," + user_weapon_id_2 + "," + user_weapon_id_3 + "," + user_head_id + "," + user_upper_body_id + "," + user_hand_id + "," + user_lower_body_id + "," + user_foot_id + "," + user_upper_accessory_id + "," + user_lower_accessory_id + "," + user_face_accessory_id + "," + user_other_id + "," + helper_skill_json + "," + attack_hand_voice_id_1 + "," + attack_hand_voice_id_2 + "," + attack_shoot_voice_id_1 + "," + attack_shoot_voice_id_2 + "," + attack_rice_voice_id_1 + "," + attack_rice_voice_id_2 + "," + skill_voice_id_1 + "," + skill_voice_id_2 + "," + damage_voice_id_1 + "," + damage_voice_id_2 + "," + lose_voice_id_1 + "," + lose_voice_id_2 + "," + win_voice_id_1 + "," + win_voice_id_2 + "," + level_up_voice_id + ";");
		return sb.ToString();
	}
}
