/*
 * Holds one enhancement record read from a key/value dictionary: an enhance id and count, an
 * enhance item id, and five item id/count pairs. Strings are kept as Base64 of UTF-8, and ints are
 * kept under NOT, XOR with a constant, or both. Each field sits behind a decoding private
 * property, a private m_ alias and a public getter with no setter. initialize reads the 13 keys in
 * order and stops at the first failure, and getCombinationData emits the decoded values in that
 * same order.
 */
using System;
using System.Collections.Generic;
using System.Text;

[Serializable]
public class NR_parts_mst_enhance : NR_Base_parts
{
	/// <summary>
	/// enhanceIdMasked and enhanceNumMasked have no initializer and start at 0. An XOR getter
	/// returns its constant for a 0 mask, so a fresh record reads enhance_id as -2059558529 until
	/// initialize sets it.
	/// </summary>
	private int enhanceIdMasked;

	private string enhanceItemIdEncoded;

	private int enhanceNumMasked;

	private string itemId1Encoded;

	private string itemId2Encoded;

	private string itemId3Encoded;

	private string itemId4Encoded;

	private string itemId5Encoded;

	/// <summary>
	/// -567776312 ^ -567776312 is 0, so item_num_1 reads 0 until it is set. The other four item
	/// count masks also decode to 0 under their own schemes; for example ~(-1) = 0 for item_num_2.
	/// </summary>
	private int itemNum1Masked = -567776312;

	private int itemNum2Masked = -1;

	private int itemNum3Masked = -1599591329;

	private int itemNum4Masked = 141472309;

	private int itemNum5Masked = -2038758274;

	public NR_parts_mst_enhance()
	{
	}

	/// <summary>
	/// Setting 7 stores -2059558529 ^ 7, and the getter XORs the same constant again to return 7.
	/// </summary>
	private int enhanceIdValue
	{
		get
		{
			return -2059558529 ^ this.enhanceIdMasked;
		}
		set
		{
			this.enhanceIdMasked = -2059558529 ^ value;
		}
	}

	private int m_enhance_id
	{
		get
		{
			return this.enhanceIdValue;
		}
		set
		{
			this.enhanceIdValue = value;
		}
	}

	public int enhance_id
	{
		get
		{
			return this.enhanceIdValue;
		}
	}

	/// <summary>
	/// A null field reads as null. An empty string stays distinct and reads back as "".
	/// </summary>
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

	/// <summary>
	/// Same XOR scheme as enhanceIdValue, with its own constant.
	/// </summary>
	private int enhanceNumValue
	{
		get
		{
			return -224026045 ^ this.enhanceNumMasked;
		}
		set
		{
			this.enhanceNumMasked = -224026045 ^ value;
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

	/// <summary>
	/// item_id_1 through item_id_5 are parsed with false as the fourth _parse argument, unlike
	/// enhance_item_id.
	/// </summary>
	private string itemId1Value
	{
		get
		{
			if (this.itemId1Encoded == null)
			{
				return null;
			}
			return Encoding.UTF8.GetString(Convert.FromBase64String(this.itemId1Encoded));
		}
		set
		{
			if (value == null)
			{
				this.itemId1Encoded = null;
			}
			else
			{
				this.itemId1Encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
			}
		}
	}

	private string m_item_id_1
	{
		get
		{
			return this.itemId1Value;
		}
		set
		{
			this.itemId1Value = value;
		}
	}

	public string item_id_1
	{
		get
		{
			return this.itemId1Value;
		}
	}

	/// <summary>
	/// The item counts use mixed schemes: numbers 1, 3 and 5 use XOR only, number 2 uses NOT only,
	/// and number 4 uses both.
	/// </summary>
	private int itemNum1Value
	{
		get
		{
			return -567776312 ^ this.itemNum1Masked;
		}
		set
		{
			this.itemNum1Masked = -567776312 ^ value;
		}
	}

	private int m_item_num_1
	{
		get
		{
			return this.itemNum1Value;
		}
		set
		{
			this.itemNum1Value = value;
		}
	}

	public int item_num_1
	{
		get
		{
			return this.itemNum1Value;
		}
	}

	private string itemId2Value
	{
		get
		{
			if (this.itemId2Encoded == null)
			{
				return null;
			}
			return Encoding.UTF8.GetString(Convert.FromBase64String(this.itemId2Encoded));
		}
		set
		{
			if (value == null)
			{
				this.itemId2Encoded = null;
			}
			else
			{
				this.itemId2Encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
			}
		}
	}

	private string m_item_id_2
	{
		get
		{
			return this.itemId2Value;
		}
		set
		{
			this.itemId2Value = value;
		}
	}

	public string item_id_2
	{
		get
		{
			return this.itemId2Value;
		}
	}

	/// <summary>
	/// Complement only: 2 is stored as ~2 = -3, and ~(-3) returns 2.
	/// </summary>
	private int itemNum2Value
	{
		get
		{
			return ~this.itemNum2Masked;
		}
		set
		{
			this.itemNum2Masked = ~value;
		}
	}

	private int m_item_num_2
	{
		get
		{
			return this.itemNum2Value;
		}
		set
		{
			this.itemNum2Value = value;
		}
	}

	public int item_num_2
	{
		get
		{
			return this.itemNum2Value;
		}
	}

	private string itemId3Value
	{
		get
		{
			if (this.itemId3Encoded == null)
			{
				return null;
			}
			return Encoding.UTF8.GetString(Convert.FromBase64String(this.itemId3Encoded));
		}
		set
		{
			if (value == null)
			{
				this.itemId3Encoded = null;
			}
			else
			{
				this.itemId3Encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
			}
		}
	}

	private string m_item_id_3
	{
		get
		{
			return this.itemId3Value;
		}
		set
		{
			this.itemId3Value = value;
		}
	}

	public string item_id_3
	{
		get
		{
			return this.itemId3Value;
		}
	}

	private int itemNum3Value
	{
		get
		{
			return -1599591329 ^ this.itemNum3Masked;
		}
		set
		{
			this.itemNum3Masked = -1599591329 ^ value;
		}
	}

	private int m_item_num_3
	{
		get
		{
			return this.itemNum3Value;
		}
		set
		{
			this.itemNum3Value = value;
		}
	}

	public int item_num_3
	{
		get
		{
			return this.itemNum3Value;
		}
	}

	private string itemId4Value
	{
		get
		{
			if (this.itemId4Encoded == null)
			{
				return null;
			}
			return Encoding.UTF8.GetString(Convert.FromBase64String(this.itemId4Encoded));
		}
		set
		{
			if (value == null)
			{
				this.itemId4Encoded = null;
			}
			else
			{
				this.itemId4Encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
			}
		}
	}

	private string m_item_id_4
	{
		get
		{
			return this.itemId4Value;
		}
		set
		{
			this.itemId4Value = value;
		}
	}

	public string item_id_4
	{
		get
		{
			return this.itemId4Value;
		}
	}

	/// <summary>
	/// -141472310 is ~141472309, so storing 0 gives -141472310 ^ -1 = 141472309, which is the
	/// initial mask.
	/// </summary>
	private int itemNum4Value
	{
		get
		{
			return ~(-141472310 ^ this.itemNum4Masked);
		}
		set
		{
			this.itemNum4Masked = -141472310 ^ ~value;
		}
	}

	private int m_item_num_4
	{
		get
		{
			return this.itemNum4Value;
		}
		set
		{
			this.itemNum4Value = value;
		}
	}

	public int item_num_4
	{
		get
		{
			return this.itemNum4Value;
		}
	}

	private string itemId5Value
	{
		get
		{
			if (this.itemId5Encoded == null)
			{
				return null;
			}
			return Encoding.UTF8.GetString(Convert.FromBase64String(this.itemId5Encoded));
		}
		set
		{
			if (value == null)
			{
				this.itemId5Encoded = null;
			}
			else
			{
				this.itemId5Encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
			}
		}
	}

	private string m_item_id_5
	{
		get
		{
			return this.itemId5Value;
		}
		set
		{
			this.itemId5Value = value;
		}
	}

	public string item_id_5
	{
		get
		{
			return this.itemId5Value;
		}
	}

	private int itemNum5Value
	{
		get
		{
			return -2038758274 ^ this.itemNum5Masked;
		}
		set
		{
			this.itemNum5Masked = -2038758274 ^ value;
		}
	}

	private int m_item_num_5
	{
		get
		{
			return this.itemNum5Value;
		}
		set
		{
			this.itemNum5Value = value;
		}
	}

	public int item_num_5
	{
		get
		{
			return this.itemNum5Value;
		}
	}

	/// <summary>
	/// A null dictionary returns false with nothing changed. Each key is read into a local holding
	/// the current decoded value, passed by ref to _parse, and written back through its setter only
	/// on true. The first rejected key ends the chain, leaving earlier fields updated and later
	/// ones as they were.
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
			int num = this.enhanceIdValue;
			if (!base._parse(ref num, i_Data, "enhance_id"))
			{
				result = false;
			}
			else
			{
				this.enhanceIdValue = num;
				// enhance_item_id is the only string key in this method parsed with true as the
				// fourth argument.
				string text = this.enhanceItemIdValue;
				if (!base._parse(ref text, i_Data, "enhance_item_id", true))
				{
					result = false;
				}
				else
				{
					this.enhanceItemIdValue = text;
					int num2 = this.enhanceNumValue;
					if (!base._parse(ref num2, i_Data, "enhance_num"))
					{
						result = false;
					}
					else
					{
						this.enhanceNumValue = num2;
						string text2 = this.itemId1Value;
						if (!base._parse(ref text2, i_Data, "item_id_1", false))
						{
							result = false;
						}
						else
						{
							this.itemId1Value = text2;
							int num3 = this.itemNum1Value;
							if (!base._parse(ref num3, i_Data, "item_num_1"))
							{
								result = false;
							}
							else
							{
								this.itemNum1Value = num3;
								string text3 = this.itemId2Value;
								if (!base._parse(ref text3, i_Data, "item_id_2", false))
								{
									result = false;
								}
								else
								{
									this.itemId2Value = text3;
									int num4 = this.itemNum2Value;
									if (!base._parse(ref num4, i_Data, "item_num_2"))
									{
										result = false;
									}
									else
									{
										this.itemNum2Value = num4;
										string text4 = this.itemId3Value;
										if (!base._parse(ref text4, i_Data, "item_id_3", false))
										{
											result = false;
										}
										else
										{
											this.itemId3Value = text4;
											int num5 = this.itemNum3Value;
											if (!base._parse(ref num5, i_Data, "item_num_3"))
											{
												result = false;
											}
											else
											{
												this.itemNum3Value = num5;
												string text5 = this.itemId4Value;
												if (!base._parse(ref text5, i_Data, "item_id_4", false))
												{
													result = false;
												}
												else
												{
													this.itemId4Value = text5;
													int num6 = this.itemNum4Value;
													if (!base._parse(ref num6, i_Data, "item_num_4"))
													{
														result = false;
													}
													else
													{
														this.itemNum4Value = num6;
														string text6 = this.itemId5Value;
														if (!base._parse(ref text6, i_Data, "item_id_5", false))
														{
															result = false;
														}
														else
														{
															this.itemId5Value = text6;
															int num7 = this.itemNum5Value;
															if (!base._parse(ref num7, i_Data, "item_num_5"))
															{
																result = false;
															}
															else
															{
																this.itemNum5Value = num7;
																// Reached only after all 13 keys, including all five
																// item id/count pairs, were accepted.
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
		return result;
	}

	/// <summary>
	/// Writes 13 decoded values joined by 12 commas and closed by a semicolon, with null ids adding
	/// nothing. For example, enhance_id 1, enhance_item_id "x", enhance_num 2 and all item pairs
	/// unset with counts of 0 give "1,x,2,,0,,0,,0,,0,,0;".
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder stringBuilder = new StringBuilder();
		return stringBuilder.Append(this.enhanceIdValue).Append(",").Append(this.enhanceItemIdValue).Append(",").Append(this.enhanceNumValue).Append(",").Append(this.itemId1Value).Append(",").Append(this.itemNum1Value).Append(",").Append(this.itemId2Value).Append(",").Append(this.itemNum2Value).Append(",").Append(this.itemId3Value).Append(",").Append(this.itemNum3Value).Append(",").Append(this.itemId4Value).Append(",").Append(this.itemNum4Value).Append(",").Append(this.itemId5Value).Append(",").Append(this.itemNum5Value).Append(";").ToString();
	}
}
