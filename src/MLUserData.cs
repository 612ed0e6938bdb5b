/*
 * Keeps the user's game state on the client as in-memory tables and serves it through read-only
 * properties; most tables are dictionaries keyed by a long id taken from each record. Each table
 * is written through a private property whose setter first sets a bit in the static MASKUSERTBL
 * mask, so IsUpdate_USERTBL can later report which tables were replaced; changes made inside an
 * existing dictionary do not touch the mask. Set... methods take record arrays and either merge
 * them into a table, rebuild it, or clear and refill it. Get...Data methods look records up by key
 * and can assert through AppUtility.Assert when a key is missing. Further methods combine tables
 * into equipment filters, warehouse slot counts and a sell-price multiplier, and schedule local
 * notifications from develop and dismantle completion times.
 */
using System.Collections.Generic;
using UniLinq;
using SaveData.MemoryTable;

/// <summary>
/// Instances have no constructor logic, so every table field starts null and is created by the
/// first Set... call that needs it. Any getter or helper that indexes a table before its setter has
/// run hits a null dictionary. The dirty mask is static, so all instances of the class share it.
/// </summary>
public class MLUserData {
	/// <summary>
	/// Bit set of tables that have been replaced. Bit n stands for the MLUSERTBL value whose low
	/// six bits equal n. Within this class only Update_MASKUSERTBL writes it, and only by OR-ing,
	/// so bits pile up and this class never clears them.
	/// </summary>
	public static long	MASKUSERTBL = 0;

	/// <summary>
	/// Backing stores for the private m_ properties further down. Code in this class reads and
	/// writes them only through those properties, and that is what keeps the dirty mask in step;
	/// assigning a field directly would store the value without marking its bit.
	/// </summary>
	private NR_parts_user                                         __user;
	private Dictionary<long, NR_parts_user>                       __user_list;
	private Dictionary<long, NR_parts_user_summary>               __user_summary_list;
	private Dictionary<long, NR_parts_user_friend>                __user_friend_list;
	private NR_parts_user_transition                              __user_transition;
	private Dictionary<long, NR_parts_ranking_employ>             __ranking_employ_list;
	private NR_parts_user_login                                   __user_login;
	private NR_parts_user_param                                   __user_param;
	private NR_parts_user_detail                                  __user_detail;
	private Dictionary<long, NR_parts_user_team>                  __user_team_list;
	private Dictionary<long, NR_parts_user_thumbnail>             __user_thumbnail_list;
	private NR_parts_user_doping __user_doping;
	private Dictionary<long, NR_parts_user_character>             __user_character_list;
	private Dictionary<long, NR_parts_user_character_param>       __user_character_param_list;
	private Dictionary<long, NR_parts_user_character_weapon>      __user_character_weapon_list;
	private Dictionary<long, NR_parts_user_character_armor>       __user_character_armor_list;
	private Dictionary<long, NR_parts_user_character_skill>       __user_character_skill_list;
	private Dictionary<long, NR_parts_user_tool>                  __user_tool_list;
	private Dictionary<long, NR_parts_user_tank>                  __user_tank_list;
	private Dictionary<long, NR_parts_user_tank_base>             __user_tank_base_list;
	private Dictionary<long, NR_parts_user_tank_parts>            __user_tank_parts_list;
	private Dictionary<long, NR_parts_user_tank_other>            __user_tank_other_list;
	private Dictionary<long, NR_parts_user_tank_shell>            __user_tank_shell_list;
	private Dictionary<long, NR_parts_user_mail>                  __user_mail_list;
	private Dictionary<long, NR_parts_user_present>               __user_present_list;
	private Dictionary<long, NR_parts_user_map>                   __user_map_list;
	private Dictionary<long, NR_parts_user_map_flag>              __user_map_flag_list;
	private Dictionary<long, NR_parts_user_object_detail>         __user_object_detail_list;
	private Dictionary<long, NR_parts_user_camp>                  __user_camp_list;
	private Dictionary<long, NR_parts_user_guest>				  __user_guest_list;
	private Dictionary<long, NR_parts_user_talk>                  __user_talk_list;
	private Dictionary<long, NR_parts_user_quest>                 __user_quest_list;
	private Dictionary<long, NR_parts_user_target>                __user_target_list;
	private Dictionary<long, NR_parts_user_wanted>                __user_wanted_list;
	private Dictionary<long, NR_parts_user_enemy>                 __user_enemy_list;
	private Dictionary<long, NR_parts_user_develop>               __user_develop_list;
	private Dictionary<long, NR_parts_user_dismantle>             __user_dismantle_list;
	private Dictionary<long, NR_parts_user_title>                 __user_title_list;
	private Dictionary<long, NR_parts_user_dismissal>             __user_dismissal_list;
	private Dictionary<long, NR_parts_user_employed_history>      __user_employed_history_list;
	private Dictionary<long, NR_parts_user_login_bonus_history>   __user_login_bonus_history_list;
	private Dictionary<long, NR_parts_user_gacha_count>           __user_gacha_count_list;
	private Dictionary<long, NR_parts_user_shop_count>            __user_shop_count_list;
	private Dictionary<long, NR_parts_user_count>                 __user_count_list;
	private Dictionary<long, NR_parts_user_charge_ticket>         __user_charge_ticket_list;
	private Dictionary<long, NR_parts_user_voice_pack>            __user_voice_pack_list;
	private Dictionary<long, NR_parts_user_get_item>              __user_get_item_list;

	/// <summary>
	/// These two tables are keyed by string ids taken from the records (dungeon_id and wanted_id)
	/// rather than by a numeric id, and their setters rebuild them from scratch on each call.
	/// </summary>
	private Dictionary <string, NR_parts_dungeon_quest_mark>      __dungeon_quest_mark;
	private Dictionary <string, NR_parts_wanted_quest_mark>       __wanted_quest_mark;

	private Dictionary<long, NR_parts_user_tank_decal>            __user_tank_decal_list;

	/// <summary>
	/// Stack size used by GetWarehouseContentsNum. A stack of n items takes n / 99 + 1 slots under
	/// integer division, so 1 to 98 items take one slot and exactly 99 items already take two.
	/// </summary>
	readonly int item_par_slot = 99;

	/// <summary>
	/// Marks one table as replaced. Every m_ property setter calls it before storing the new value,
	/// so the bit is set even when the new value is null or is the same object as before.
	/// </summary>
	private static void Update_MASKUSERTBL(MLUSERTBL tbl)
	{
		// Masking with 0x3F keeps the shift count in 0..63, which C# also does for any shift of a
		// long. For example, an enum value of 3 sets mask bit value 8, and a value of 67 would
		// land on that same bit.
		MASKUSERTBL |= (1L << ((int)tbl & 0x3F));
	}
	/// <summary>
	/// Reports whether the table's bit has been set. The shift here is not masked, yet it selects
	/// the same bit as the setter, because C# uses only the low six bits of the shift count when
	/// the left operand is a long.
	/// </summary>
	public static bool IsUpdate_USERTBL(MLUSERTBL tbl)
	{
		return ((MASKUSERTBL & (1L << (int)tbl)) != 0);
	}

	/// <summary>
	/// Read-only views of the tables. Each getter returns the live object, not a copy, so a caller
	/// can add entries to a dictionary it got here or clear it. Such in-place changes do not mark
	/// the dirty mask.
	/// </summary>
	public NR_parts_user																								user										{get{return m_user;}}
	public Dictionary<long    , NR_parts_user>                                                                  user_list                                   {get{return m_user_list                                   ;}}
	public Dictionary<long    , NR_parts_user_summary>                                                          user_summary_list                           {get{return m_user_summary_list                           ;}}
	public Dictionary<long    , NR_parts_user_friend>                                                           user_friend_list                            {get{return m_user_friend_list                            ;}}
	public NR_parts_user_transition																						user_transition								{get{return m_user_transition;}}
	public Dictionary<long    , NR_parts_ranking_employ>                                                        ranking_employ_list                         {get{return m_ranking_employ_list                         ;}}
	public NR_parts_user_login																							user_login									{get{return m_user_login									;}}
	public NR_parts_user_param                                                                                  user_param                                  {get{return m_user_param                                  ;}}
	public NR_parts_user_detail                                                                                 user_detail                                 {get{return m_user_detail                                 ;}}
	public Dictionary<long    , NR_parts_user_team>                                                             user_team_list                              {get{return m_user_team_list                              ;}}
	public Dictionary<long    , NR_parts_user_thumbnail>                                                        user_thumbnail_list                         {get{return m_user_thumbnail_list                         ;}}
	public NR_parts_user_doping																							user_doping									{get{return m_user_doping									;}}
	public Dictionary<long    , NR_parts_user_character>                                                        user_character_list                         {get{return m_user_character_list                         ;}}
	public Dictionary<long    , NR_parts_user_character_param>                                                  user_character_param_list                   {get{return m_user_character_param_list                   ;}}
	public Dictionary<long    , NR_parts_user_character_weapon>                                                 user_character_weapon_list                  {get{return m_user_character_weapon_list                  ;}}
	public Dictionary<long    , NR_parts_user_character_armor>                                                  user_character_armor_list                   {get{return m_user_character_armor_list                   ;}}
	public Dictionary<long    , NR_parts_user_character_skill>                                                  user_character_skill_list                   {get{return m_user_character_skill_list                   ;}}
	public Dictionary<long    , NR_parts_user_tool>                                                             user_tool_list                              {get{return m_user_tool_list                              ;}}
	public Dictionary<long    , NR_parts_user_tank>                                                             user_tank_list                              {get{return m_user_tank_list                              ;}}
	public Dictionary<long    , NR_parts_user_tank_base>                                                        user_tank_base_list                         {get{return m_user_tank_base_list                         ;}}
	public Dictionary<long    , NR_parts_user_tank_parts>                                                       user_tank_parts_list                        {get{return m_user_tank_parts_list                        ;}}
	public Dictionary<long    , NR_parts_user_tank_other>                                                       user_tank_other_list                        {get{return m_user_tank_other_list                        ;}}
	public Dictionary<long    , NR_parts_user_tank_shell>                                                       user_tank_shell_list                        {get{return m_user_tank_shell_list                        ;}}
	public Dictionary<long    , NR_parts_user_mail>                                                             user_mail_list                              {get{return m_user_mail_list                              ;}}
	public Dictionary<long    , NR_parts_user_present>                                                           user_present_list                           {get{return m_user_present_list                           ;}}
	public Dictionary<long    , NR_parts_user_map>                                                              user_map_list                               {get{return m_user_map_list                               ;}}
	public Dictionary<long    , NR_parts_user_map_flag>                                                         user_map_flag_list                          {get{return m_user_map_flag_list                          ;}}
	public Dictionary<long    , NR_parts_user_object_detail>                                                    user_object_detail_list                     {get{return m_user_object_detail_list                     ;}}
	public Dictionary<long    , NR_parts_user_camp>                                                             user_camp_list                              {get{return m_user_camp_list                              ;}}
	public Dictionary<long    , NR_parts_user_guest>											                    user_guest_list								{get{return m_user_guest_list							  ;}}
	public Dictionary<long    , NR_parts_user_talk>                                                             user_talk_list                              {get{return m_user_talk_list                              ;}}
	public Dictionary<long    , NR_parts_user_quest>                                                            user_quest_list                             {get{return m_user_quest_list                             ;}}
	public Dictionary<long    , NR_parts_user_target>                                                           user_target_list                            {get{return m_user_target_list                            ;}}
	public Dictionary<long    , NR_parts_user_wanted>                                                           user_wanted_list                            {get{return m_user_wanted_list                            ;}}
	public Dictionary<long    , NR_parts_user_enemy>                                                            user_enemy_list                             {get{return m_user_enemy_list                             ;}}
	public Dictionary<long    , NR_parts_user_develop>                                                          user_develop_list                           {get{return m_user_develop_list                           ;}}
	public Dictionary<long    , NR_parts_user_dismantle>                                                        user_dismantle_list                         {get{return m_user_dismantle_list                         ;}}
	public Dictionary<long    , NR_parts_user_title>                                                            user_title_list                             {get{return m_user_title_list                             ;}}
	public Dictionary<long    , NR_parts_user_dismissal>                                                        user_dismissal_list                         {get{return m_user_dismissal_list                         ;}}
	public Dictionary<long    , NR_parts_user_employed_history>                                                 user_employed_history_list                  {get{return m_user_employed_history_list                  ;}}
	public Dictionary<long    , NR_parts_user_login_bonus_history>                                              user_login_bonus_history_list               {get{return m_user_login_bonus_history_list               ;}}
	public Dictionary<long    , NR_parts_user_gacha_count>                                                      user_gacha_count_list                       {get{return m_user_gacha_count_list                       ;}}
	public Dictionary<long    , NR_parts_user_shop_count>                                                       user_shop_count_list                        {get{return m_user_shop_count_list                        ;}}
	public Dictionary<long    , NR_parts_user_count>                                                            user_count_list                             {get{return m_user_count_list                             ;}}
	public Dictionary<long    , NR_parts_user_charge_ticket>                                                    user_charge_ticket_list                     {get{return m_user_charge_ticket_list                     ;}}
	public Dictionary<long    , NR_parts_user_voice_pack>                                                       user_voice_pack_list                        {get{return m_user_voice_pack_list                        ;}}
	public Dictionary<long    , NR_parts_user_get_item>                                                         user_get_item_list                          {get{return m_user_get_item_list                          ;}}
	/// <summary>
	/// Same live-reference behaviour for the two string-keyed tables and the decal table.
	/// </summary>
	public Dictionary<string, NR_parts_dungeon_quest_mark>     dungeon_quest_mark   {get {return m_dungeon_quest_mark;}}
	public Dictionary<string, NR_parts_wanted_quest_mark>      wanted_quest_mark    {get {return m_wanted_quest_mark;}}
	public Dictionary<long    , NR_parts_user_tank_decal>                                                       user_tank_decal_list                        {get{return m_user_tank_decal_list                        ;}}

	/// <summary>
	/// Private write path for each table: the setter records the table's MLUSERTBL bit and then
	/// stores the value, so code here replaces a table by assigning the m_ property. Reading
	/// through these getters never touches the mask. That is why statements such as
	/// m_user_team_list[id] = team, or Clear() on an existing dictionary, leave the table's bit as
	/// it was.
	/// </summary>
	private NR_parts_user                                         m_user                                  {get{return __user                                  ;}set{Update_MASKUSERTBL(MLUSERTBL.USER                                  );__user                                  = value;}}
	private Dictionary<long    , NR_parts_user>                   m_user_list                             {get{return __user_list                             ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_LIST                             );__user_list                             = value;}}
	private Dictionary<long    , NR_parts_user_summary>           m_user_summary_list                     {get{return __user_summary_list                     ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_SUMMARY_LIST                     );__user_summary_list                     = value;}}
	private Dictionary<long    , NR_parts_user_friend>            m_user_friend_list                      {get{return __user_friend_list                      ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_FRIEND_LIST                      );__user_friend_list                      = value;}}
	private NR_parts_user_transition                              m_user_transition                       {get{return __user_transition                       ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_TRANSITION                       );__user_transition                       = value;}}
	private Dictionary<long    , NR_parts_ranking_employ>         m_ranking_employ_list                   {get{return __ranking_employ_list                   ;}set{Update_MASKUSERTBL(MLUSERTBL.RANKING_EMPLOY_LIST                   );__ranking_employ_list                   = value;}}
	private NR_parts_user_login                                   m_user_login                            {get{return __user_login                            ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_LOGIN                            );__user_login                            = value;}}
	private NR_parts_user_param                                   m_user_param                            {get{return __user_param                            ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_PARAM                            );__user_param                            = value;}}
	private NR_parts_user_detail                                  m_user_detail                           {get{return __user_detail                           ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_DETAIL                           );__user_detail                           = value;}}
	private Dictionary<long    , NR_parts_user_team>              m_user_team_list                        {get{return __user_team_list                        ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_TEAM_LIST                        );__user_team_list                        = value;}}
	private Dictionary<long    , NR_parts_user_thumbnail>         m_user_thumbnail_list                   {get{return __user_thumbnail_list                   ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_THUMBNAIL_LIST                   );__user_thumbnail_list                   = value;}}
	private NR_parts_user_doping	m_user_doping	{get{return __user_doping;}set{Update_MASKUSERTBL(MLUSERTBL.USER_DOPING);__user_doping = value;}}
	private Dictionary<long    , NR_parts_user_character>         m_user_character_list                   {get{return __user_character_list                   ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_CHARACTER_LIST                   );__user_character_list                   = value;}}
	private Dictionary<long    , NR_parts_user_character_param>   m_user_character_param_list             {get{return __user_character_param_list             ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_CHARACTER_PARAM_LIST             );__user_character_param_list             = value;}}
	private Dictionary<long    , NR_parts_user_character_weapon>  m_user_character_weapon_list            {get{return __user_character_weapon_list            ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_CHARACTER_WEAPON_LIST            );__user_character_weapon_list            = value;}}
	private Dictionary<long    , NR_parts_user_character_armor>   m_user_character_armor_list             {get{return __user_character_armor_list             ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_CHARACTER_ARMOR_LIST             );__user_character_armor_list             = value;}}
	private Dictionary<long    , NR_parts_user_character_skill>   m_user_character_skill_list             {get{return __user_character_skill_list             ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_CHARACTER_SKILL_LIST             );__user_character_skill_list             = value;}}
	private Dictionary<long    , NR_parts_user_tool>              m_user_tool_list                        {get{return __user_tool_list                        ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_TOOL_LIST                        );__user_tool_list                        = value;}}
	private Dictionary<long    , NR_parts_user_tank>              m_user_tank_list                        {get{return __user_tank_list                        ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_TANK_LIST                        );__user_tank_list                        = value;}}
	private Dictionary<long    , NR_parts_user_tank_base>         m_user_tank_base_list                   {get{return __user_tank_base_list                   ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_TANK_BASE_LIST                   );__user_tank_base_list                   = value;}}
	private Dictionary<long    , NR_parts_user_tank_parts>        m_user_tank_parts_list                  {get{return __user_tank_parts_list                  ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_TANK_PARTS_LIST                  );__user_tank_parts_list                  = value;}}
	private Dictionary<long    , NR_parts_user_tank_other>        m_user_tank_other_list                  {get{return __user_tank_other_list                  ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_TANK_OTHER_LIST                  );__user_tank_other_list                  = value;}}
	private Dictionary<long    , NR_parts_user_tank_shell>        m_user_tank_shell_list                  {get{return __user_tank_shell_list                  ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_TANK_SHELL_LIST                  );__user_tank_shell_list                  = value;}}
	private Dictionary<long    , NR_parts_user_mail>              m_user_mail_list                        {get{return __user_mail_list                        ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_MAIL_LIST                        );__user_mail_list                        = value;}}
	private Dictionary<long    , NR_parts_user_present>            m_user_present_list                     {get{return __user_present_list                     ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_PRESENT_LIST                     );__user_present_list                     = value;}}
	private Dictionary<long    , NR_parts_user_map>               m_user_map_list                         {get{return __user_map_list                         ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_MAP_LIST                         );__user_map_list                         = value;}}
	private Dictionary<long    , NR_parts_user_map_flag>          m_user_map_flag_list                    {get{return __user_map_flag_list                    ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_MAP_FLAG_LIST                    );__user_map_flag_list                    = value;}}
	private Dictionary<long    , NR_parts_user_object_detail>     m_user_object_detail_list               {get{return __user_object_detail_list               ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_OBJECT_DETAIL_LIST               );__user_object_detail_list               = value;}}
	private Dictionary<long    , NR_parts_user_camp>              m_user_camp_list                        {get{return __user_camp_list                        ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_CAMP_LIST                        );__user_camp_list                        = value;}}
	private Dictionary<long    , NR_parts_user_guest>             m_user_guest_list                       {get{return __user_guest_list                       ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_GUEST_LIST                       );__user_guest_list                       = value;}}
	private Dictionary<long    , NR_parts_user_talk>              m_user_talk_list                        {get{return __user_talk_list                        ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_TALK_LIST                        );__user_talk_list                        = value;}}
	private Dictionary<long    , NR_parts_user_quest>             m_user_quest_list                       {get{return __user_quest_list                       ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_QUEST_LIST                       );__user_quest_list                       = value;}}
	private Dictionary<long    , NR_parts_user_target>            m_user_target_list                      {get{return __user_target_list                      ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_TARGET_LIST                      );__user_target_list                      = value;}}
	private Dictionary<long    , NR_parts_user_wanted>            m_user_wanted_list                      {get{return __user_wanted_list                      ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_WANTED_LIST                      );__user_wanted_list                      = value;}}
	private Dictionary<long    , NR_parts_user_enemy>             m_user_enemy_list                       {get{return __user_enemy_list                       ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_ENEMY_LIST                       );__user_enemy_list                       = value;}}
	private Dictionary<long    , NR_parts_user_develop>           m_user_develop_list                     {get{return __user_develop_list                     ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_DEVELOP_LIST                     );__user_develop_list                     = value;}}
	private Dictionary<long    , NR_parts_user_dismantle>         m_user_dismantle_list                   {get{return __user_dismantle_list                   ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_DISMANTLE_LIST                   );__user_dismantle_list                   = value;}}
	private Dictionary<long    , NR_parts_user_title>             m_user_title_list                       {get{return __user_title_list                       ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_TITLE_LIST                       );__user_title_list                       = value;}}
	private Dictionary<long    , NR_parts_user_dismissal>         m_user_dismissal_list                   {get{return __user_dismissal_list                   ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_DISMISSAL_LIST                   );__user_dismissal_list                   = value;}}
	private Dictionary<long    , NR_parts_user_employed_history>  m_user_employed_history_list            {get{return __user_employed_history_list            ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_EMPLOYED_HISTORY_LIST            );__user_employed_history_list            = value;}}
	private Dictionary<long    , NR_parts_user_login_bonus_history> m_user_login_bonus_history_list        {get{return __user_login_bonus_history_list         ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_LOGIN_BONUS_HISTORY_LIST         );__user_login_bonus_history_list         = value;}}
	private Dictionary<long    , NR_parts_user_gacha_count>       m_user_gacha_count_list                 {get{return __user_gacha_count_list                 ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_GACHA_COUNT_LIST                 );__user_gacha_count_list                 = value;}}
	private Dictionary<long    , NR_parts_user_shop_count>        m_user_shop_count_list                  {get{return __user_shop_count_list                  ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_SHOP_COUNT_LIST                  );__user_shop_count_list                  = value;}}
	private Dictionary<long    , NR_parts_user_count>             m_user_count_list                       {get{return __user_count_list                       ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_COUNT_LIST                       );__user_count_list                       = value;}}
	private Dictionary<long    , NR_parts_user_charge_ticket>     m_user_charge_ticket_list               {get{return __user_charge_ticket_list               ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_CHARGE_TICKET_LIST               );__user_charge_ticket_list               = value;}}
	private Dictionary<long    , NR_parts_user_voice_pack>        m_user_voice_pack_list                  {get{return __user_voice_pack_list                  ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_VOICE_PACK_LIST                  );__user_voice_pack_list                  = value;}}
	private Dictionary<long    , NR_parts_user_get_item>          m_user_get_item_list                    {get{return __user_get_item_list                    ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_GET_ITEM_LIST                    );__user_get_item_list                    = value;}}
	private Dictionary <string, NR_parts_dungeon_quest_mark>      m_dungeon_quest_mark                    {get {return __dungeon_quest_mark;                            } set {Update_MASKUSERTBL(MLUSERTBL.DUNGEON_QUEST_MARK); __dungeon_quest_mark = value;}}
	private Dictionary <string, NR_parts_wanted_quest_mark>      m_wanted_quest_mark                    {get {return __wanted_quest_mark;                            } set {Update_MASKUSERTBL(MLUSERTBL.WANTED_QUEST_MARK); __wanted_quest_mark = value;}}
	private Dictionary<long    , NR_parts_user_tank_decal>        m_user_tank_decal_list                  {get{return __user_tank_decal_list                  ;}set{Update_MASKUSERTBL(MLUSERTBL.USER_TALK_DECAL_LIST                  );__user_tank_decal_list                  = value;}}

	/// <summary>
	/// Name passed to LocalFileManager.LoadBF when the develop and dismantle setters read the saved
	/// NoticeData notification switches.
	/// </summary>
	string m_localPushFileName = "MyNoticeData";

	/// 全クリア
	public void Clean() {
		// Dictionary tables are emptied in place and single-record tables are set to null.
		// Clearing through the getter keeps the same dictionary object and leaves its dirty bit
		// alone, so references taken earlier from the public properties now see an empty table.
		// Tables that were never created stay null. m_user is not touched by this method.
		if (m_user_list                                        != null) {m_user_list                                        .Clear();}
		if (m_user_summary_list                                != null) {m_user_summary_list                                .Clear();}
		if (m_user_friend_list                                 != null) {m_user_friend_list                                 .Clear();}
		// Single-record tables are assigned null through their setters. Unlike the cleared
		// dictionaries, these assignments do mark their dirty bits, and the same applies to the
		// doping record further down.
		m_user_transition                              = null;
		if (m_ranking_employ_list                              != null) {m_ranking_employ_list                              .Clear();}
		m_user_login                                   = null;
		m_user_param                                   = null;
		m_user_detail                                  = null;
		if (m_user_team_list                                   != null) {m_user_team_list                                   .Clear();}
		if (m_user_thumbnail_list                              != null) {m_user_thumbnail_list                              .Clear();}
		m_user_doping = null;
		if (m_user_character_list                              != null) {m_user_character_list                              .Clear();}
		if (m_user_character_param_list                        != null) {m_user_character_param_list                        .Clear();}
		if (m_user_character_weapon_list                       != null) {m_user_character_weapon_list                       .Clear();}
		if (m_user_character_armor_list                        != null) {m_user_character_armor_list                        .Clear();}
		if (m_user_character_skill_list                        != null) {m_user_character_skill_list                        .Clear();}
		if (m_user_tool_list                                   != null) {m_user_tool_list                                   .Clear();}
		if (m_user_tank_list                                   != null) {m_user_tank_list                                   .Clear();}
		if (m_user_tank_base_list                              != null) {m_user_tank_base_list                              .Clear();}
		if (m_user_tank_parts_list                             != null) {m_user_tank_parts_list                             .Clear();}
		if (m_user_tank_other_list                             != null) {m_user_tank_other_list                             .Clear();}
		if (m_user_tank_shell_list                             != null) {m_user_tank_shell_list                             .Clear();}
		if (m_user_mail_list                                   != null) {m_user_mail_list                                   .Clear();}
		if (m_user_present_list                                != null) {m_user_present_list                                .Clear();}
		if (m_user_map_list                                    != null) {m_user_map_list                                    .Clear();}
		if (m_user_map_flag_list                               != null) {m_user_map_flag_list                               .Clear();}
		if (m_user_object_detail_list                          != null) {m_user_object_detail_list                          .Clear();}
		if (m_user_camp_list                                   != null) {m_user_camp_list                                   .Clear();}
		if (m_user_guest_list                                  != null) {m_user_guest_list                                  .Clear();}
		if (m_user_talk_list                                   != null) {m_user_talk_list                                   .Clear();}
		if (m_user_quest_list                                  != null) {m_user_quest_list                                  .Clear();}
		if (m_user_target_list                                 != null) {m_user_target_list                                 .Clear();}
		if (m_user_wanted_list                                 != null) {m_user_wanted_list                                 .Clear();}
		if (m_user_enemy_list                                  != null) {m_user_enemy_list                                  .Clear();}
		if (m_user_develop_list                                != null) {m_user_develop_list                                .Clear();}
		if (m_user_dismantle_list                              != null) {m_user_dismantle_list                              .Clear();}
		if (m_user_title_list                                  != null) {m_user_title_list                                  .Clear();}
		if (m_user_dismissal_list                              != null) {m_user_dismissal_list                              .Clear();}
		if (m_user_employed_history_list                       != null) {m_user_employed_history_list                       .Clear();}
		if (m_user_login_bonus_history_list                    != null) {m_user_login_bonus_history_list                    .Clear();}
		if (m_user_gacha_count_list                            != null) {m_user_gacha_count_list                            .Clear();}
		if (m_user_shop_count_list                             != null) {m_user_shop_count_list                             .Clear();}
		if (m_user_count_list                                  != null) {m_user_count_list                                  .Clear();}
		if (m_user_charge_ticket_list                          != null) {m_user_charge_ticket_list                          .Clear();}
		if (m_user_voice_pack_list                             != null) {m_user_voice_pack_list                             .Clear();}
		if (m_user_get_item_list                               != null) {m_user_get_item_list                               .Clear();}
		if (m_dungeon_quest_mark                               != null) {m_dungeon_quest_mark                               .Clear();}
		if (m_wanted_quest_mark                                != null) {m_wanted_quest_mark                                .Clear();}
		if (m_user_tank_decal_list                             != null) {m_user_tank_decal_list                             .Clear();}
	}

	/// ユーザーログイン情報
	public void SetUserLogin(NR_parts_user_login i_user_login) {
		// A null argument is ignored, so a response without a login record keeps the previous one;
		// SetUserParam and SetUserDetail below follow the same rule.
		if (i_user_login != null) {
			m_user_login = i_user_login;
		}
	}

	/// ユーザーパラメータ
	public void SetUserParam(NR_parts_user_param i_user_param) {
		if (i_user_param != null) {
			m_user_param = i_user_param;
		}
	}

	/// ユーザー詳細
	public void SetUserDetail(NR_parts_user_detail i_user_detail) {
		if (i_user_detail != null) {
			m_user_detail = i_user_detail;
		}
	}

	/// ユーザーチームリスト
	public void SetUserTeamList(NR_parts_user_team[] i_user_team_list, bool bOverwrite = true) {
		// A null array leaves the current table exactly as it is, even when that table is itself
		// still null.
		if (i_user_team_list == null) {
			return;
		}
		// With bOverwrite true and a table already present, incoming teams are merged in: entries
		// with a matching user_team_id are replaced and all other entries stay. With bOverwrite
		// false, or with no table yet, a new empty dictionary is used, so only the incoming teams
		// remain. Only that second path marks the dirty bit.
		if (bOverwrite == false || m_user_team_list == null) {
			m_user_team_list = new Dictionary<long, NR_parts_user_team>();
		}
		foreach (NR_parts_user_team team in i_user_team_list) {
			// When an array repeats an id, the last occurrence wins, because the indexer
			// overwrites an existing entry where Add would throw.
			m_user_team_list[team.user_team_id] = team;
		}
	}

	/// <summary>
	/// Replaces the whole team table with a new dictionary built from the array, so teams missing
	/// from the array are dropped and the dirty bit is marked. A null array keeps the old table.
	/// </summary>
	public void SetUserTeamListOverwrite(NR_parts_user_team[] i_user_team_list, bool bOverwrite = true) {
		if (i_user_team_list == null) {
			return;
		}
		m_user_team_list = new Dictionary<long, NR_parts_user_team>();
		foreach (NR_parts_user_team team in i_user_team_list) {
			m_user_team_list[team.user_team_id] = team;
		}
	}

	/// ユーザーチーム
	public void SetUserTeam(NR_parts_user_team i_user_team) {
		// Replaces one team only when its id is already in the table; a team with an unknown id is
		// silently dropped rather than added. The table must exist, because ContainsKey on a null
		// dictionary reference throws NullReferenceException.
		if (i_user_team == null) {
			return;
		}
		if (m_user_team_list.ContainsKey(i_user_team.user_team_id) == true) {
			m_user_team_list[i_user_team.user_team_id] = i_user_team;
		}
	}

	/// ヘルパー
	public void SetUpCharacter(NR_parts_up_character i_up_character) {
		if(i_up_character == null) {
			return;
		}
	}

	/// <summary>
	/// This lookup has the same shape as every Get...Data(long, bool) method in this class. With
	/// bAssert false, a missing key gives null. With bAssert true, the presence check goes to
	/// AppUtility.Assert along with an error code, and the indexer runs afterwards anyway; if
	/// Assert returns, a missing key ends in KeyNotFoundException. In both modes a null table
	/// throws NullReferenceException.
	/// </summary>
	public NR_parts_user_team GetUserTeamData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_team_list.ContainsKey(i_key) == false)
				? null
				: m_user_team_list[i_key];
		}
		AppUtility.Assert(m_user_team_list.ContainsKey(i_key), "user_team_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_team_list[i_key]);
	}
	/// ユーザーサムネイルリスト
	public void SetUserThumbnailList(NR_parts_user_thumbnail[] i_user_thumbnail_list) {
		// Thumbnails are merged only, with no overwrite flag: entries missing from a later array
		// stay until Clean empties the table.
		if (i_user_thumbnail_list == null) {
			return;
		}
		if (m_user_thumbnail_list == null) {
			m_user_thumbnail_list = new Dictionary<long, NR_parts_user_thumbnail>();
		}
		foreach (NR_parts_user_thumbnail thumbnail in i_user_thumbnail_list) {
			m_user_thumbnail_list[thumbnail.user_thumbnail_id] = thumbnail;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the thumbnail table.
	/// </summary>
	public NR_parts_user_thumbnail GetUserThumbnailData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_thumbnail_list.ContainsKey(i_key) == false)
				? null
				: m_user_thumbnail_list[i_key];
		}
		AppUtility.Assert(m_user_thumbnail_list.ContainsKey(i_key), "user_thumbnail_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_thumbnail_list[i_key]);
	}
	/// ユーザーキャラクターリスト
	public void SetUserCharacterList(NR_parts_user_character[] i_user_character_list, bool bOverwrite = true) {
		if (i_user_character_list == null) {
			return;
		}
		// Same merge-or-rebuild rule as SetUserTeamList, keyed by user_character_id.
		if (bOverwrite == false || m_user_character_list == null) {
			m_user_character_list = new Dictionary<long, NR_parts_user_character>();
		}
		foreach (NR_parts_user_character chara in i_user_character_list) {
			m_user_character_list[chara.user_character_id] = chara;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the character table.
	/// </summary>
	public NR_parts_user_character GetUserCharacterData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_character_list.ContainsKey(i_key) == false)
				? null
				: m_user_character_list[i_key];
		}
		AppUtility.Assert(m_user_character_list.ContainsKey(i_key), "user_character_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_character_list[i_key]);
	}
	/// ヘルパー
	public NR_parts_user_character GetUserHelperData(bool bAssert = true)
	{
		// Finds the character record that stands for the helper named in user_detail. user_detail
		// must have been set before this call. When a helper id is present, the character table
		// must also exist.
		NR_parts_user_character findChara = null;
		// A helper_user_id of 0 means no helper is assigned. The method then asserts (only when
		// bAssert is true) and returns null without scanning.
		if (user_detail.helper_user_id == 0) {
			if (bAssert == true) {
				AppUtility.Assert(false, "user_character_listにヘルパーのデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
			}
			return null;
		} else {
			// Linear scan over all characters that stops at the first one whose helper_user_id
			// equals the detail's. If several match, the result follows the dictionary's
			// enumeration order.
			foreach (NR_parts_user_character chara in m_user_character_list.Values) {
				if (chara.helper_user_id.Equals(user_detail.helper_user_id)) {
					findChara = chara;
					break;
				}
			}
		}
		// A null result here means a helper id was set but no character carries it. The same
		// assertion message is used, and null is returned.
		if (findChara == null) {
			if (bAssert == true) {
				AppUtility.Assert(false, "user_character_listにヘルパーのデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
			}
		}
		return (findChara);
	}
	/// ユーザーキャラクター強化情報
	public void SetUserCharacterParam(NR_parts_user_character_param i_user_character_param) {
		// Unlike the update-only single-record setters for teams or weapons, this one adds the
		// record even when its key is new. The key is user_character_id, so the table holds at
		// most one param record per character. The table must already exist.
		if (i_user_character_param == null) {
			return;
		}
		m_user_character_param_list[i_user_character_param.user_character_id] = i_user_character_param;
	}
	public void SetUserCharacterParamList(NR_parts_user_character_param[] i_user_character_param_list, bool bOverwrite = true) {
		if (i_user_character_param_list == null) {
			return;
		}
		// Same merge-or-rebuild rule as SetUserTeamList. If one array holds two records for the
		// same character, the later one is kept.
		if (bOverwrite == false || m_user_character_param_list == null) {
			m_user_character_param_list = new Dictionary<long, NR_parts_user_character_param>();
		}
		foreach (NR_parts_user_character_param data in i_user_character_param_list) {
			m_user_character_param_list[data.user_character_id] = data;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData; the key is a user_character_id, not a row id.
	/// </summary>
	public NR_parts_user_character_param GetUserCharacterParamData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_character_param_list.ContainsKey(i_key) == false) 
				? null
				: m_user_character_param_list[i_key];
		}
		AppUtility.Assert(m_user_character_param_list.ContainsKey(i_key), "user_character_param_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_character_param_list[i_key]);
	}
	/// ユーザーキャラクター武器情報
	public void SetUserCharacterWeaponList(NR_parts_user_character_weapon[] i_user_character_weapon_list, bool bOverwrite = true) {
		if (i_user_character_weapon_list == null) {
			return;
		}
		// Keyed by user_character_weapon_id, with the same bOverwrite rule as SetUserTeamList.
		if (bOverwrite == false || m_user_character_weapon_list == null) {
			m_user_character_weapon_list = new Dictionary<long, NR_parts_user_character_weapon>();
		}
		foreach (NR_parts_user_character_weapon character_weapon in i_user_character_weapon_list) {
			m_user_character_weapon_list[character_weapon.user_character_weapon_id] = character_weapon;
		}
	}
	/// <summary>
	/// Update-only: a weapon whose id is not in the table yet is dropped, so new weapons have to
	/// arrive through SetUserCharacterWeaponList. The table must exist.
	/// </summary>
	public void SetUserCharacterWeapon(NR_parts_user_character_weapon i_user_character_weapon) {
		if (i_user_character_weapon == null) {
			return;
		}
		if (m_user_character_weapon_list.ContainsKey(i_user_character_weapon.user_character_weapon_id) == true) {
			m_user_character_weapon_list[i_user_character_weapon.user_character_weapon_id] = i_user_character_weapon;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the weapon table.
	/// </summary>
	public NR_parts_user_character_weapon GetUserCharacterWeaponData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_character_weapon_list.ContainsKey(i_key) == false)
				? null
				: m_user_character_weapon_list[i_key];
		}
		AppUtility.Assert(m_user_character_weapon_list.ContainsKey(i_key), "user_character_weapon_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_character_weapon_list[i_key]);
	}
	/// ユーザーキャラクター防具情報
	public void SetUserCharacterArmorList(NR_parts_user_character_armor[] i_user_character_armor_list, bool bOverwrite = true) {
		if (i_user_character_armor_list == null) {
			return;
		}
		// Keyed by user_character_armor_id, with the same bOverwrite rule as SetUserTeamList.
		if (bOverwrite == false || m_user_character_armor_list == null) {
			m_user_character_armor_list = new Dictionary<long, NR_parts_user_character_armor>();
		}
		foreach (NR_parts_user_character_armor character_armor in i_user_character_armor_list) {
			m_user_character_armor_list[character_armor.user_character_armor_id] = character_armor;
		}
	}
	/// <summary>
	/// Update-only, like SetUserCharacterWeapon: an armor record with an unknown id is not added.
	/// </summary>
	public void SetUserCharacterArmor(NR_parts_user_character_armor i_user_character_armor) {
		if (i_user_character_armor == null) {
			return;
		}
		if (m_user_character_armor_list.ContainsKey(i_user_character_armor.user_character_armor_id) == true) {
			m_user_character_armor_list[i_user_character_armor.user_character_armor_id] = i_user_character_armor;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the armor table.
	/// </summary>
	public NR_parts_user_character_armor GetUserCharacterArmorData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_character_armor_list.ContainsKey(i_key) == false)
				? null
				: m_user_character_armor_list[i_key];
		}
		AppUtility.Assert(m_user_character_armor_list.ContainsKey(i_key), "user_character_armor_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_character_armor_list[i_key]);
	}
	/// ユーザーキャラクタースキル情報
	public void SetUserCharacterSkillList(NR_parts_user_character_skill[] i_user_character_skill_list, bool bOverwrite = true) {
		if (i_user_character_skill_list == null) {
			return;
		}
		// Keyed by user_character_skill_id, with the same bOverwrite rule as SetUserTeamList;
		// GetUserSellPricePlusRate reads this table.
		if (bOverwrite == false || m_user_character_skill_list == null) {
			m_user_character_skill_list = new Dictionary<long, NR_parts_user_character_skill>();
		}
		foreach (NR_parts_user_character_skill character_skill in i_user_character_skill_list) {
			m_user_character_skill_list[character_skill.user_character_skill_id] = character_skill;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the skill table.
	/// </summary>
	public NR_parts_user_character_skill GetUserCharacterSkillData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_character_skill_list.ContainsKey(i_key) == false)
				? null
				: m_user_character_skill_list[i_key];
		}
		AppUtility.Assert(m_user_character_skill_list.ContainsKey(i_key), "user_character_skill_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_character_skill_list[i_key]);
	}
	/// <summary>
	/// Collects every skill row whose user_character_id matches, in dictionary enumeration order. A
	/// null table or no match gives an empty list, never null. Each call walks the whole skill
	/// table once.
	/// </summary>
	public List<NR_parts_user_character_skill> GetUserCharacterSkillListByCharacterId(long i_user_character_id, bool bAssert = true)
	{
		List<NR_parts_user_character_skill> results = new List<NR_parts_user_character_skill>();
		if (m_user_character_skill_list == null) {
			return(results);
		}
		foreach (KeyValuePair<long, NR_parts_user_character_skill> data in m_user_character_skill_list) {
			if (data.Value.user_character_id == i_user_character_id) {
				results.Add(data.Value);
			}
		}
		return(results);
	}

	/// <summary>
	/// Returns a sell-price multiplier of at least 1.0 from the strongest down_sale_price_higher
	/// skill held by the active team's leader, its two members, or a helper row. Only the largest
	/// value counts, so several qualifying skills do not add up. Example: qualifying values 5 and
	/// 12 give point 12 and a result of 1.12.
	/// </summary>
	public double GetUserSellPricePlusRate() {
		string skillEffectId = "down_sale_price_higher";
		double r_ratio = 1;
		int point = 0;
		// If any of the needed tables is missing, the method returns the neutral ratio 1 without
		// looking at skills.
		if (m_user_team_list == null || m_user_character_list == null || m_user_character_skill_list == null || Global.param.master.mst_skill_detail_list == null) {
			return r_ratio;
		}		
		// The master rows that carry the effect are gathered once, so the per-skill loop below
		// compares only against them.
		List<NR_parts_mst_skill_detail> MstSkillDetails = new List<NR_parts_mst_skill_detail>();
		foreach (var mst in Global.param.master.mst_skill_detail_list) {
			if (mst.Value.skill_effect_id == skillEffectId) {
				MstSkillDetails.Add(mst.Value);
			}
		}

		// Starts as a freshly constructed team. If no entry matches the team id held in
		// Global.param.user.user_detail, this default object is what the membership checks below
		// compare against. Entries are keyed by user_team_id, so at most one entry can match.
		NR_parts_user_team user_team = new NR_parts_user_team();
		foreach (var team in m_user_team_list) {
			if (team.Value.user_team_id == Global.param.user.user_detail.user_team_id) {
				user_team = team.Value;
			}
		}
		// Each skill row is checked on its own. A character with several qualifying skills can
		// supply several candidates, but only the maximum is kept.
		foreach (var skill in m_user_character_skill_list) {
			// Rows at level 0 or below are skipped before any master lookup.
			if (skill.Value.skill_level <= 0) {
				continue;
			}
			// Rows stored under a negative key are gated by the team's helper_flag instead of
			// membership: they count only when helper_flag is nonzero. Rows with a non-negative
			// key must belong to the leader, member1 or member2.
			if (skill.Key < 0) {
				if (user_team.helper_flag == 0) {
					continue;
				}
			} else if (skill.Value.user_character_id != user_team.leader_user_character_id && skill.Value.user_character_id != user_team.member1_user_character_id && skill.Value.user_character_id != user_team.member2_user_character_id) {
				continue;
			}

			foreach (var mst in MstSkillDetails) {
				// The master detail for this skill's id and level is looked up again for each
				// gathered row, and its skill_detail_id is compared with that row's id.
				if (Global.param.master.GetMstSkillDetailDataByIdAndLevel(skill.Value.skill_id, skill.Value.skill_level).skill_detail_id == mst.skill_detail_id) {
					// val is stored as text and read with int.Parse, which throws FormatException
					// for a string that is not an integer. The larger parsed value replaces point.
					if (point < int.Parse(mst.val)) {
						point = int.Parse(mst.val);
					}
				}
			}
		}
		// Integer points become a fraction: point 25 gives 1 + 25 / 100.0 = 1.25.
		r_ratio += point / 100.0;
		return r_ratio;
	}


	/// ユーザーコンシュマブルアイテムリスト
	public void SetUserToolList(NR_parts_user_tool[] i_user_tool_list, bool bOverwrite = true) {
		if (i_user_tool_list == null) {
			return;
		}
		// Keyed by user_tool_id, with the same bOverwrite rule as SetUserTeamList.
		if (bOverwrite == false || m_user_tool_list == null) {
			m_user_tool_list = new Dictionary<long, NR_parts_user_tool>();
		}
		foreach (NR_parts_user_tool tool in i_user_tool_list) {
			m_user_tool_list[tool.user_tool_id] = tool;
		}
	}
	/// <summary>
	/// Update-only: a tool whose id is not in the table yet is not added.
	/// </summary>
	public void SetUserTool(NR_parts_user_tool i_user_tool) {
		if (i_user_tool == null) {
			return;
		}
		if (m_user_tool_list.ContainsKey(i_user_tool.user_tool_id) == true) {
			m_user_tool_list[i_user_tool.user_tool_id] = i_user_tool;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData; the string overload near the end of the class
	/// searches by ticket type instead.
	/// </summary>
	public NR_parts_user_tool GetUserToolData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_tool_list.ContainsKey(i_key) == false)
				? null
				: m_user_tool_list[i_key];
		}
		AppUtility.Assert(m_user_tool_list.ContainsKey(i_key), "user_tool_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_tool_list[i_key]);
	}
	/// ユーザー戦車リスト
	public void SetUserTankListAllData(NR_parts_user_tank[] i_user_tank_list) {
		// Discards the old tank table and installs a new one even when the array is null, so a
		// null array leaves an empty table instead of the previous tanks. Both assignments mark
		// the same dirty bit.
		m_user_tank_list = null;
		m_user_tank_list = new Dictionary<long, NR_parts_user_tank>();
		if (i_user_tank_list == null) {
			return;
		}
		foreach (NR_parts_user_tank tank in i_user_tank_list) {
			m_user_tank_list[tank.user_tank_id] = tank;
		}
	}
	/// <summary>
	/// Merges tanks into the table. With fullMatch true, tanks that are not in the array are
	/// removed afterwards, so the table ends up matching the array. Example: table {1, 2, 3} with
	/// array {2, 4} becomes {1, 2, 3, 4} by default and {2, 4} with fullMatch. A null array changes
	/// nothing, even with fullMatch.
	/// </summary>
	public void SetUserTankList(NR_parts_user_tank[] i_user_tank_list, bool fullMatch=false) {
		if (i_user_tank_list == null) {
			return;
		}
		if (m_user_tank_list == null) {
			m_user_tank_list = new Dictionary<long, NR_parts_user_tank>();
		}
		
		// Records every id seen in the array, so the fullMatch pass can test each key in constant
		// time.
		Dictionary<long, bool> exist_check = new Dictionary<long, bool>();
		foreach (NR_parts_user_tank tank in i_user_tank_list) {
			m_user_tank_list[tank.user_tank_id] = tank;
			exist_check[tank.user_tank_id] = true;
		}

		if (fullMatch) {
			List<long> deleteIDs = new List<long>();
			// Deletion waits until the pass over a copied key list has finished and the ids are
			// collected, so the dictionary is never changed while it is being enumerated.
			List<long> keys = new List<long>(m_user_tank_list.Keys);
			foreach (long id in keys) {
				if (exist_check.ContainsKey(id) == false) {
					deleteIDs.Add(id);
				}
			}

			foreach (long del in deleteIDs) {
				if (m_user_tank_list.ContainsKey(del)) {
					m_user_tank_list.Remove(del);
				}
			}
		}
	}
	/// <summary>
	/// Update-only: a tank whose id is not in the table yet is not added, and the table must exist.
	/// </summary>
	public void SetUserTank(NR_parts_user_tank i_user_tank) {
		if (i_user_tank == null) {
			return;
		}
		if (m_user_tank_list.ContainsKey(i_user_tank.user_tank_id) == true) {
			m_user_tank_list[i_user_tank.user_tank_id] = i_user_tank;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the tank table.
	/// </summary>
	public NR_parts_user_tank GetUserTankData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_tank_list.ContainsKey(i_key) == false)
				? null
				: m_user_tank_list[i_key];
		}
		AppUtility.Assert(m_user_tank_list.ContainsKey(i_key), "user_tank_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_tank_list[i_key]);
	}
	/// ユーザー戦車ベースリスト
	public void SetUserTankBaseList(NR_parts_user_tank_base[] i_user_tank_base_list, bool bOverwrite = true) {
		if (i_user_tank_base_list == null) {
			return;
		}
		// Keyed by user_tank_base_id, with the same bOverwrite rule as SetUserTeamList.
		if (bOverwrite == false || m_user_tank_base_list == null) {
			m_user_tank_base_list = new Dictionary<long, NR_parts_user_tank_base>();
		}
		foreach (NR_parts_user_tank_base tank_base in i_user_tank_base_list) {
			m_user_tank_base_list[tank_base.user_tank_base_id] = tank_base;
		}
	}
	/// <summary>
	/// Update-only: an unknown tank base id is ignored.
	/// </summary>
	public void SetUserTankBase(NR_parts_user_tank_base i_user_tank_base) {
		if (i_user_tank_base == null) {
			return;
		}
		if (m_user_tank_base_list.ContainsKey(i_user_tank_base.user_tank_base_id) == true) {
			m_user_tank_base_list[i_user_tank_base.user_tank_base_id] = i_user_tank_base;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the tank base table.
	/// </summary>
	public NR_parts_user_tank_base GetUserTankBaseData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_tank_base_list.ContainsKey(i_key) == false)
				? null
				: m_user_tank_base_list[i_key];
		}
		AppUtility.Assert(m_user_tank_base_list.ContainsKey(i_key), "user_tank_base_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_tank_base_list[i_key]);
	}
	/// ユーザー戦車パーツリスト
	public void SetUserTankPartsList(NR_parts_user_tank_parts[] i_user_tank_parts_list, bool bOverwrite = true) {
		if (i_user_tank_parts_list == null) {
			return;
		}
		// Keyed by user_tank_parts_id, with the same bOverwrite rule as SetUserTeamList.
		if (bOverwrite == false || m_user_tank_parts_list == null) {
			m_user_tank_parts_list = new Dictionary<long, NR_parts_user_tank_parts>();
		}
		foreach (NR_parts_user_tank_parts tank_parts in i_user_tank_parts_list) {
			m_user_tank_parts_list[tank_parts.user_tank_parts_id] = tank_parts;
		}
	}
	/// <summary>
	/// Update-only: an unknown tank parts id is ignored.
	/// </summary>
	public void SetUserTankParts(NR_parts_user_tank_parts i_user_tank_parts) {
		if (i_user_tank_parts == null) {
			return;
		}
		if (m_user_tank_parts_list.ContainsKey(i_user_tank_parts.user_tank_parts_id) == true) {
			m_user_tank_parts_list[i_user_tank_parts.user_tank_parts_id] = i_user_tank_parts;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the tank parts table.
	/// </summary>
	public NR_parts_user_tank_parts GetUserTankPartsData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_tank_parts_list.ContainsKey(i_key) == false)
				? null
				: m_user_tank_parts_list[i_key];
		}
		AppUtility.Assert(m_user_tank_parts_list.ContainsKey(i_key), "user_tank_parts_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_tank_parts_list[i_key]);
	}
	/// ユーザー戦車その他リスト
	public void SetUserTankOtherList(NR_parts_user_tank_other[] i_user_tank_other_list, bool bOverwrite = true) {
		if (i_user_tank_other_list == null) {
			return;
		}
		// Keyed by user_tank_other_id, with the same bOverwrite rule as SetUserTeamList.
		if (bOverwrite == false || m_user_tank_other_list == null) {
			m_user_tank_other_list = new Dictionary<long, NR_parts_user_tank_other>();
		}
		foreach (NR_parts_user_tank_other tank_other in i_user_tank_other_list) {
			m_user_tank_other_list[tank_other.user_tank_other_id] = tank_other;
		}
	}
	/// <summary>
	/// Update-only: an unknown tank other id is ignored.
	/// </summary>
	public void SetUserTankOther(NR_parts_user_tank_other i_user_tank_other) {
		if (i_user_tank_other == null) {
			return;
		}
		if (m_user_tank_other_list.ContainsKey(i_user_tank_other.user_tank_other_id) == true) {
			m_user_tank_other_list[i_user_tank_other.user_tank_other_id] = i_user_tank_other;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the tank other table.
	/// </summary>
	public NR_parts_user_tank_other GetUserTankOtherData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_tank_other_list.ContainsKey(i_key) == false)
				? null
				: m_user_tank_other_list[i_key];
		}
		AppUtility.Assert(m_user_tank_other_list.ContainsKey(i_key), "user_tank_other_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_tank_other_list[i_key]);
	}
	/// ユーザー戦車弾リスト
	public void SetUserTankShellList(NR_parts_user_tank_shell[] i_user_tank_shell_list, bool bOverwrite = true) {
		if (i_user_tank_shell_list == null) {
			return;
		}
		// Keyed by user_tank_shell_id, with the same bOverwrite rule as SetUserTeamList.
		if (bOverwrite == false || m_user_tank_shell_list == null) {
			m_user_tank_shell_list = new Dictionary<long, NR_parts_user_tank_shell>();
		}
		foreach (NR_parts_user_tank_shell tank_shell in i_user_tank_shell_list) {
			m_user_tank_shell_list[tank_shell.user_tank_shell_id] = tank_shell;
		}
	}
	/// <summary>
	/// Update-only: an unknown shell id is ignored.
	/// </summary>
	public void SetUserTankShell(NR_parts_user_tank_shell i_user_tank_shell) {
		if (i_user_tank_shell == null) {
			return;
		}
		if (m_user_tank_shell_list.ContainsKey(i_user_tank_shell.user_tank_shell_id) == true) {
			m_user_tank_shell_list[i_user_tank_shell.user_tank_shell_id] = i_user_tank_shell;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the shell table.
	/// </summary>
	public NR_parts_user_tank_shell GetUserTankShellData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_tank_shell_list.ContainsKey(i_key) == false)
				? null
				: m_user_tank_shell_list[i_key];
		}
		AppUtility.Assert(m_user_tank_shell_list.ContainsKey(i_key), "user_tank_shell_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_tank_shell_list[i_key]);
	}
	/// <summary>
	/// Finds the first owned shell whose master_data.tank_shell_id equals the given master id, in
	/// dictionary enumeration order. A null table is treated as no match, and null is returned
	/// after the optional assertion. Each entry's master_data must be non-null for the comparison.
	/// </summary>
	public NR_parts_user_tank_shell GetUserTankShellDataforMstId(string i_key, bool bAssert = true)
	{
		if (m_user_tank_shell_list != null) {
			foreach (var item in m_user_tank_shell_list) {
				if (item.Value.master_data.tank_shell_id == i_key) {
					return item.Value;
				}
			}
		}
		if (bAssert) {
			AppUtility.Assert(false, "user_enemy_listにenemy_id[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		}
		return null;
	}

	/// ユーザー戦車デカールリスト
	public void SetUserTankDecalList(NR_parts_user_tank_decal[] i_user_tank_decal_list, bool bOverwrite = true) {
		if (i_user_tank_decal_list == null) {
			return;
		}
		// Keyed by user_tank_decal_id, with the same bOverwrite rule as SetUserTeamList.
		if (bOverwrite == false || m_user_tank_decal_list == null) {
			m_user_tank_decal_list = new Dictionary<long, NR_parts_user_tank_decal>();
		}
		foreach (NR_parts_user_tank_decal tank_decal in i_user_tank_decal_list) {
			m_user_tank_decal_list[tank_decal.user_tank_decal_id] = tank_decal;
		}
	}
	/// <summary>
	/// Upsert: creates the table if it is missing and adds or replaces the decal by
	/// user_tank_decal_id. Unlike the other single-item tank setters, it therefore accepts ids it
	/// has not seen before.
	/// </summary>
	public void SetUserTankDecalData(NR_parts_user_tank_decal i_user_tank_decal) {
		if (i_user_tank_decal == null) {
			return;
		}

		if (m_user_tank_decal_list == null) {
			m_user_tank_decal_list = new Dictionary<long, NR_parts_user_tank_decal>();
		}
		m_user_tank_decal_list[i_user_tank_decal.user_tank_decal_id] = i_user_tank_decal;
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the decal table.
	/// </summary>
	public NR_parts_user_tank_decal GetUserTankDecalData(long i_key, bool bAssert = true) {
		if (bAssert == false) {
			return (m_user_tank_decal_list.ContainsKey(i_key) == false) ? null : m_user_tank_decal_list[i_key];
		}
		AppUtility.Assert(m_user_tank_decal_list.ContainsKey(i_key), "user_tank_other_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_tank_decal_list[i_key]);
	}
	/// <summary>
	/// Linear search by tank_decal_id that stops at the first match. Equals is called on each
	/// record's tank_decal_id, so every record needs a non-null id, and the table must exist. With
	/// bAssert false, a miss just returns null.
	/// </summary>
	public NR_parts_user_tank_decal GetUserTankDecalDataAtDecalID(string i_key, bool bAssert = true) {
		NR_parts_user_tank_decal findDecal=null;
		foreach (NR_parts_user_tank_decal data in m_user_tank_decal_list.Values) {
			if (data.tank_decal_id.Equals(i_key)) {
				findDecal = data;
				break;
			}
		}
		if (bAssert) {
			AppUtility.Assert(findDecal != null, "user_tank_decal_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		}
		return findDecal;
	}

	/// ユーザーメールリスト
	public void SetUserMailList(NR_parts_user_mail[] i_user_mail_list) {
		// Merge-only: mails are added or replaced by user_mail_id and never removed here, so
		// entries missing from later arrays stay until Clean.
		if (i_user_mail_list == null) {
			return;
		}
		if (m_user_mail_list == null) {
			m_user_mail_list = new Dictionary<long, NR_parts_user_mail>();
		}
		foreach (NR_parts_user_mail mail in i_user_mail_list) {
			m_user_mail_list[mail.user_mail_id] = mail;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the mail table.
	/// </summary>
	public NR_parts_user_mail GetUserMailData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_mail_list.ContainsKey(i_key) == false)
				? null
				: m_user_mail_list[i_key];
		}
		AppUtility.Assert(m_user_mail_list.ContainsKey(i_key), "user_mail_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_mail_list[i_key]);
	}
	/// ユーザープレゼントリスト
	public void SetUserPresentList(NR_parts_user_present[] i_user_present_list) {
		// Merge-only by user_present_id; presents missing from a later array stay in the table.
		if (i_user_present_list == null) {
			return;
		}
		if (m_user_present_list == null) {
			m_user_present_list = new Dictionary<long, NR_parts_user_present>();
		}
		foreach (NR_parts_user_present present in i_user_present_list) {
			m_user_present_list[present.user_present_id] = present;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the present table.
	/// </summary>
	public NR_parts_user_present GetUserPresentData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_present_list.ContainsKey(i_key) == false)
				? null
				: m_user_present_list[i_key];
		}
		AppUtility.Assert(m_user_present_list.ContainsKey(i_key), "user_present_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_present_list[i_key]);
	}

	/// ユーザーマップリスト
	public void SetUserMapList(NR_parts_user_map[] i_user_map_list) {
		// Merge-only by user_map_id; there is no rebuild option.
		if (i_user_map_list == null) {
			return;
		}
		if (m_user_map_list == null) {
			m_user_map_list = new Dictionary<long, NR_parts_user_map>();
		}
		foreach (NR_parts_user_map map in i_user_map_list) {
			m_user_map_list[map.user_map_id] = map;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the map table.
	/// </summary>
	public NR_parts_user_map GetUserMapData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_map_list.ContainsKey(i_key) == false)
				? null
				: m_user_map_list[i_key];
		}
		AppUtility.Assert(m_user_map_list.ContainsKey(i_key), "user_map_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_map_list[i_key]);
	}
	/// ユーザーマップフラグリスト
	public void SetUserMapFlagList(NR_parts_user_map_flag[] i_user_map_flag_list) {
		// Merge-only by user_map_flag_id.
		if (i_user_map_flag_list == null) {
			return;
		}
		if (m_user_map_flag_list == null) {
			m_user_map_flag_list = new Dictionary<long, NR_parts_user_map_flag>();
		}
		foreach (NR_parts_user_map_flag map_flag in i_user_map_flag_list) {
			m_user_map_flag_list[map_flag.user_map_flag_id] = map_flag;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the map flag table.
	/// </summary>
	public NR_parts_user_map_flag GetUserMapFlagData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_map_flag_list.ContainsKey(i_key) == false)
				? null
				: m_user_map_flag_list[i_key];
		}
		AppUtility.Assert(m_user_map_flag_list.ContainsKey(i_key), "user_map_flag_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_map_flag_list[i_key]);
	}
	/// ユーザーオブジェクト詳細リスト
	public void SetUserObjectDetailList(NR_parts_user_object_detail[] i_user_object_detail_list) {
		// Merge-only by user_object_detail_id.
		if (i_user_object_detail_list == null) {
			return;
		}
		if (m_user_object_detail_list == null) {
			m_user_object_detail_list = new Dictionary<long, NR_parts_user_object_detail>();
		}
		foreach (NR_parts_user_object_detail object_detail in i_user_object_detail_list) {
			m_user_object_detail_list[object_detail.user_object_detail_id] = object_detail;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the object detail table.
	/// </summary>
	public NR_parts_user_object_detail GetUserObjectDetailData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_object_detail_list.ContainsKey(i_key) == false)
				? null
				: m_user_object_detail_list[i_key];
		}
		AppUtility.Assert(m_user_object_detail_list.ContainsKey(i_key), "user_object_detail_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_object_detail_list[i_key]);
	}
	/// ユーザーキャンプリスト
	public void SetUserCampList(NR_parts_user_camp[] i_user_camp_list) {
		// Merge-only by user_camp_id.
		if (i_user_camp_list == null) {
			return;
		}
		if (m_user_camp_list == null) {
			m_user_camp_list = new Dictionary<long, NR_parts_user_camp>();
		}
		foreach (NR_parts_user_camp camp in i_user_camp_list) {
			m_user_camp_list[camp.user_camp_id] = camp;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the camp table.
	/// </summary>
	public NR_parts_user_camp GetUserCampData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_camp_list.ContainsKey(i_key) == false)
				? null
				: m_user_camp_list[i_key];
		}
		AppUtility.Assert(m_user_camp_list.ContainsKey(i_key), "user_camp_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_camp_list[i_key]);
	}

	/// ユーザー街人リスト
	public void SetUserGuestList(NR_parts_user_guest[] i_user_guest_list) {
		// Merge-only by user_guest_id.
		if (i_user_guest_list == null) {
			return;
		}
		if (m_user_guest_list == null) {
			m_user_guest_list = new Dictionary<long, NR_parts_user_guest>();
		}
		foreach (NR_parts_user_guest guest in i_user_guest_list) {
			m_user_guest_list[guest.user_guest_id] = guest;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the guest table.
	/// </summary>
	public NR_parts_user_guest GetUserGuestData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_guest_list.ContainsKey(i_key) == false)
				? null
				: m_user_guest_list[i_key];
		}
		AppUtility.Assert(m_user_guest_list.ContainsKey(i_key), "user_guest_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_guest_list[i_key]);
	}

	/// ユーザートークリスト
	public void SetUserTalkList(NR_parts_user_talk[] i_user_talk_list) {
		// Merge-only by user_talk_id.
		if (i_user_talk_list == null) {
			return;
		}
		if (m_user_talk_list == null) {
			m_user_talk_list = new Dictionary<long, NR_parts_user_talk>();
		}
		foreach (NR_parts_user_talk talk in i_user_talk_list) {
			m_user_talk_list[talk.user_talk_id] = talk;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the talk table.
	/// </summary>
	public NR_parts_user_talk GetUserTalkData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_talk_list.ContainsKey(i_key) == false)
				? null
				: m_user_talk_list[i_key];
		}
		AppUtility.Assert(m_user_talk_list.ContainsKey(i_key), "user_talk_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_talk_list[i_key]);
	}

	// ユーザークエストリスト
	public void SetUserQuestList(NR_parts_user_quest[] i_user_quest_list) {
		// Merge-only by user_quest_id; the loop variable is named talk but holds quest records.
		if (i_user_quest_list == null) {
			return;
		}
		if (m_user_quest_list == null) {
			m_user_quest_list = new Dictionary<long, NR_parts_user_quest>();
		}
		foreach (NR_parts_user_quest talk in i_user_quest_list) {
			m_user_quest_list[talk.user_quest_id] = talk;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the quest table.
	/// </summary>
	public NR_parts_user_quest GetUserQuestData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_quest_list.ContainsKey(i_key) == false)
				? null
				: m_user_quest_list[i_key];
		}
		AppUtility.Assert(m_user_quest_list.ContainsKey(i_key), "user_quest_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_quest_list[i_key]);
	}

	/// ユーザーターゲットリスト
	public void SetUserTargetList(NR_parts_user_target[] i_user_target_list) {
		// Merge-only by user_target_id.
		if (i_user_target_list == null) {
			return;
		}
		if (m_user_target_list == null) {
			m_user_target_list = new Dictionary<long, NR_parts_user_target>();
		}
		foreach (NR_parts_user_target target in i_user_target_list) {
			m_user_target_list[target.user_target_id] = target;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the target table.
	/// </summary>
	public NR_parts_user_target GetUserTargetData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_target_list.ContainsKey(i_key) == false)
				? null
				: m_user_target_list[i_key];
		}
		AppUtility.Assert(m_user_target_list.ContainsKey(i_key), "user_target_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_target_list[i_key]);
	}

	/// ユーザーダンジョンクエスト マークリスト
	public void SetUserDungeonQuestMark(NR_parts_dungeon_quest_mark[] _dungeon_quest_mark) {
		// Rebuilt on each call: the old dictionary is replaced by a new one keyed by dungeon_id,
		// so marks missing from the array disappear. A repeated dungeon_id keeps the last record,
		// and a null array keeps the old marks.
		if (_dungeon_quest_mark == null) {
			return;
		}
		m_dungeon_quest_mark = new Dictionary<string, NR_parts_dungeon_quest_mark> ();
		foreach (NR_parts_dungeon_quest_mark talk in _dungeon_quest_mark) {
			m_dungeon_quest_mark [talk.dungeon_id] = talk;
		}
	}

	/// ユーザー指名手配クエスト マークリスト
	public void SetUserWantedQuestMark(NR_parts_wanted_quest_mark[] _wanted_quest_mark) {
		// Same rebuild rule as SetUserDungeonQuestMark, keyed by wanted_id.
		if (_wanted_quest_mark == null) {
			return;
		}
		m_wanted_quest_mark = new Dictionary<string, NR_parts_wanted_quest_mark> ();
		foreach (NR_parts_wanted_quest_mark talk in _wanted_quest_mark) {
			m_wanted_quest_mark [talk.wanted_id] = talk;
		}
	}

	/// <summary>
	/// Merge-only by user_wanted_id; this table is separate from the wanted quest marks above.
	/// </summary>
	public void SetUserWantedList(NR_parts_user_wanted[] i_user_wanted_list) {
		if (i_user_wanted_list == null) {
			return;
		}
		if (m_user_wanted_list == null) {
			m_user_wanted_list = new Dictionary<long, NR_parts_user_wanted>();
		}
		foreach (NR_parts_user_wanted talk in i_user_wanted_list) {
			m_user_wanted_list[talk.user_wanted_id] = talk;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the wanted table.
	/// </summary>
	public NR_parts_user_wanted GetUserWantedData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_wanted_list.ContainsKey(i_key) == false)
				? null
				: m_user_wanted_list[i_key];
		}
		AppUtility.Assert(m_user_wanted_list.ContainsKey(i_key), "user_wanted_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_wanted_list[i_key]);
	}

	/// ユーザーエネミーリスト
	public void SetUserEnemyList(NR_parts_user_enemy[] i_user_enemy_list) {
		// Merge-only by user_enemy_id.
		if (i_user_enemy_list == null) {
			return;
		}
		if (m_user_enemy_list == null) {
			m_user_enemy_list = new Dictionary<long, NR_parts_user_enemy>();
		}
		foreach (NR_parts_user_enemy enemy in i_user_enemy_list) {
			m_user_enemy_list[enemy.user_enemy_id] = enemy;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the enemy table.
	/// </summary>
	public NR_parts_user_enemy GetUserEnemyData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_enemy_list.ContainsKey(i_key) == false)
				? null
				: m_user_enemy_list[i_key];
		}
		AppUtility.Assert(m_user_enemy_list.ContainsKey(i_key), "user_enemy_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_enemy_list[i_key]);
	}
	/// <summary>
	/// Searches by enemy_id, a value stored in the record, rather than by the table key. Returns
	/// the first match in enumeration order, or null when the table is null or nothing matches.
	/// </summary>
	public NR_parts_user_enemy GetUserEnemyDataByEnemyId(string i_enemy_id, bool bAssert = true)
	{
		if (m_user_enemy_list != null) {
			foreach (var enemy in m_user_enemy_list) {
				if (enemy.Value.enemy_id == i_enemy_id) {
					return enemy.Value;
				}
			}
		}
		if (bAssert) {
			AppUtility.Assert(false, "user_enemy_listにenemy_id[" + i_enemy_id + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		}
		return null;
	}

	/// ユーザー開発リスト
	public void SetUserDevelopList(NR_parts_user_develop[] i_user_develop_list)
	{
		// Replaces the contents of the develop table, then refreshes the develop notification if
		// the user has it switched on. A null array returns before anything happens, so neither
		// the table nor the notification changes.
		if (i_user_develop_list == null) {
			return;
		}

		if (m_user_develop_list == null) {
			m_user_develop_list = new Dictionary<long, NR_parts_user_develop>();
		}
		// The existing dictionary is cleared instead of replaced, so the dirty bit is marked only
		// when the table is first created, and callers that hold the old reference see the new
		// contents.
		m_user_develop_list.Clear();

		foreach (NR_parts_user_develop tank_develop in i_user_develop_list) {
			m_user_develop_list[tank_develop.user_develop_id] = tank_develop;
		}

		// Notification switches are loaded from local storage on each call. When nothing loads, a
		// new NoticeData is used and its default flags decide.
		var _settings = LocalFileManager.LoadBF<NoticeData>(m_localPushFileName);
		if (_settings == null) _settings = new NoticeData();

		// notificationFlgs is indexed by the PUSH_MODE value. With the develop switch off, the
		// method stops here and leaves any notification scheduled earlier as it was.
		if (!_settings.notificationFlgs[(int)NotificationManager.PUSH_MODE.DEVELOP]) return;
		//push通知セット
		_SetPushNotificationToLatestDevelopData();
	}
	/// <summary>
	/// Reschedules the develop-complete local notification. The notification with the develop id is
	/// cancelled first, so on each false return the earlier one is already gone. Returns true only
	/// when a notification was set for a future time.
	/// </summary>
	public bool _SetPushNotificationToLatestDevelopData()
	{
		//設定し直しのため、まずはキャンセルする
		NotificationManager.CancellNotificationWithID((int)NotificationManager.PUSH_MODE.DEVELOP);
		// An absent or empty table ends here, after the cancel.
		if (m_user_develop_list == null || m_user_develop_list.Count <= 0) return false;
		// Only rows with status 1 are considered, and they are ordered by complete_date as text.
		// The latest time comes first only when the text sorts in time order, as a fixed-width
		// year-first format does. Example: of two such rows finishing at 12:00 and 15:00 on one
		// day, the 15:00 row is picked.
		var latestData = m_user_develop_list.Where(e => e.Value.status == 1).OrderByDescending(e => e.Value.complete_date);
		// Count() runs the filter and the sort; no matching row means nothing to schedule.
		if (latestData == null || latestData.Count() <= 0) return false;
		// FirstOrDefault takes the row with the greatest complete_date, so one notification is
		// aimed at the job that finishes last.
		var date = latestData.FirstOrDefault();
		string completeDateStr = date.Value.complete_date;
		// The date text is parsed, converted to the unix-time value that NRequestTimeUtil works
		// with, and turned into a span from now. TotalSeconds is truncated to int and used as the
		// notification delay.
		System.DateTime completeDate = NRequestTimeUtil.getDateTimeFromString(completeDateStr);
		long completeLDate = NRequestTimeUtil.convertUnixTimeMinutesFromDate(completeDate);
		int fireTime = (int)NRequestTimeUtil.getTimeSpanFromNow(completeLDate).TotalSeconds;
		// A completion time that has already passed gives zero or negative seconds, so no
		// notification is set.
		if (fireTime <= 0) return false;
		NotificationManager.SetLocalNotification(fireTime, "開発が完了しました！", (int)NotificationManager.PUSH_MODE.DEVELOP);
		return true;
	}

	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the develop table.
	/// </summary>
	public NR_parts_user_develop GetUserDevelopData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_develop_list.ContainsKey(i_key) == false)
				? null
				: m_user_develop_list[i_key];
		}
		AppUtility.Assert(m_user_develop_list.ContainsKey(i_key), "user_develop_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_develop_list[i_key]);
	}
	/// <summary>
	/// Looks a record up by its no field instead of the key and returns the first match in
	/// enumeration order, or null after the optional assertion. The table must exist.
	/// </summary>
	public NR_parts_user_develop GetUserDevelopDataByNo(int i_no, bool bAssert = true)
	{
		foreach (KeyValuePair<long, NR_parts_user_develop> data in m_user_develop_list) {
			if (data.Value.no == i_no) {
				return(data.Value);
			}
		}
		if (bAssert == true) {
			AppUtility.Assert(false, "user_develop_listにno[" + i_no + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		}
		return(null);
	}

	/// ユーザー分解リスト
	public void SetUserDismantleList(NR_parts_user_dismantle[] i_user_dismantle_list)
	{
		// Same flow as SetUserDevelopList, but for dismantle records and the DISMANTLE
		// notification switch.
		if (i_user_dismantle_list == null) {
			return;
		}
		if (m_user_dismantle_list == null) {
			m_user_dismantle_list = new Dictionary<long, NR_parts_user_dismantle>();
		}
		// Cleared in place, so the table matches the latest array while keeping its dictionary
		// object.
		m_user_dismantle_list.Clear();

		foreach (NR_parts_user_dismantle tank_dismantle in i_user_dismantle_list) {
			m_user_dismantle_list[tank_dismantle.user_dismantle_id] = tank_dismantle;
		}

		var _settings = LocalFileManager.LoadBF<NoticeData>(m_localPushFileName);
		if (_settings == null) _settings = new NoticeData();

		if (!_settings.notificationFlgs[(int)NotificationManager.PUSH_MODE.DISMANTLE]) return;
		//push通知セット
		_SetPushNotificationToLatestDismantleData();
	}
	/// <summary>
	/// Dismantle counterpart of the develop scheduler: cancel, pick the status-1 row with the
	/// greatest complete_date, and set a notification for the seconds still remaining.
	/// </summary>
	public bool _SetPushNotificationToLatestDismantleData()
	{
		//設定し直しのため、まずはキャンセルする
		NotificationManager.CancellNotificationWithID((int)NotificationManager.PUSH_MODE.DISMANTLE);
		if (m_user_dismantle_list == null || m_user_dismantle_list.Count <= 0) return false;
		var latestData = m_user_dismantle_list.Where(e => e.Value.status == 1).OrderByDescending(e => e.Value.complete_date);
		if (latestData == null || latestData.Count() <= 0) return false;
		var date = latestData.FirstOrDefault();
		string completeDateStr = date.Value.complete_date;
		System.DateTime completeDate = NRequestTimeUtil.getDateTimeFromString(completeDateStr);
		long completeLDate = NRequestTimeUtil.convertUnixTimeMinutesFromDate(completeDate);
		int fireTime = (int)NRequestTimeUtil.getTimeSpanFromNow(completeLDate).TotalSeconds;
		if (fireTime <= 0) return false;
		NotificationManager.CancellNotificationWithID((int)NotificationManager.PUSH_MODE.DISMANTLE);
		NotificationManager.SetLocalNotification(fireTime, "分解が完了しました！", (int)NotificationManager.PUSH_MODE.DISMANTLE);
		return true;
	}

	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the dismantle table.
	/// </summary>
	public NR_parts_user_dismantle GetUserDismantleData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_dismantle_list.ContainsKey(i_key) == false)
				? null
				: m_user_dismantle_list[i_key];
		}
		AppUtility.Assert(m_user_dismantle_list.ContainsKey(i_key), "user_dismantle_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_dismantle_list[i_key]);
	}
	/// <summary>
	/// Search by no, as in GetUserDevelopDataByNo; the dismantle table must exist.
	/// </summary>
	public NR_parts_user_dismantle GetUserDismantleDataByNo(int i_no, bool bAssert = true)
	{
		foreach (KeyValuePair<long, NR_parts_user_dismantle> data in m_user_dismantle_list) {
			if (data.Value.no == i_no) {
				return(data.Value);
			}
		}
		if (bAssert == true) {
			AppUtility.Assert(false, "user_dismantle_listにno[" + i_no + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		}
		return(null);
	}

	/// ユーザー達成報酬リスト
	public void SetUserTitleList(NR_parts_user_title[] i_user_title_list) {
		// Merge-only by user_title_id.
		if (i_user_title_list == null) {
			return;
		}
		if (m_user_title_list == null) {
			m_user_title_list = new Dictionary<long, NR_parts_user_title>();
		}
		foreach (NR_parts_user_title t in i_user_title_list) {
			m_user_title_list[t.user_title_id] = t;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the title table.
	/// </summary>
	public NR_parts_user_title GetUserTitleData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_title_list.ContainsKey(i_key) == false)
				? null
				: m_user_title_list[i_key];
		}
		AppUtility.Assert(m_user_title_list.ContainsKey(i_key), "user_title_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_title_list[i_key]);
	}

	/// ユーザー傭兵契約解除リスト
	public void SetUserDismissalList(NR_parts_user_dismissal[] i_user_dismissal_list) {
		// Merge-only by user_dismissal_id.
		if (i_user_dismissal_list == null) {
			return;
		}
		if (m_user_dismissal_list == null) {
			m_user_dismissal_list = new Dictionary<long, NR_parts_user_dismissal>();
		}
		foreach (NR_parts_user_dismissal t in i_user_dismissal_list) {
			m_user_dismissal_list[t.user_dismissal_id] = t;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the dismissal table.
	/// </summary>
	public NR_parts_user_dismissal GetUserDismissalData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_dismissal_list.ContainsKey(i_key) == false)
				? null
				: m_user_dismissal_list[i_key];
		}
		AppUtility.Assert(m_user_dismissal_list.ContainsKey(i_key), "user_dismissal_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_dismissal_list[i_key]);
	}

	/// ユーザー傭兵契約履歴リスト
	public void SetUserEmployedHistoryList(NR_parts_user_employed_history[] i_user_employed_history_list) {
		// Merge-only by user_employed_history_id, so history rows pile up across calls.
		if (i_user_employed_history_list == null) {
			return;
		}
		if (m_user_employed_history_list == null) {
			m_user_employed_history_list = new Dictionary<long, NR_parts_user_employed_history>();
		}
		foreach (NR_parts_user_employed_history t in i_user_employed_history_list) {
			m_user_employed_history_list[t.user_employed_history_id] = t;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the employed history table.
	/// </summary>
	public NR_parts_user_employed_history GetUserEmployedHistoryData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_employed_history_list.ContainsKey(i_key) == false)
				? null
				: m_user_employed_history_list[i_key];
		}
		AppUtility.Assert(m_user_employed_history_list.ContainsKey(i_key), "user_employed_history_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_employed_history_list[i_key]);
	}

	/// ユーザーログインボーナス履歴リスト
	public void SetUserLoginBonusHistoryList(NR_parts_user_login_bonus_history[] i_user_login_bonus_history_list) {
		// Merge-only by user_login_bonus_history_id.
		if (i_user_login_bonus_history_list == null) {
			return;
		}
		if (m_user_login_bonus_history_list == null) {
			m_user_login_bonus_history_list = new Dictionary<long, NR_parts_user_login_bonus_history>();
		}
		foreach (NR_parts_user_login_bonus_history t in i_user_login_bonus_history_list) {
			m_user_login_bonus_history_list[t.user_login_bonus_history_id] = t;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the login bonus history table.
	/// </summary>
	public NR_parts_user_login_bonus_history GetUserLoginBonusHistoryData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_login_bonus_history_list.ContainsKey(i_key) == false)
				? null
				: m_user_login_bonus_history_list[i_key];
		}
		AppUtility.Assert(m_user_login_bonus_history_list.ContainsKey(i_key), "user_login_bonus_history_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_login_bonus_history_list[i_key]);
	}

	/// ユーザーガチャ回数リスト
	public void SetUserGachaCountList(NR_parts_user_gacha_count[] i_user_gacha_count_list) {
		// Merge-only by user_gacha_count_id.
		if (i_user_gacha_count_list == null) {
			return;
		}
		if (m_user_gacha_count_list == null) {
			m_user_gacha_count_list = new Dictionary<long, NR_parts_user_gacha_count>();
		}
		foreach (NR_parts_user_gacha_count t in i_user_gacha_count_list) {
			m_user_gacha_count_list[t.user_gacha_count_id] = t;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the gacha count table.
	/// </summary>
	public NR_parts_user_gacha_count GetUserGachaCountData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_gacha_count_list.ContainsKey(i_key) == false)
				? null
				: m_user_gacha_count_list[i_key];
		}
		AppUtility.Assert(m_user_gacha_count_list.ContainsKey(i_key), "user_gacha_count_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_gacha_count_list[i_key]);
	}

	/// ユーザーショップ回数リスト
	public void SetUserShopCountList(NR_parts_user_shop_count[] i_user_shop_count_list) {
		// Merge-only by user_shop_count_id.
		if (i_user_shop_count_list == null) {
			return;
		}
		if (m_user_shop_count_list == null) {
			m_user_shop_count_list = new Dictionary<long, NR_parts_user_shop_count>();
		}
		foreach (NR_parts_user_shop_count t in i_user_shop_count_list) {
			m_user_shop_count_list[t.user_shop_count_id] = t;
		}
	}

	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the shop count table.
	/// </summary>
	public NR_parts_user_shop_count GetUserShopCountData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_shop_count_list.ContainsKey(i_key) == false)
				? null
				: m_user_shop_count_list[i_key];
		}
		AppUtility.Assert(m_user_shop_count_list.ContainsKey(i_key), "user_shop_count_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_shop_count_list[i_key]);
	}

	/// ユーザー回数リスト
	public void SetUserCountList(NR_parts_user_count[] i_user_count_list) {
		if (i_user_count_list == null) {
			return;
		}
		if (m_user_count_list == null) {
			m_user_count_list = new Dictionary<long, NR_parts_user_count>();
		}
		foreach (NR_parts_user_count t in i_user_count_list) {
			// Count records are keyed by user_id rather than a row id of their own, so the table
			// holds one record per user and GetUserCountData expects a user id.
			m_user_count_list[t.user_id] = t;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData; the key is a user_id.
	/// </summary>
	public NR_parts_user_count GetUserCountData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_count_list.ContainsKey(i_key) == false)
				? null
				: m_user_count_list[i_key];
		}
		AppUtility.Assert(m_user_count_list.ContainsKey(i_key), "user_count_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_count_list[i_key]);
	}

	/// ユーザーチャージチケットリスト
	public void SetUserChargeTicketList(NR_parts_user_charge_ticket[] i_user_charge_ticket_list) {
		// Merge-only by user_charge_ticket_id.
		if (i_user_charge_ticket_list == null) {
			return;
		}
		if (m_user_charge_ticket_list == null) {
			m_user_charge_ticket_list = new Dictionary<long, NR_parts_user_charge_ticket>();
		}
		foreach (NR_parts_user_charge_ticket t in i_user_charge_ticket_list) {
			m_user_charge_ticket_list[t.user_charge_ticket_id] = t;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the charge ticket table.
	/// </summary>
	public NR_parts_user_charge_ticket GetUserChargeTicketData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_charge_ticket_list.ContainsKey(i_key) == false)
				? null
				: m_user_charge_ticket_list[i_key];
		}
		AppUtility.Assert(m_user_charge_ticket_list.ContainsKey(i_key), "user_charge_ticket_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_charge_ticket_list[i_key]);
	}

	/// ユーザー
	public void SetUser(NR_parts_user i_user)
	{
		// There is no null check, unlike SetUserLogin: passing null clears the user record and
		// still marks its dirty bit.
		m_user = i_user;
	}

	/// ユーザーリスト
	public void SetUserList(NR_parts_user[] i_user_list) {
		// Merged by user_id, so each user appears once and the last record for a repeated id wins.
		if (i_user_list == null) {
			return;
		}
		if (m_user_list == null) {
			m_user_list = new Dictionary<long, NR_parts_user>();
		}
		foreach (NR_parts_user sell in i_user_list) {
			m_user_list[sell.user_id] = sell;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData; the key is a user_id.
	/// </summary>
	public NR_parts_user GetUserData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_list.ContainsKey(i_key) == false)
				? null
				: m_user_list[i_key];
		}
		AppUtility.Assert(m_user_list.ContainsKey(i_key), "user_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_list[i_key]);
	}
	
	/// ユーザーサマリーリスト
	public void SetUserSummaryList(NR_parts_user_summary[] i_user_summary_list) {
		// Merged by user_id, like SetUserList, into a separate summary table.
		if (i_user_summary_list == null) {
			return;
		}
		if (m_user_summary_list == null) {
			m_user_summary_list = new Dictionary<long, NR_parts_user_summary>();
		}
		foreach (NR_parts_user_summary user_summary in i_user_summary_list) {
			m_user_summary_list[user_summary.user_id] = user_summary;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData; the key is a user_id.
	/// </summary>
	public NR_parts_user_summary GetUserSummaryData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_summary_list.ContainsKey(i_key) == false)
				? null
				: m_user_summary_list[i_key];
		}
		AppUtility.Assert(m_user_summary_list.ContainsKey(i_key), "user_summary_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_summary_list[i_key]);
	}
	
	/// ユーザーフレンドリスト
	public void SetUserFriendList(NR_parts_user_friend[] i_user_friend_list)
	{
		// The friend table is replaced, never merged. A null array only makes sure an empty table
		// exists when none did, while a non-null array installs a new dictionary that holds just
		// those friends. Both assignments run only when no table existed before, and both mark the
		// same bit.
		if (m_user_friend_list == null) {
			m_user_friend_list = new Dictionary<long, NR_parts_user_friend>();
		}

		if (i_user_friend_list == null) {
			return;
		}
		m_user_friend_list = new Dictionary<long, NR_parts_user_friend>();

		foreach (NR_parts_user_friend user_friend in i_user_friend_list) {
			m_user_friend_list[user_friend.user_friend_id] = user_friend;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData; the key is user_friend_id.
	/// </summary>
	public NR_parts_user_friend GetUserFriendData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_friend_list.ContainsKey(i_key) == false)
				? null
				: m_user_friend_list[i_key];
		}
		AppUtility.Assert(m_user_friend_list.ContainsKey(i_key), "user_friend_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_friend_list[i_key]);
	}
	
	/// ユーザー切り替え
	public void SetUserChange(NR_parts_user_transition i_user_transition)
	{
		// Stores the transition record as given, null included, and marks its dirty bit.
		m_user_transition = i_user_transition;
	}
	
	/// 傭兵ランキングリスト
	public void SetRankingEmployList(NR_parts_ranking_employ[] i_ranking_employ_list) {
		// Merge-only by ranking_employ_id.
		if (i_ranking_employ_list == null) {
			return;
		}
		if (m_ranking_employ_list == null) {
			m_ranking_employ_list = new Dictionary<long, NR_parts_ranking_employ>();
		}
		foreach (NR_parts_ranking_employ ranking_employ in i_ranking_employ_list) {
			m_ranking_employ_list[ranking_employ.ranking_employ_id] = ranking_employ;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the ranking table.
	/// </summary>
	public NR_parts_ranking_employ GetRankingEmployData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_ranking_employ_list.ContainsKey(i_key) == false)
				? null
				: m_ranking_employ_list[i_key];
		}
		AppUtility.Assert(m_ranking_employ_list.ContainsKey(i_key), "ranking_employ_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_ranking_employ_list[i_key]);
	}

	/// ユーザーボイスパックリスト
	public void SetUserVoicePackList(NR_parts_user_voice_pack[] i_user_voice_pack_list) {
		// Merge-only by user_voice_pack_id.
		if (i_user_voice_pack_list == null) {
			return;
		}
		if (m_user_voice_pack_list == null) {
			m_user_voice_pack_list = new Dictionary<long, NR_parts_user_voice_pack>();
		}
		foreach (NR_parts_user_voice_pack t in i_user_voice_pack_list) {
			m_user_voice_pack_list[t.user_voice_pack_id] = t;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the voice pack table.
	/// </summary>
	public NR_parts_user_voice_pack GetUserVoicePackData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_voice_pack_list.ContainsKey(i_key) == false)
				? null
				: m_user_voice_pack_list[i_key];
		}
		AppUtility.Assert(m_user_voice_pack_list.ContainsKey(i_key), "user_voice_pack_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_voice_pack_list[i_key]);
	}

	/// ユーザーゲットアイテムリスト
	public void SetUserGetItemList(NR_parts_user_get_item[] i_user_get_item_list) {
		// Merge-only by user_get_item_id.
		if (i_user_get_item_list == null) {
			return;
		}
		if (m_user_get_item_list == null) {
			m_user_get_item_list = new Dictionary<long, NR_parts_user_get_item>();
		}
		foreach (NR_parts_user_get_item t in i_user_get_item_list) {
			m_user_get_item_list[t.user_get_item_id] = t;
		}
	}
	/// <summary>
	/// Same lookup pattern as GetUserTeamData, applied to the get-item table.
	/// </summary>
	public NR_parts_user_get_item GetUserGetItemData(long i_key, bool bAssert = true)
	{
		if (bAssert == false) {
			return (m_user_get_item_list.ContainsKey(i_key) == false)
				? null
				: m_user_get_item_list[i_key];
		}
		AppUtility.Assert(m_user_get_item_list.ContainsKey(i_key), "user_get_item_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return (m_user_get_item_list[i_key]);
	}
	/// <summary>
	/// Searches by item_id rather than the table key. Returns the first match, or null when the
	/// table is null or nothing matches.
	/// </summary>
	public NR_parts_user_get_item GetUserGetItemDataByItemId(string i_item_id, bool bAssert = true)
	{
		if (m_user_get_item_list != null) {
			foreach (var item in m_user_get_item_list) {
				if (item.Value.item_id == i_item_id) {
					return item.Value;
				}
			}
		}
		if (bAssert) {
			AppUtility.Assert(false, "user_get_item_listにitem_id[" + i_item_id + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		}
		return null;
	}

	/// メインチーム取得
	public NR_parts_user_team GetUserMainTeam()
	{
		// Resolves the active team: the entry whose key equals the team id in
		// Global.param.user.user_detail, otherwise the team the dictionary enumerates first,
		// otherwise null for a missing or empty table. The detail is read through
		// Global.param.user, not through this instance's own user_detail.
		if (m_user_team_list == null || 0 >= m_user_team_list.Count) {
			return null;
		}
		if (m_user_team_list.ContainsKey(Global.param.user.user_detail.user_team_id)) {
			return m_user_team_list[Global.param.user.user_detail.user_team_id];
		}
		// The loop returns on its first pass, so it yields the first enumerated team.
		foreach (var usrTeam in m_user_team_list) {
			return usrTeam.Value;
		}
		return null;
	}

	/// メインチームから、隊長キャラクターのデータを取得
	public NR_parts_user_character GetLeaderCharacterByMainTeam()
	{
		// Requires a non-empty team table and a leader that exists in the character table. A null
		// main team makes the next line throw NullReferenceException, and an unknown leader id
		// throws KeyNotFoundException.
		NR_parts_user_team mainTeam = GetUserMainTeam();
		return m_user_character_list[mainTeam.leader_user_character_id];
	}
	
	/// ユーザーが所持しているコンシュマブルアイテムのモデル名を重複無く取得
	public List<string> GetModelListUserTool()
	{
		// Collects the distinct, non-empty model names of owned tools, in first-seen order. It
		// iterates Global.param.user.user_tool_list rather than this instance's table. Duplicates
		// are removed with List.Contains, which is linear per check.
		List<string> modelPathlist = new List<string>();
		foreach (KeyValuePair<long, NR_parts_user_tool> list in Global.param.user.user_tool_list) {
			if (string.IsNullOrEmpty(list.Value.master_data.model) == false) {
				if (modelPathlist.Contains(list.Value.master_data.model) == false) {
					modelPathlist.Add(list.Value.master_data.model);
				}
			}
		}
		return modelPathlist;
	}
		/// 倉庫で表示しないアイテムを除いた、アイテムの所持数を取得
	public int GetWarehouseContentsNum() {
		// Counts warehouse slots: in each category, a stack with a positive num takes num /
		// item_par_slot + 1 slots, and the results are summed. Weapons, armor, tank parts, tank
		// bases and tank decorations count only when they are not equipped, through the
		// GetNotEquip... helpers; tools and shells count in full. A null category is skipped, but
		// those helpers also need the character or tank tables to exist.
		Dictionary<long, NR_parts_user_character_weapon> userWeapons = m_user_character_weapon_list;	// 武器
		Dictionary<long, NR_parts_user_character_armor > userArmors  = m_user_character_armor_list;		// 防具
		Dictionary<long, NR_parts_user_tool            > userTools   = m_user_tool_list;				// ツール
		Dictionary<long, NR_parts_user_tank_base       > userBase    = m_user_tank_base_list;			// 戦車ベース
		Dictionary<long, NR_parts_user_tank_parts      > userParts   = m_user_tank_parts_list;			// 戦車パーツ
		Dictionary<long, NR_parts_user_tank_other      > userOther   = m_user_tank_other_list;			// 戦車飾り・塗装
		Dictionary<long, NR_parts_user_tank_shell      > userShell   = m_user_tank_shell_list;			// 戦車弾
		
		int slot = 0;
		if ( userWeapons != null ) {
			// The lambda adds to the captured slot counter; returning from it only skips the
			// current entry.
			GetNotEquipUserCharacterWeaponList().Do(uwlist => {
				if (0 >= uwlist.Value.num) {
					return;
				}
				// Example: num 250 gives 250 / 99 = 2, plus 1, so 3 slots; num 99 gives 2 slots;
				// num 0 or less was skipped above.
				int amari = uwlist.Value.num / item_par_slot;
				slot += amari + 1;
			});
		}
		if ( userArmors != null ) {
			GetNotEquipUserCharacterArmorList().Do(uwlist => {
				if (0 >= uwlist.Value.num) {
					return;
				}
				int amari = uwlist.Value.num / item_par_slot;
				slot += amari + 1;
			});
		}
		// Tools are counted straight from the table, with no equip filter.
		if ( userTools != null ) {
			userTools.Do(uwlist => {
				if (0 >= uwlist.Value.num) {
					return;
				}
				int amari = uwlist.Value.num / item_par_slot;
				slot += amari + 1;
			});
		}
		if ( userParts != null ) {
			GetNotEquipUserTankPartsList().Do(uwlist => {
				if (0 >= uwlist.Value.num) {
					return;
				}
				int amari = uwlist.Value.num / item_par_slot;
				slot += amari + 1;
			});
		}
		if ( userBase != null ) {
			GetNotEquipUserTankBaseList().Do(uwlist => {
				if (0 >= uwlist.Value.num) {
					return;
				}
				// Tank bases stored under a negative user_tank_base_id are also left out of the
				// count, in addition to empty stacks.
				if (0 > uwlist.Value.user_tank_base_id) {
					return;
				}
				int amari = uwlist.Value.num / item_par_slot;
				slot += amari + 1;
			});
		}
		if ( userOther != null ) {
			GetNotEquipUserTankOtherList().Do(uwlist => {
				if (0 >= uwlist.Value.num) {
					return;
				}
				int amari = uwlist.Value.num / item_par_slot;
				slot += amari + 1;
			});
		}
		// Shells are counted from the full table, like tools.
		if ( userShell != null ) {
			userShell.Do(uwlist => {
				if (0 >= uwlist.Value.num) {
					return;
				}
				int amari = uwlist.Value.num / item_par_slot;
				slot += amari + 1;
			});
		}
		return slot;
	}

	/// 未装備の武器のリストを返す
	public Dictionary<long, NR_parts_user_character_weapon> GetNotEquipUserCharacterWeaponList() {
		// Builds a new dictionary of weapons that no character holds according to
		// AppUtility.IsEquipCharaWeapon. Each weapon is checked against every character, so the
		// cost grows with weapons times characters, and the character table must exist. The
		// dictionary is new, but its values are the same record objects the table holds.
		Dictionary<long, NR_parts_user_character_weapon> list = new Dictionary<long, NR_parts_user_character_weapon>();
		m_user_character_weapon_list.Do(e => {
			bool is_equip = false;
			foreach(var chara in m_user_character_list) {
				if (AppUtility.IsEquipCharaWeapon(chara.Value, e.Value)) {
					is_equip = true;
					break;
				}
			}
			if (is_equip == false) {
				list[e.Value.user_character_weapon_id] = e.Value;
			}
		});
		return list;
	}

	/// 未装備の防具のリストを返す
	public Dictionary<long, NR_parts_user_character_armor> GetNotEquipUserCharacterArmorList() {
		// Armor counterpart of GetNotEquipUserCharacterWeaponList, using
		// AppUtility.IsEquipCharaArmor; the character table must exist.
		Dictionary<long, NR_parts_user_character_armor> list = new Dictionary<long, NR_parts_user_character_armor>();
		m_user_character_armor_list.Do(e => {
			bool is_equip = false;
			foreach(var chara in m_user_character_list) {
				if (AppUtility.IsEquipCharaArmor(chara.Value, e.Value)) {
					is_equip = true;
					break;
				}
			}
			if (is_equip == false) {
				list[e.Value.user_character_armor_id] = e.Value;
			}
		});
		return list;
	}

	/// 未装備の戦車のリストを返す
	public Dictionary<long, NR_parts_user_tank_base> GetNotEquipUserTankBaseList() {
		// Tank bases that no owned tank carries according to AppUtility.IsEquipTankBase. Both the
		// tank base and tank tables must exist.
		Dictionary<long, NR_parts_user_tank_base> list = new Dictionary<long, NR_parts_user_tank_base>();
		m_user_tank_base_list.Do(e => {
			bool is_equip = false;
			foreach(var tank in m_user_tank_list) {
				if (AppUtility.IsEquipTankBase(tank.Value, e.Value, true)) {
					is_equip = true;
					break;
				}
			}
			if (is_equip == false) {
				list[e.Value.user_tank_base_id] = e.Value;
			}
		});
		return list;
	}

	/// 未装備の戦車パーツのリストを返す
	public Dictionary<long, NR_parts_user_tank_parts> GetNotEquipUserTankPartsList() {
		// A part counts as equipped if any tank uses it. When its fix_user_tank_base_id is
		// nonzero, it also counts as equipped if AppUtility.IsEquipFixTankParts matches it to any
		// tank base. Parts that pass neither check are returned.
		Dictionary<long, NR_parts_user_tank_parts> list = new Dictionary<long, NR_parts_user_tank_parts>();
		m_user_tank_parts_list.Do(e => {
			bool is_equip = false;
			foreach(var tank in m_user_tank_list) {
				if (AppUtility.IsEquipTankParts(tank.Value, e.Value)) {
					is_equip = true;
					break;
				}
			}
			// The scan over bases is skipped when the part is already known to be equipped or when
			// fix_user_tank_base_id is 0, which saves a pass over all bases.
			if (is_equip == false && e.Value.fix_user_tank_base_id != 0) {
				foreach(var parts in m_user_tank_base_list) {
					if (AppUtility.IsEquipFixTankParts(parts.Value, e.Value)) {
						is_equip = true;
						break;
					}
				}
			}
			if (is_equip == false) {
				list[e.Value.user_tank_parts_id] = e.Value;
			}
		});
		return list;
	}

	/// 未装備の戦車飾り・塗装のリストを返す
	public Dictionary<long, NR_parts_user_tank_other> GetNotEquipUserTankOtherList() {
		// Tank decoration counterpart, using AppUtility.IsEquipTankOther against every owned tank;
		// the tank table must exist.
		Dictionary<long, NR_parts_user_tank_other> list = new Dictionary<long, NR_parts_user_tank_other>();
		m_user_tank_other_list.Do(e => {
			bool is_equip = false;
			foreach(var tank in m_user_tank_list) {
				if (AppUtility.IsEquipTankOther(tank.Value, e.Value)) {
					is_equip = true;
					break;
				}
			}
			if (is_equip == false) {
				list[e.Value.user_tank_other_id] = e.Value;
			}
		});
		return list;
	}

	/// 利用中のドーピングデータをセットする
	public void SetUserDoping(NR_parts_user_doping i_data)
	{
		// Stores the active doping record as given. Null is accepted and marks the dirty bit like
		// any other assignment.
		m_user_doping = i_data;
	}

	/// <summary>
	/// Returns the stored doping record, which is null until SetUserDoping stores one and again
	/// after Clean.
	/// </summary>
	public NR_parts_user_doping GetUserDoping()
	{
		return m_user_doping;
	}

	/// <summary>
	/// Applies an item response to the tables of Global.param.user, which need not be this
	/// instance, with bOverwrite true so each category is merged into any existing table. A null
	/// category in the response leaves that table as it was, since each setter returns early on a
	/// null array.
	/// </summary>
	public void SetUserItems(IItemPropertyUserResponse res)
	{
		Global.param.user.SetUserCharacterArmorList (res.user_character_armor, true);
		Global.param.user.SetUserCharacterWeaponList (res.user_character_weapon, true);
		Global.param.user.SetUserTankBaseList (res.user_tank_base, true);
		Global.param.user.SetUserTankOtherList (res.user_tank_other, true);
		Global.param.user.SetUserTankPartsList (res.user_tank_parts, true);
		Global.param.user.SetUserTankShellList (res.user_tank_shell, true);
		Global.param.user.SetUserToolList (res.user_tool, true);
	}
	
	/// <summary>
	/// String overload: finds the first owned tool whose master tool_effect_id is unlock_decal and
	/// whose master val equals ticketType. The tool table must exist, and ticketType is
	/// dereferenced as soon as a tool with that effect is reached, so it must not be null.
	/// </summary>
	public NR_parts_user_tool GetUserToolData(string ticketType)
	{
		// The values are copied into a list before the scan, so the loop walks that list rather
		// than the live dictionary.
		List<NR_parts_user_tool> toolDatas = new List<NR_parts_user_tool> ( m_user_tool_list.Values) ;

		foreach (NR_parts_user_tool toolData in toolDatas) {
			if ("unlock_decal".Equals(toolData.master_data.tool_effect_id) && ticketType.Equals(toolData.master_data.val)) {
				return toolData;
			}
		}
		return null;
	}
	
}
