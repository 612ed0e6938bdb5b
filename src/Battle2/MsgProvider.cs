/*
 * Gives battle code its display strings as static read-only properties, each looking up the
 * string-table key of the same name through TextGet.GetText every time it is read. The class keeps
 * no state of its own, so a property returns whatever the text lookup yields at that moment.
 */
namespace Battle2
{
	/// <summary>
	/// To add a message, add a key to StringTableKeys.KEY and a property here that passes that key;
	/// each property name and its key are kept identical.
	/// </summary>
	public class MsgProvider
	{
		public static string BATTLE_MESSAGE_SELECT_YOUR_ACTION {
			get{ return TextGet.GetText (StringTableKeys.KEY.BATTLE_MESSAGE_SELECT_YOUR_ACTION); }
		}
		
		public static string BATTLE_MESSAGE_ESCAPE_SUCCESS {
			get{ return TextGet.GetText (StringTableKeys.KEY.BATTLE_MESSAGE_ESCAPE_SUCCESS); }
		}
		
		public static string BATTLE_MESSAGE_ESCAPE_FAIL {
			get{ return TextGet.GetText (StringTableKeys.KEY.BATTLE_MESSAGE_ESCAPE_FAIL); }
		}
		
		public static string BATTLE_MESSAGE_AUTO_BATTLE {
			get{ return TextGet.GetText (StringTableKeys.KEY.BATTLE_MESSAGE_AUTO_BATTLE); }
		}
		
		public static string BATTLE_MESSAGE_ENEMY_FIRST_ATTACK {
			get{ return TextGet.GetText (StringTableKeys.KEY.BATTLE_MESSAGE_ENEMY_FIRST_ATTACK); }
		}
		
		public static string BATTLE_MESSAGE_PLAYER_FIRST_ATTACK {
			get{ return TextGet.GetText (StringTableKeys.KEY.BATTLE_MESSAGE_PLAYER_FIRST_ATTACK); }
		}
				public static string BATTLE_MESSAGE_TOTAL_DEFEAT {
			get{ return TextGet.GetText (StringTableKeys.KEY.BATTLE_MESSAGE_TOTAL_DEFEAT); }
		}
		
		public static string BATTLE_MESSAGE_LOSE {
			get{ return TextGet.GetText (StringTableKeys.KEY.BATTLE_MESSAGE_LOSE); }
		}
		
		public static string BATTLE_MESSAGE_WIN {
			get{ return TextGet.GetText (StringTableKeys.KEY.BATTLE_MESSAGE_WIN); }
		}
		
		public static string BATTLE_MESSAGE_SELECT_ACTION {
			get{ return TextGet.GetText (StringTableKeys.KEY.BATTLE_MESSAGE_SELECT_ACTION); }
		}
		
		public static string BATTLE_MESSAGE_FAIL_ACTION_PARALYSIS {
			get{ return TextGet.GetText (StringTableKeys.KEY.BATTLE_MESSAGE_FAIL_ACTION_PARALYSIS); }
		}
		
		public static string BATTLE_MESSAGE_NO_AVAIL {
			get{ return TextGet.GetText (StringTableKeys.KEY.BATTLE_MESSAGE_NO_AVAIL); }
		}

		/// <summary>
		/// The two weapon descriptions come from the same string table as the battle messages, so
		/// this one provider covers both kinds of text.
		/// </summary>
		public static string AVATAR_WEAPON_EMPTY_HAND_DESCRIPTION {
			get{ return TextGet.GetText (StringTableKeys.KEY.AVATAR_WEAPON_EMPTY_HAND_DESCRIPTION); }
		}
		
		public static string TANK_WEAPON_TACKLE_DESCRIPTION {
			get{ return TextGet.GetText (StringTableKeys.KEY.TANK_WEAPON_TACKLE_DESCRIPTION); }
		}
		
		public static string BATTLE_MESSAGE_ATTACK_FAIL {
			get{ return TextGet.GetText (StringTableKeys.KEY.BATTLE_MESSAGE_ATTACK_FAIL); }
		}
		
		public static string BATTLE_TARGET_MANY_SUFFIX {
			get{ return TextGet.GetText (StringTableKeys.KEY.BATTLE_TARGET_MANY_SUFFIX); }
		}

		// R50.
		public static string battle_weapon_select_bare_knuckle {
			// From here on, properties use the string table's lower-case key names unchanged, so
			// each property name still matches its key letter for letter.
			get { return TextGet.GetText(StringTableKeys.KEY.battle_weapon_select_bare_knuckle); }
		}
		public static string battle_weapon_select_charge_attack {
			get { return TextGet.GetText(StringTableKeys.KEY.battle_weapon_select_charge_attack); }
		}
		/// <summary>
		/// The three power-difference texts come in steps named hard, delicate and even; the caller
		/// picks which step to show, not this class.
		/// </summary>
		public static string continue_modal_information_defeat_rate {
			get { return TextGet.GetText(StringTableKeys.KEY.continue_modal_information_defeat_rate); }
		}
		public static string continue_modal_information_power_difference_hard {
			get { return TextGet.GetText(StringTableKeys.KEY.continue_modal_information_power_difference_hard); }
		}
		public static string continue_modal_information_power_difference_delicate {
			get { return TextGet.GetText(StringTableKeys.KEY.continue_modal_information_power_difference_delicate); }
		}
		public static string continue_modal_information_power_difference_even {
			get { return TextGet.GetText(StringTableKeys.KEY.continue_modal_information_power_difference_even); }
		}
	}
}
