/*
 * Fills a side-by-side stat comparison panel for one equipment item and an optional second item,
 * choosing the layout from the runtime type of the item passed in. On first wake, the child
 * objects whose names match a Windows member are collected, and each one's EquipParamView is
 * stored in a dictionary keyed by that name. SetParam picks the HP or SP icon and the weapon or
 * equipment layout, then fills the status, attribute and (for armor-like items only)
 * abnormal-state windows through per-type overloads. Each overload feeds an ordered list of ints
 * to a Before window and, when a comparison item is given, to the matching After window.
 * TextColorUpdate then colors each After label against its Before label.
 */
using UnityEngine;
using System.Collections.Generic;


public class GarageItemViewUI : MLMonoBehaviour
{
	/// <summary>
	/// Member names double as child GameObject names: a child is only picked up when its name
	/// matches one exactly, and each is later looked up with ToString() on the member.
	/// </summary>
	public enum Windows
	{
		StatusBefore = 0,
		StatusAfter,
		AttrBefore,
		AttrAfter,
		AbnrBefore,
		AbnrAfter,
	}
	/// <summary>
	/// Child transforms keyed by Windows member name; built once, on the first InitConponents call.
	/// </summary>
	Dictionary<string, Transform> viewObjectHash;
	/// <summary>
	/// EquipParamView per window name; the After entries may be absent, so code checks them with
	/// ContainsKey before use.
	/// </summary>
	Dictionary<string, EquipParamView> viwers;

	public UISprite m_sp_attr_offense;
	public UISprite m_sp_attr_defense;

	public UISprite m_sp_hp;
	public UISprite m_sp_sp;

	public GameObject m_obj_abnr;

	protected override void _Awake ()
	{
		// Connects the windows only once; a later wake with the dictionary already built skips the
		// child scan.
		if( viwers == null)
		{
			// 初期接続
			InitConponents();
		}

	}

	/// <summary>
	/// Scans only direct children (GetChild, not descendants), so a window nested deeper in the
	/// hierarchy is not found.
	/// </summary>
	void InitConponents()
	{
		int count = transform.childCount;
		// キー名を登録
		List<string> keys = new List<string>();
		// Keys are only gathered while the transform dictionary is being built for the first time;
		// with a prebuilt dictionary, keys stays empty and viwers is rebuilt empty.
		if(viewObjectHash == null)
		{
			viewObjectHash = new Dictionary<string, Transform>();
			for(int i = 0; i < count; i++)
			{
				Transform tf = transform.GetChild(i);
				// Enum.IsDefined with a string compares names exactly and is case-sensitive, so a
				// child called "statusbefore" or "StatusBefore (1)" is ignored.
				if(System.Enum.IsDefined(typeof(Windows), tf.name))
				{
					viewObjectHash[tf.name] = tf;
					keys.Add ( tf.name);
				}
			}
		}
		
		var key_num = keys.Count;
		viwers = new Dictionary<string, EquipParamView>();
		for(int i = 0; i < key_num; i++)
		{
			// Each matched child is expected to carry an EquipParamView; SortId runs once here,
			// before any View call.
			EquipParamView com = viewObjectHash[keys[i]].GetComponent<EquipParamView>();
			com.SortId();
			viwers[keys[i]] = com;
		}
	}

	/// <summary>
	/// Accepts one of four item types; any other type, or a null param, leaves the panel as it is.
	/// A compare of a different type than param is treated as no comparison, which hides the After
	/// windows.
	/// </summary>
	public void SetParam( object param, object compare = null)
	{
		if( param == null)
			return;

		// Only StatusBefore is checked up front, yet AttrBefore is always read and AbnrBefore is
		// read by the layout setters, so all three Before children must exist for the panel to
		// fill.
		if(viwers.ContainsKey( Windows.StatusBefore.ToString()) == false)
			return;

		if( param is NR_parts_user_character_weapon)
		{
			NR_parts_user_character_weapon weapon = (NR_parts_user_character_weapon)param;
			NR_parts_user_character_weapon com_wp = null;
			if( compare != null)
			{
				if( compare is NR_parts_user_character_weapon)
				{
					com_wp = (NR_parts_user_character_weapon)compare;
				}
			}
			// Layout setters run before the view updates, and the order matters: setEquip switches
			// the AbnrAfter window on, and abnrViewUpdate then switches it back off when there is
			// no comparison item; the reverse order would leave an empty After window showing.
			setHP();
			setWeapon();
			this.statusViewUpdate( weapon, com_wp);
			this.attrViewUpdate( weapon, com_wp);
		}
		else if( param is NR_parts_user_character_armor)
		{
			NR_parts_user_character_armor armor = (NR_parts_user_character_armor)param;
			NR_parts_user_character_armor com_am = null;
			if( compare != null)
			{
				if( compare is NR_parts_user_character_armor)
				{
					com_am = (NR_parts_user_character_armor)compare;
				}
			}
			setHP();
			setEquip();
			this.statusViewUpdate( armor, com_am);
			this.attrViewUpdate( armor, com_am);
			this.abnrViewUpdate( armor, com_am);
		}
		else if( param is NR_parts_user_tank_parts)
		{
			// Tank parts reuse the weapon layout (offense icon, no abnormal windows) but show the
			// SP icon instead of HP.
			NR_parts_user_tank_parts weapon = (NR_parts_user_tank_parts)param;
			NR_parts_user_tank_parts com_wp = null;
			if( compare != null)
			{
				if( compare is NR_parts_user_tank_parts)
				{
					com_wp = (NR_parts_user_tank_parts)compare;
				}
			}
			setSP();
			setWeapon();
			this.statusViewUpdate( weapon, com_wp);
			this.attrViewUpdate( weapon, com_wp);
		}
		else if( param is NR_parts_user_tank_base)
		{
			// Tank bases reuse the armor layout, including the abnormal-state windows, with the SP
			// icon.
			NR_parts_user_tank_base armor = (NR_parts_user_tank_base)param;
			NR_parts_user_tank_base com_am = null;
			if( compare != null)
			{
				if( compare is NR_parts_user_tank_base)
				{
					com_am = (NR_parts_user_tank_base)compare;
				}
			}
			setSP();
			setEquip();
			this.statusViewUpdate( armor, com_am);
			this.attrViewUpdate( armor, com_am);
			this.abnrViewUpdate( armor, com_am);
		}
	}

	/// <summary>
	/// The list is positional: slot 0 is hp, then offense, defense, hit, speed, avoidance. Before
	/// and After must use the same order, because TextColorUpdate pairs labels by index.
	/// </summary>
	void statusViewUpdate( NR_parts_user_character_weapon param, NR_parts_user_character_weapon compare)
	{
		List<int> varBuffer = new List<int>();
		varBuffer.Add( param.hp);
		varBuffer.Add( param.offense);
		varBuffer.Add( param.defense);
		varBuffer.Add( param.hit);
		varBuffer.Add( param.speed);
		varBuffer.Add( param.avoidance);

		viwers[Windows.StatusBefore.ToString()].View( varBuffer);
		
		// The After window is optional; when the prefab has none, only the Before values are shown
		// and no coloring happens.
		if(viwers.ContainsKey( Windows.StatusAfter.ToString()))
		{
			if( compare != null)
			{
				viwers[Windows.StatusAfter.ToString()].gameObject.SetActive(true);
				varBuffer = new List<int>();
				varBuffer.Add( compare.hp);
				varBuffer.Add( compare.offense);
				varBuffer.Add( compare.defense);
				varBuffer.Add( compare.hit);
				varBuffer.Add( compare.speed);
				varBuffer.Add( compare.avoidance);
				viwers[Windows.StatusAfter.ToString()].View( varBuffer);
				// Coloring runs after both View calls because it reads the label text, not the int
				// lists.
				TextColorUpdate( Windows.StatusBefore, Windows.StatusAfter);
			}
			else
			{
				viwers[Windows.StatusAfter.ToString()].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Weapons show their bonus attribute values as stored, unlike armor, whose attribute values
	/// pass through AppUtility.ToleranceViewParam first.
	/// </summary>
	void attrViewUpdate( NR_parts_user_character_weapon param, NR_parts_user_character_weapon compare)
	{
		List<int> varBuffer = new List<int>();
		varBuffer.Add( param.bonus_attr_normal);
		varBuffer.Add( param.bonus_attr_fire);
		varBuffer.Add( param.bonus_attr_cold);
		varBuffer.Add( param.bonus_attr_electric);
		varBuffer.Add( param.bonus_attr_sonic);
		varBuffer.Add( param.bonus_attr_lazer);
		varBuffer.Add( param.bonus_attr_water);
		varBuffer.Add( param.bonus_attr_air);

		viwers[Windows.AttrBefore.ToString()].View( varBuffer);
		
		if(viwers.ContainsKey( Windows.AttrAfter.ToString()))
		{
			if( compare != null)
			{
				viwers[Windows.AttrAfter.ToString()].gameObject.SetActive(true);
				varBuffer = new List<int>();
				varBuffer.Add( compare.bonus_attr_normal);
				varBuffer.Add( compare.bonus_attr_fire);
				varBuffer.Add( compare.bonus_attr_cold);
				varBuffer.Add( compare.bonus_attr_electric);
				varBuffer.Add( compare.bonus_attr_sonic);
				varBuffer.Add( compare.bonus_attr_lazer);
				varBuffer.Add( compare.bonus_attr_water);
				varBuffer.Add( compare.bonus_attr_air);
				viwers[Windows.AttrAfter.ToString()].View( varBuffer);
				TextColorUpdate( Windows.AttrBefore, Windows.AttrAfter);
			}
			else
			{
				viwers[Windows.AttrAfter.ToString()].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Same six-slot layout as the weapon overload; only the source type differs.
	/// </summary>
	void statusViewUpdate( NR_parts_user_character_armor param, NR_parts_user_character_armor compare)
	{
		List<int> varBuffer = new List<int>();
		varBuffer.Add( param.hp);
		varBuffer.Add( param.offense);
		varBuffer.Add( param.defense);
		varBuffer.Add( param.hit);
		varBuffer.Add( param.speed);
		varBuffer.Add( param.avoidance);
		
		viwers[Windows.StatusBefore.ToString()].View( varBuffer);
		
		if(viwers.ContainsKey( Windows.StatusAfter.ToString()))
		{
			if( compare != null)
			{
				viwers[Windows.StatusAfter.ToString()].gameObject.SetActive(true);
				varBuffer = new List<int>();
				varBuffer.Add( compare.hp);
				varBuffer.Add( compare.offense);
				varBuffer.Add( compare.defense);
				varBuffer.Add( compare.hit);
				varBuffer.Add( compare.speed);
				varBuffer.Add( compare.avoidance);
				viwers[Windows.StatusAfter.ToString()].View( varBuffer);
				TextColorUpdate( Windows.StatusBefore, Windows.StatusAfter);
			}
			else
			{
				viwers[Windows.StatusAfter.ToString()].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Eight attribute slots in a fixed order (normal, fire, cold, electric, sonic, lazer, water,
	/// air), each converted by AppUtility.ToleranceViewParam before display.
	/// </summary>
	void attrViewUpdate( NR_parts_user_character_armor param, NR_parts_user_character_armor compare)
	{
		List<int> varBuffer = new List<int>();
		varBuffer.Add( AppUtility.ToleranceViewParam(param.attr_normal));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.attr_fire));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.attr_cold));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.attr_electric));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.attr_sonic));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.attr_lazer));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.attr_water));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.attr_air));
		
		viwers[Windows.AttrBefore.ToString()].View( varBuffer);
		
		if(viwers.ContainsKey( Windows.AttrAfter.ToString()))
		{
			if( compare != null)
			{
				viwers[Windows.AttrAfter.ToString()].gameObject.SetActive(true);
				varBuffer = new List<int>();
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.attr_normal));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.attr_fire));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.attr_cold));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.attr_electric));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.attr_sonic));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.attr_lazer));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.attr_water));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.attr_air));
				viwers[Windows.AttrAfter.ToString()].View( varBuffer);
				TextColorUpdate( Windows.AttrBefore, Windows.AttrAfter);
			}
			else
			{
				viwers[Windows.AttrAfter.ToString()].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Eight abnormal-state slots in a fixed order (poison, acid, paralysis, sleep, chaos, flame,
	/// freeze, gas), each converted the same way as the armor attributes.
	/// </summary>
	void abnrViewUpdate( NR_parts_user_character_armor param, NR_parts_user_character_armor compare)
	{
		List<int> varBuffer = new List<int>();
		varBuffer.Add( AppUtility.ToleranceViewParam(param.abnr_poison));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.abnr_acid));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.abnr_paralysis));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.abnr_sleep));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.abnr_chaos));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.abnr_flame));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.abnr_freeze));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.abnr_gas));
		viwers[Windows.AbnrBefore.ToString()].View( varBuffer);
		
		if(viwers.ContainsKey( Windows.AbnrAfter.ToString()))
		{
			if( compare != null)
			{
				viwers[Windows.AbnrAfter.ToString()].gameObject.SetActive(true);
				varBuffer = new List<int>();
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.abnr_poison));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.abnr_acid));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.abnr_paralysis));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.abnr_sleep));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.abnr_chaos));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.abnr_flame));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.abnr_freeze));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.abnr_gas));
				viwers[Windows.AbnrAfter.ToString()].View( varBuffer);
				TextColorUpdate( Windows.AbnrBefore, Windows.AbnrAfter);
			}
			else
			{
				viwers[Windows.AbnrAfter.ToString()].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Tank parts put sp in slot 0 where character items put hp; the remaining five slots match.
	/// </summary>
	void statusViewUpdate( NR_parts_user_tank_parts param, NR_parts_user_tank_parts compare)
	{
		List<int> varBuffer = new List<int>();
		varBuffer.Add( param.sp);
		varBuffer.Add( param.offense);
		varBuffer.Add( param.defense);
		varBuffer.Add( param.hit);
		varBuffer.Add( param.speed);
		varBuffer.Add( param.avoidance);
		
		viwers[Windows.StatusBefore.ToString()].View( varBuffer);
		
		if(viwers.ContainsKey( Windows.StatusAfter.ToString()))
		{
			if( compare != null)
			{
				viwers[Windows.StatusAfter.ToString()].gameObject.SetActive(true);
				varBuffer = new List<int>();
				varBuffer.Add( compare.sp);
				varBuffer.Add( compare.offense);
				varBuffer.Add( compare.defense);
				varBuffer.Add( compare.hit);
				varBuffer.Add( compare.speed);
				varBuffer.Add( compare.avoidance);
				viwers[Windows.StatusAfter.ToString()].View( varBuffer);
				TextColorUpdate( Windows.StatusBefore, Windows.StatusAfter);
			}
			else
			{
				viwers[Windows.StatusAfter.ToString()].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Bonus values are shown unconverted, as in the character weapon overload.
	/// </summary>
	void attrViewUpdate( NR_parts_user_tank_parts param, NR_parts_user_tank_parts compare)
	{
		List<int> varBuffer = new List<int>();
		varBuffer.Add( param.bonus_attr_normal);
		varBuffer.Add( param.bonus_attr_fire);
		varBuffer.Add( param.bonus_attr_cold);
		varBuffer.Add( param.bonus_attr_electric);
		varBuffer.Add( param.bonus_attr_sonic);
		varBuffer.Add( param.bonus_attr_lazer);
		varBuffer.Add( param.bonus_attr_water);
		varBuffer.Add( param.bonus_attr_air);
		
		viwers[Windows.AttrBefore.ToString()].View( varBuffer);
		
		if(viwers.ContainsKey( Windows.AttrAfter.ToString()))
		{
			if( compare != null)
			{
				viwers[Windows.AttrAfter.ToString()].gameObject.SetActive(true);
				varBuffer = new List<int>();
				varBuffer.Add( compare.bonus_attr_normal);
				varBuffer.Add( compare.bonus_attr_fire);
				varBuffer.Add( compare.bonus_attr_cold);
				varBuffer.Add( compare.bonus_attr_electric);
				varBuffer.Add( compare.bonus_attr_sonic);
				varBuffer.Add( compare.bonus_attr_lazer);
				varBuffer.Add( compare.bonus_attr_water);
				varBuffer.Add( compare.bonus_attr_air);
				viwers[Windows.AttrAfter.ToString()].View( varBuffer);
				TextColorUpdate( Windows.AttrBefore, Windows.AttrAfter);
			}
			else
			{
				viwers[Windows.AttrAfter.ToString()].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Slot 0 is sp; otherwise identical to the tank parts status overload.
	/// </summary>
	void statusViewUpdate( NR_parts_user_tank_base param, NR_parts_user_tank_base compare)
	{
		List<int> varBuffer = new List<int>();
		varBuffer.Add( param.sp);
		varBuffer.Add( param.offense);
		varBuffer.Add( param.defense);
		varBuffer.Add( param.hit);
		varBuffer.Add( param.speed);
		varBuffer.Add( param.avoidance);
		
		viwers[Windows.StatusBefore.ToString()].View( varBuffer);
		
		if(viwers.ContainsKey( Windows.StatusAfter.ToString()))
		{
			if( compare != null)
			{
				viwers[Windows.StatusAfter.ToString()].gameObject.SetActive(true);
				varBuffer = new List<int>();
				varBuffer.Add( compare.sp);
				varBuffer.Add( compare.offense);
				varBuffer.Add( compare.defense);
				varBuffer.Add( compare.hit);
				varBuffer.Add( compare.speed);
				varBuffer.Add( compare.avoidance);
				viwers[Windows.StatusAfter.ToString()].View( varBuffer);
				TextColorUpdate( Windows.StatusBefore, Windows.StatusAfter);
			}
			else
			{
				viwers[Windows.StatusAfter.ToString()].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Converted with ToleranceViewParam like the character armor attributes.
	/// </summary>
	void attrViewUpdate( NR_parts_user_tank_base param, NR_parts_user_tank_base compare)
	{
		List<int> varBuffer = new List<int>();
		varBuffer.Add( AppUtility.ToleranceViewParam(param.attr_normal));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.attr_fire));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.attr_cold));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.attr_electric));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.attr_sonic));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.attr_lazer));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.attr_water));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.attr_air));
		
		viwers[Windows.AttrBefore.ToString()].View( varBuffer);
		
		if(viwers.ContainsKey( Windows.AttrAfter.ToString()))
		{
			if( compare != null)
			{
				viwers[Windows.AttrAfter.ToString()].gameObject.SetActive(true);
				varBuffer = new List<int>();
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.attr_normal));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.attr_fire));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.attr_cold));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.attr_electric));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.attr_sonic));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.attr_lazer));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.attr_water));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.attr_air));
				viwers[Windows.AttrAfter.ToString()].View( varBuffer);
				TextColorUpdate( Windows.AttrBefore, Windows.AttrAfter);
			}
			else
			{
				viwers[Windows.AttrAfter.ToString()].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Same eight abnormal-state slots and conversion as the character armor overload.
	/// </summary>
	void abnrViewUpdate( NR_parts_user_tank_base param, NR_parts_user_tank_base compare)
	{
		List<int> varBuffer = new List<int>();
		varBuffer.Add( AppUtility.ToleranceViewParam(param.abnr_poison));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.abnr_acid));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.abnr_paralysis));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.abnr_sleep));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.abnr_chaos));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.abnr_flame));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.abnr_freeze));
		varBuffer.Add( AppUtility.ToleranceViewParam(param.abnr_gas));
		viwers[Windows.AbnrBefore.ToString()].View( varBuffer);
		
		if(viwers.ContainsKey( Windows.AbnrAfter.ToString()))
		{
			if( compare != null)
			{
				viwers[Windows.AbnrAfter.ToString()].gameObject.SetActive(true);
				varBuffer = new List<int>();
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.abnr_poison));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.abnr_acid));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.abnr_paralysis));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.abnr_sleep));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.abnr_chaos));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.abnr_flame));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.abnr_freeze));
				varBuffer.Add( AppUtility.ToleranceViewParam(compare.abnr_gas));
				viwers[Windows.AbnrAfter.ToString()].View( varBuffer);
				TextColorUpdate( Windows.AbnrBefore, Windows.AbnrAfter);
			}
			else
			{
				viwers[Windows.AbnrAfter.ToString()].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Pairs labels by their index in each window's GetComponentsInChildren result, so both windows
	/// need matching label hierarchies. The After window must also have at least as many labels as
	/// the Before window.
	/// </summary>
	void TextColorUpdate( Windows wnd_be, Windows wnd_af)
	{
		// Only the After window is checked; every caller has already used the Before window.
		if(viwers.ContainsKey( wnd_af.ToString()) == false)
			return;

		UILabel[] label_array_be = viwers[wnd_be.ToString()].GetComponentsInChildren<UILabel>();
		UILabel[] label_array_af = viwers[wnd_af.ToString()].GetComponentsInChildren<UILabel>();
		for( int i = 0; i < label_array_be.Length; i++)
		{
			// int.Parse requires every label in both windows to hold plain integer text; a label
			// with a sign prefix or a unit suffix would not parse.
			int before = int.Parse(label_array_be[i].text);
			int after = int.Parse(label_array_af[i].text);
			// Example: before 10 and after 12 gives Blue, after 8 gives Red, and after 10 gives
			// White. The three branches cover every case, so each After label gets a color.
			if( after == before)
			{
				label_array_af[i].color = MLTextColor.White;
			}
			else if( after > before)
			{
				label_array_af[i].color = MLTextColor.Blue;
			}
			else if( after < before)
			{
				label_array_af[i].color = MLTextColor.Red;
			}
		}
	}

	/// <summary>
	/// HP and SP icons are mutually exclusive: character items show HP, tank items show SP.
	/// </summary>
	void setHP()
	{
		m_sp_hp.enabled = true;
		m_sp_sp.enabled = false;
	}

	void setSP()
	{
		m_sp_hp.enabled = false;
		m_sp_sp.enabled = true;
	}

	/// <summary>
	/// Weapon layout: shows the offense attribute icon and hides the abnormal-state heading and
	/// both abnormal windows. AbnrBefore must exist, since it is indexed without a check.
	/// </summary>
	void setWeapon()
	{
		m_sp_attr_offense.enabled = true;
		m_sp_attr_defense.enabled = false;

		m_obj_abnr.SetActive(false);
		viwers[Windows.AbnrBefore.ToString()].gameObject.SetActive(false);
		if(viwers.ContainsKey( Windows.AbnrAfter.ToString()))
		{
			viwers[Windows.AbnrAfter.ToString()].gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Equipment layout: the reverse of setWeapon. AbnrAfter is turned on here, and abnrViewUpdate
	/// may hide it again when there is no comparison item.
	/// </summary>
	void setEquip()
	{
		m_sp_attr_offense.enabled = false;
		m_sp_attr_defense.enabled = true;

		m_obj_abnr.SetActive(true);
		viwers[Windows.AbnrBefore.ToString()].gameObject.SetActive(true);
		if(viwers.ContainsKey( Windows.AbnrAfter.ToString()))
		{
			viwers[Windows.AbnrAfter.ToString()].gameObject.SetActive(true);
		}
	}
}
