/*
 * Holds one enhance item record with two string ids, an enhance count and a skill level. It uses
 * the same Base64 and int masking, the same three accessor layers, and an initialize that stops at
 * the first rejected key. getCombinationData writes the four decoded values comma-separated and
 * closed by a semicolon.
 */
using System;
using System.Collections.Generic;
using System.Text;

[Serializable]
public class NR_parts_mst_enhance_item : NR_Base_parts
{
	private string enhanceItemIdEncoded;

	private string itemIdEncoded;

	/// <summary>
	/// -796663527 ^ -796663527 is 0, so enhance_num reads 0 until it is set.
	/// </summary>
	private int enhanceNumMasked = -796663527;

	/// <summary>
	/// This mask decodes to 1, not 0. -963369931 is ~963369930, so the getter computes ~(963369931
	/// ^ ~963369930) = 963369931 ^ 963369930 = 1.
	/// </summary>
	private int skillLevelMasked = -963369931;

	public NR_parts_mst_enhance_item()
	{
	}

	private string enhanceItemIdValue
	{
		get
		{
			if (this.enhanceItemIdEncoded == null)
			{
				return null;
			}
			return Encoding.UTF8.GetString(Convert.FromBase64String(this.enhanceItemIdEncoded));
		}
		set
		{
			if (value == null)
			{
				this.enhanceItemIdEncoded = null;
			}
			else
			{
				this.enhanceItemIdEncoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
			}
		}
	}

	private string m_enhance_item_id
	{
		get
		{
			return this.enhanceItemIdValue;
		}
		set
		{
			this.enhanceItemIdValue = value;
		}
	}

	public string enhance_item_id
	{
		get
		{
			return this.enhanceItemIdValue;
		}
	}

	private string itemIdValue
	{
		get
		{
			if (this.itemIdEncoded == null)
			{
				return null;
			}
			return Encoding.UTF8.GetString(Convert.FromBase64String(this.itemIdEncoded));
		}
		set
		{
			if (value == null)
			{
				this.itemIdEncoded = null;
			}
			else
			{
				this.itemIdEncoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
			}
		}
	}

	private string m_item_id
	{
		get
		{
			return this.itemIdValue;
		}
		set
		{
			this.itemIdValue = value;
		}
	}

	public string item_id
	{
		get
		{
			return this.itemIdValue;
		}
	}

	private int enhanceNumValue
	{
		get
		{
			return -796663527 ^ this.enhanceNumMasked;
		}
		set
		{
			this.enhanceNumMasked = -796663527 ^ value;
		}
	}

	private int m_enhance_num
	{
		get
		{
			return this.enhanceNumValue;
		}
		set
		{
			this.enhanceNumValue = value;
		}
	}

	public int enhance_num
	{
		get
		{
			return this.enhanceNumValue;
		}
	}

	private int skillLevelValue
	{
		get
		{
			return ~(963369931 ^ this.skillLevelMasked);
		}
		set
		{
			this.skillLevelMasked = 963369931 ^ ~value;
		}
	}

	private int m_skill_level
	{
		get
		{
			return this.skillLevelValue;
		}
		set
		{
			this.skillLevelValue = value;
		}
	}

	public int skill_level
	{
		get
		{
			return this.skillLevelValue;
		}
	}

	/// <summary>
	/// Both string keys use true as the fourth _parse argument. A null dictionary returns false
	/// with nothing changed, and a rejected key stops the chain with earlier fields already
	/// updated.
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
			string text = this.enhanceItemIdValue;
			if (!base._parse(ref text, i_Data, "enhance_item_id", true))
			{
				result = false;
			}
			else
			{
				this.enhanceItemIdValue = text;
				string text2 = this.itemIdValue;
				if (!base._parse(ref text2, i_Data, "item_id", true))
				{
					result = false;
				}
				else
				{
					this.itemIdValue = text2;
					int num = this.enhanceNumValue;
					if (!base._parse(ref num, i_Data, "enhance_num"))
					{
						result = false;
					}
					else
					{
						this.enhanceNumValue = num;
						int num2 = this.skillLevelValue;
						if (!base._parse(ref num2, i_Data, "skill_level"))
						{
							result = false;
						}
						else
						{
							this.skillLevelValue = num2;
							result = true;
						}
					}
				}
			}
		}
		return result;
	}

	public string getCombinationData()
	{
		StringBuilder stringBuilder = new StringBuilder();
		// For example, ids "e" and "i" with enhance_num 3 and skill_level 1 produce "e,i,3,1;".
		return stringBuilder.Append(this.enhanceItemIdValue).Append(",").Append(this.itemIdValue).Append(",").Append(this.enhanceNumValue).Append(",").Append(this.skillLevelValue).Append(";").ToString();
	}
}
