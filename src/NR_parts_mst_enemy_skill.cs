/*
 * Holds one enemy skill record read from a key/value dictionary, and keeps every field disguised
 * in memory: strings as Base64 of their UTF-8 bytes, ints under a bitwise NOT, an XOR with a
 * constant, or both. Each field has three layers: a private *Value property that encodes on set
 * and decodes on get, a private m_ alias that forwards to it, and a public getter with no setter.
 * initialize fills the fields in a fixed key order and stops at the first key _parse rejects.
 * getCombinationData writes the decoded values in that same order as one comma-separated line.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Serializers driven by [Serializable] copy fields, not properties, so a serialized record holds
/// only the Base64 strings and masked ints declared below, never the plain values.
/// </summary>
[Serializable]
public class NR_parts_mst_enemy_skill : NR_Base_parts
{
	/// <summary>
	/// A null field means no value. An empty string stays distinct: it encodes to an empty Base64
	/// string and decodes back to "", not to null.
	/// </summary>
	private string enemySkillIdEncoded;

	private string nameEncoded;

	private string skillEffectIdEncoded;

	private string valEncoded;

	private string durationValEncoded;

	private string descriptionEncoded;

	private string useDescriptionEncoded;

	private string failDescriptionEncoded;

	private string useEffectEncoded;

	private string hitEffectEncoded;

	private string actionSeEncoded;

	private string effectSeEncoded;

	private string modelEncoded;

	/// <summary>
	/// Each int mask in this class starts at a value that decodes to 0. For example ~(-1) is 0, and
	/// 1769122214 ^ 1769122214 is 0, so a fresh record reads 0 in every int field until initialize
	/// sets it.
	/// </summary>
	private int useMaxMasked = -1;

	private int useConditionMasked = 1769122214;

	private int timing1Masked = -1;

	private int timing2Masked = 640836683;

	private int target1Masked = -1;

	private int target2Masked = 1080281324;

	private int target3Masked = -438818327;

	private int durationTypeMasked = 1129795262;

	public NR_parts_mst_enemy_skill()
	{
	}

	/// <summary>
	/// Decodes on every read, so each get builds a new string. A null field returns null before
	/// Convert.FromBase64String is reached, which would throw on null.
	/// </summary>
	private string enemySkillIdValue
	{
		get
		{
			if (this.enemySkillIdEncoded == null)
			{
				return null;
			}
			return Encoding.UTF8.GetString(Convert.FromBase64String(this.enemySkillIdEncoded));
		}
		// Null is stored as null rather than passed to Encoding.UTF8.GetBytes, which throws on a
		// null string.
		set
		{
			if (value == null)
			{
				this.enemySkillIdEncoded = null;
			}
			else
			{
				this.enemySkillIdEncoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
			}
		}
	}

	/// <summary>
	/// Private alias with exactly the same get and set as enemySkillIdValue; each m_ property in
	/// this class follows that pattern for its field.
	/// </summary>
	private string m_enemy_skill_id
	{
		get
		{
			return this.enemySkillIdValue;
		}
		set
		{
			this.enemySkillIdValue = value;
		}
	}

	/// <summary>
	/// Read-only from outside: with no setter here, other code can change the value only by calling
	/// initialize.
	/// </summary>
	public string enemy_skill_id
	{
		get
		{
			return this.enemySkillIdValue;
		}
	}

	private string nameValue
	{
		get
		{
			if (this.nameEncoded == null)
			{
				return null;
			}
			return Encoding.UTF8.GetString(Convert.FromBase64String(this.nameEncoded));
		}
		set
		{
			if (value == null)
			{
				this.nameEncoded = null;
			}
			else
			{
				this.nameEncoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
			}
		}
	}

	private string m_name
	{
		get
		{
			return this.nameValue;
		}
		set
		{
			this.nameValue = value;
		}
	}

	public string name
	{
		get
		{
			return this.nameValue;
		}
	}

	/// <summary>
	/// The field stores the bitwise complement. Setting 5 stores ~5 = -6, and the getter returns
	/// ~(-6) = 5. Because NOT undoes itself, every int value survives the round trip exactly.
	/// </summary>
	private int useMaxValue
	{
		get
		{
			return ~this.useMaxMasked;
		}
		set
		{
			this.useMaxMasked = ~value;
		}
	}

	private int m_use_max
	{
		get
		{
			return this.useMaxValue;
		}
		set
		{
			this.useMaxValue = value;
		}
	}

	public int use_max
	{
		get
		{
			return this.useMaxValue;
		}
	}

	/// <summary>
	/// XOR with the same constant on both sides cancels out. Setting 3 stores 1769122214 ^ 3, and
	/// the getter XORs it again to return 3. A value of 0 stores the constant itself, which is the
	/// field's initial value.
	/// </summary>
	private int useConditionValue
	{
		get
		{
			return 1769122214 ^ this.useConditionMasked;
		}
		set
		{
			this.useConditionMasked = 1769122214 ^ value;
		}
	}

	private int m_use_condition
	{
		get
		{
			return this.useConditionValue;
		}
		set
		{
			this.useConditionValue = value;
		}
	}

	public int use_condition
	{
		get
		{
			return this.useConditionValue;
		}
	}

	/// <summary>
	/// Same complement-only scheme as useMaxValue, so the initial mask of -1 reads as 0.
	/// </summary>
	private int timing1Value
	{
		get
		{
			return ~this.timing1Masked;
		}
		set
		{
			this.timing1Masked = ~value;
		}
	}

	private int m_timing_1
	{
		get
		{
			return this.timing1Value;
		}
		set
		{
			this.timing1Value = value;
		}
	}

	public int timing_1
	{
		get
		{
			return this.timing1Value;
		}
	}

	/// <summary>
	/// Same XOR scheme as useConditionValue but with its own constant; the initial mask 640836683
	/// equals that constant and reads as 0.
	/// </summary>
	private int timing2Value
	{
		get
		{
			return 640836683 ^ this.timing2Masked;
		}
		set
		{
			this.timing2Masked = 640836683 ^ value;
		}
	}

	private int m_timing_2
	{
		get
		{
			return this.timing2Value;
		}
		set
		{
			this.timing2Value = value;
		}
	}

	public int timing_2
	{
		get
		{
			return this.timing2Value;
		}
	}

	/// <summary>
	/// Complement-only, like timing1Value.
	/// </summary>
	private int target1Value
	{
		get
		{
			return ~this.target1Masked;
		}
		set
		{
			this.target1Masked = ~value;
		}
	}

	private int m_target_1
	{
		get
		{
			return this.target1Value;
		}
		set
		{
			this.target1Value = value;
		}
	}

	public int target_1
	{
		get
		{
			return this.target1Value;
		}
	}

	/// <summary>
	/// The setter complements and then XORs; the getter XORs and then complements. Since NOT and
	/// XOR commute, these undo each other. Setting 0 stores -1080281325 ^ -1, which is 1080281324,
	/// the field's initial value.
	/// </summary>
	private int target2Value
	{
		get
		{
			return ~(-1080281325 ^ this.target2Masked);
		}
		set
		{
			this.target2Masked = -1080281325 ^ ~value;
		}
	}

	private int m_target_2
	{
		get
		{
			return this.target2Value;
		}
		set
		{
			this.target2Value = value;
		}
	}

	public int target_2
	{
		get
		{
			return this.target2Value;
		}
	}

	/// <summary>
	/// Same NOT-and-XOR scheme as target2Value. -438818327 is ~438818326, so the initial mask
	/// decodes as ~(438818326 ^ ~438818326) = ~(-1) = 0.
	/// </summary>
	private int target3Value
	{
		get
		{
			return ~(438818326 ^ this.target3Masked);
		}
		set
		{
			this.target3Masked = 438818326 ^ ~value;
		}
	}

	private int m_target_3
	{
		get
		{
			return this.target3Value;
		}
		set
		{
			this.target3Value = value;
		}
	}

	public int target_3
	{
		get
		{
			return this.target3Value;
		}
	}

	/// <summary>
	/// Same Base64 scheme as enemySkillIdValue. initialize reads this key with false as the fourth
	/// _parse argument, unlike enemy_skill_id and name.
	/// </summary>
	private string skillEffectIdValue
	{
		get
		{
			if (this.skillEffectIdEncoded == null)
			{
				return null;
			}
			return Encoding.UTF8.GetString(Convert.FromBase64String(this.skillEffectIdEncoded));
		}
		set
		{
			if (value == null)
			{
				this.skillEffectIdEncoded = null;
			}
			else
			{
				this.skillEffectIdEncoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
			}
		}
	}

	private string m_skill_effect_id
	{
		get
		{
			return this.skillEffectIdValue;
		}
		set
		{
			this.skillEffectIdValue = value;
		}
	}

	public string skill_effect_id
	{
		get
		{
			return this.skillEffectIdValue;
		}
	}

	/// <summary>
	/// val is kept as a string, not as a masked int, so it passes through initialize and
	/// getCombinationData as text.
	/// </summary>
	private string valValue
	{
		get
		{
			if (this.valEncoded == null)
			{
				return null;
			}
			return Encoding.UTF8.GetString(Convert.FromBase64String(this.valEncoded));
		}
		set
		{
			if (value == null)
			{
				this.valEncoded = null;
			}
			else
			{
				this.valEncoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
			}
		}
	}

	private string m_val
	{
		get
		{
			return this.valValue;
		}
		set
		{
			this.valValue = value;
		}
	}

	public string val
	{
		get
		{
			return this.valValue;
		}
	}

	/// <summary>
	/// NOT-and-XOR scheme again. With value 0 the setter stores -1129795263 ^ -1 = 1129795262,
	/// which matches the initial mask.
	/// </summary>
	private int durationTypeValue
	{
		get
		{
			return ~(-1129795263 ^ this.durationTypeMasked);
		}
		set
		{
			this.durationTypeMasked = -1129795263 ^ ~value;
		}
	}

	private int m_duration_type
	{
		get
		{
			return this.durationTypeValue;
		}
		set
		{
			this.durationTypeValue = value;
		}
	}

	public int duration_type
	{
		get
		{
			return this.durationTypeValue;
		}
	}

	/// <summary>
	/// duration_val is text, while duration_type next to it is a masked int.
	/// </summary>
	private string durationValValue
	{
		get
		{
			if (this.durationValEncoded == null)
			{
				return null;
			}
			return Encoding.UTF8.GetString(Convert.FromBase64String(this.durationValEncoded));
		}
		set
		{
			if (value == null)
			{
				this.durationValEncoded = null;
			}
			else
			{
				this.durationValEncoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
			}
		}
	}

	private string m_duration_val
	{
		get
		{
			return this.durationValValue;
		}
		set
		{
			this.durationValValue = value;
		}
	}

	public string duration_val
	{
		get
		{
			return this.durationValValue;
		}
	}

	/// <summary>
	/// description, use_description and fail_description all use the same Base64 storage and are
	/// all parsed with the false argument.
	/// </summary>
	private string descriptionValue
	{
		get
		{
			if (this.descriptionEncoded == null)
			{
				return null;
			}
			return Encoding.UTF8.GetString(Convert.FromBase64String(this.descriptionEncoded));
		}
		set
		{
			if (value == null)
			{
				this.descriptionEncoded = null;
			}
			else
			{
				this.descriptionEncoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
			}
		}
	}

	private string m_description
	{
		get
		{
			return this.descriptionValue;
		}
		set
		{
			this.descriptionValue = value;
		}
	}

	public string description
	{
		get
		{
			return this.descriptionValue;
		}
	}

	private string useDescriptionValue
	{
		get
		{
			if (this.useDescriptionEncoded == null)
			{
				return null;
			}
			return Encoding.UTF8.GetString(Convert.FromBase64String(this.useDescriptionEncoded));
		}
		set
		{
			if (value == null)
			{
				this.useDescriptionEncoded = null;
			}
			else
			{
				this.useDescriptionEncoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
			}
		}
	}

	private string m_use_description
	{
		get
		{
			return this.useDescriptionValue;
		}
		set
		{
			this.useDescriptionValue = value;
		}
	}

	public string use_description
	{
		get
		{
			return this.useDescriptionValue;
		}
	}

	private string failDescriptionValue
	{
		get
		{
			if (this.failDescriptionEncoded == null)
			{
				return null;
			}
			return Encoding.UTF8.GetString(Convert.FromBase64String(this.failDescriptionEncoded));
		}
		set
		{
			if (value == null)
			{
				this.failDescriptionEncoded = null;
			}
			else
			{
				this.failDescriptionEncoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
			}
		}
	}

	private string m_fail_description
	{
		get
		{
			return this.failDescriptionValue;
		}
		set
		{
			this.failDescriptionValue = value;
		}
	}

	public string fail_description
	{
		get
		{
			return this.failDescriptionValue;
		}
	}

	/// <summary>
	/// use_effect and hit_effect are stored and parsed in the same way as the description fields.
	/// </summary>
	private string useEffectValue
	{
		get
		{
			if (this.useEffectEncoded == null)
			{
				return null;
			}
			return Encoding.UTF8.GetString(Convert.FromBase64String(this.useEffectEncoded));
		}
		set
		{
			if (value == null)
			{
				this.useEffectEncoded = null;
			}
			else
			{
				this.useEffectEncoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
			}
		}
	}

	private string m_use_effect
	{
		get
		{
			return this.useEffectValue;
		}
		set
		{
			this.useEffectValue = value;
		}
	}

	public string use_effect
	{
		get
		{
			return this.useEffectValue;
		}
	}

	private string hitEffectValue
	{
		get
		{
			if (this.hitEffectEncoded == null)
			{
				return null;
			}
			return Encoding.UTF8.GetString(Convert.FromBase64String(this.hitEffectEncoded));
		}
		set
		{
			if (value == null)
			{
				this.hitEffectEncoded = null;
			}
			else
			{
				this.hitEffectEncoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
			}
		}
	}

	private string m_hit_effect
	{
		get
		{
			return this.hitEffectValue;
		}
		set
		{
			this.hitEffectValue = value;
		}
	}

	public string hit_effect
	{
		get
		{
			return this.hitEffectValue;
		}
	}

	/// <summary>
	/// action_se and effect_se follow the same Base64 pattern.
	/// </summary>
	private string actionSeValue
	{
		get
		{
			if (this.actionSeEncoded == null)
			{
				return null;
			}
			return Encoding.UTF8.GetString(Convert.FromBase64String(this.actionSeEncoded));
		}
		set
		{
			if (value == null)
			{
				this.actionSeEncoded = null;
			}
			else
			{
				this.actionSeEncoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
			}
		}
	}

	private string m_action_se
	{
		get
		{
			return this.actionSeValue;
		}
		set
		{
			this.actionSeValue = value;
		}
	}

	public string action_se
	{
		get
		{
			return this.actionSeValue;
		}
	}

	private string effectSeValue
	{
		get
		{
			if (this.effectSeEncoded == null)
			{
				return null;
			}
			return Encoding.UTF8.GetString(Convert.FromBase64String(this.effectSeEncoded));
		}
		set
		{
			if (value == null)
			{
				this.effectSeEncoded = null;
			}
			else
			{
				this.effectSeEncoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
			}
		}
	}

	private string m_effect_se
	{
		get
		{
			return this.effectSeValue;
		}
		set
		{
			this.effectSeValue = value;
		}
	}

	public string effect_se
	{
		get
		{
			return this.effectSeValue;
		}
	}

	/// <summary>
	/// model is the last key initialize reads and the last value getCombinationData writes before
	/// the semicolon.
	/// </summary>
	private string modelValue
	{
		get
		{
			if (this.modelEncoded == null)
			{
				return null;
			}
			return Encoding.UTF8.GetString(Convert.FromBase64String(this.modelEncoded));
		}
		set
		{
			if (value == null)
			{
				this.modelEncoded = null;
			}
			else
			{
				this.modelEncoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
			}
		}
	}

	private string m_model
	{
		get
		{
			return this.modelValue;
		}
		set
		{
			this.modelValue = value;
		}
	}

	public string model
	{
		get
		{
			return this.modelValue;
		}
	}

	/// <summary>
	/// A null dictionary returns false with every field untouched. Otherwise each field is loaded,
	/// decoded, into a local; the local is passed by ref to _parse; and it is written back through
	/// the encoding setter only if _parse returns true. The first false return ends the chain.
	/// Fields parsed before it keep their new values and later fields keep their old ones, so true
	/// means all 21 keys were accepted.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		bool result;
		if (i_Data == null)
		{
			result = false;
		}
		else
		{
			// The string overload of _parse takes a fourth argument: true for enemy_skill_id and
			// name, false for every other string key in this method.
			string text = this.enemySkillIdValue;
			if (!base._parse(ref text, i_Data, "enemy_skill_id", true))
			{
				result = false;
			}
			else
			{
				this.enemySkillIdValue = text;
				string text2 = this.nameValue;
				if (!base._parse(ref text2, i_Data, "name", true))
				{
					result = false;
				}
				else
				{
					this.nameValue = text2;
					// Int keys use the three-argument overload. _parse sees the decoded value, and
					// the setter masks it again on write-back.
					int num = this.useMaxValue;
					if (!base._parse(ref num, i_Data, "use_max"))
					{
						result = false;
					}
					else
					{
						this.useMaxValue = num;
						int num2 = this.useConditionValue;
						if (!base._parse(ref num2, i_Data, "use_condition"))
						{
							result = false;
						}
						else
						{
							this.useConditionValue = num2;
							int num3 = this.timing1Value;
							if (!base._parse(ref num3, i_Data, "timing_1"))
							{
								result = false;
							}
							else
							{
								this.timing1Value = num3;
								int num4 = this.timing2Value;
								if (!base._parse(ref num4, i_Data, "timing_2"))
								{
									result = false;
								}
								else
								{
									this.timing2Value = num4;
									int num5 = this.target1Value;
									if (!base._parse(ref num5, i_Data, "target_1"))
									{
										result = false;
									}
									else
									{
										this.target1Value = num5;
										int num6 = this.target2Value;
										if (!base._parse(ref num6, i_Data, "target_2"))
										{
											result = false;
										}
										else
										{
											this.target2Value = num6;
											int num7 = this.target3Value;
											if (!base._parse(ref num7, i_Data, "target_3"))
											{
												result = false;
											}
											else
											{
												this.target3Value = num7;
												string text3 = this.skillEffectIdValue;
												// From here on, every string key in this chain is
												// read with false as the fourth argument.
												if (!base._parse(ref text3, i_Data, "skill_effect_id", false))
												{
													result = false;
												}
												else
												{
													this.skillEffectIdValue = text3;
													string text4 = this.valValue;
													if (!base._parse(ref text4, i_Data, "val", false))
													{
														result = false;
													}
													else
													{
														this.valValue = text4;
														int num8 = this.durationTypeValue;
														if (!base._parse(ref num8, i_Data, "duration_type"))
														{
															result = false;
														}
														else
														{
															this.durationTypeValue = num8;
															string text5 = this.durationValValue;
															if (!base._parse(ref text5, i_Data, "duration_val", false))
															{
																result = false;
															}
															else
															{
																this.durationValValue = text5;
																string text6 = this.descriptionValue;
																if (!base._parse(ref text6, i_Data, "description", false))
																{
																	result = false;
																}
																else
																{
																	this.descriptionValue = text6;
																	string text7 = this.useDescriptionValue;
																	if (!base._parse(ref text7, i_Data, "use_description", false))
																	{
																		result = false;
																	}
																	else
																	{
																		this.useDescriptionValue = text7;
																		string text8 = this.failDescriptionValue;
																		if (!base._parse(ref text8, i_Data, "fail_description", false))
																		{
																			result = false;
																		}
																		else
																		{
																			this.failDescriptionValue = text8;
																			string text9 = this.useEffectValue;
																			if (!base._parse(ref text9, i_Data, "use_effect", false))
																			{
																				result = false;
																			}
																			else
																			{
																				this.useEffectValue = text9;
																				string text10 = this.hitEffectValue;
																				if (!base._parse(ref text10, i_Data, "hit_effect", false))
																				{
																					result = false;
																				}
																				else
																				{
																					this.hitEffectValue = text10;
																					string text11 = this.actionSeValue;
																					if (!base._parse(ref text11, i_Data, "action_se", false))
																					{
																						result = false;
																					}
																					else
																					{
																						this.actionSeValue = text11;
																						string text12 = this.effectSeValue;
																						if (!base._parse(ref text12, i_Data, "effect_se", false))
																						{
																							result = false;
																						}
																						else
																						{
																							this.effectSeValue = text12;
																							string text13 = this.modelValue;
																							if (!base._parse(ref text13, i_Data, "model", false))
																							{
																								result = false;
																							}
																							else
																							{
																								this.modelValue = text13;
																								// Reached only after all 21 keys, ending with model,
																								// were accepted.
																								result = true;
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Emits the 21 decoded values in initialize's key order, joined by 20 commas and closed by a
	/// semicolon. A null string adds nothing, and ints appear in decimal. For example, a record
	/// whose only set field is enemy_skill_id "a" gives "a,,0,0,0,0,0,0,0,,,0,,,,,,,,,;".
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder stringBuilder = new StringBuilder();
		return stringBuilder.Append(this.enemySkillIdValue).Append(",").Append(this.nameValue).Append(",").Append(this.useMaxValue).Append(",").Append(this.useConditionValue).Append(",").Append(this.timing1Value).Append(",").Append(this.timing2Value).Append(",").Append(this.target1Value).Append(",").Append(this.target2Value).Append(",").Append(this.target3Value).Append(",").Append(this.skillEffectIdValue).Append(",").Append(this.valValue).Append(",").Append(this.durationTypeValue).Append(",").Append(this.durationValValue).Append(",").Append(this.descriptionValue).Append(",").Append(this.useDescriptionValue).Append(",").Append(this.failDescriptionValue).Append(",").Append(this.useEffectValue).Append(",").Append(this.hitEffectValue).Append(",").Append(this.actionSeValue).Append(",").Append(this.effectSeValue).Append(",").Append(this.modelValue).Append(";").ToString();
	}
}
