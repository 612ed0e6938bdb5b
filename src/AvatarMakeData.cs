/// <summary>
/// Builds a character's name and appearance, either from fixed defaults (Init with a flag) or from
/// the cached record of an existing character (Init with an id). It then sends them to the server
/// as a new character (CreateCharacter) or as a reset of an existing one (UpdateCharacter). On
/// success, each request stores the returned character, parameter, skill, armor and weapon lists in
/// the user cache, refreshes the avatar data for userCharacterId and calls endCollback. On a failed
/// response it calls endErrorCallback instead. Both callbacks are read only when the response
/// arrives.
/// </summary>
public class AvatarMakeData
{
    public System.Action endCollback;
    public System.Action endErrorCallback;
    public long userCharacterId;
    public string name;
    public int character_class;
    public int gender;
    public int body;
    public int body_color;
    public int face;
    public int hair;
    public string hair_color;
    public long toolCode;
    public int selecthairColor;
    public AvatarMake make;
    public ColorChangeData colorChangeData;

    public AvatarMakeData() {}

    /// <summary>
    /// Both branches pick a random name of the matching type and use gray hair; the other numbers
    /// are fixed starting values for the animal and human cases. userCharacterId keeps whatever
    /// value it had.
    /// </summary>
    public void Init(bool isAnimal = false) {
        var instance = AvatarDataUtil.Instance;
        if(isAnimal) {
            var inName = instance.GetRandomName(MLConstantEnum.CHARACTER_NAME_TYPE.ANIMAL);
            name = inName;
            character_class = 210;
            gender = 0;
            body = 100;
            body_color = 0;
            face = 0;
            hair = 0;
            hair_color = instance.ColorConvarter(instance.GRAY_COLOR);
        }else {
            var inName = instance.GetRandomName(MLConstantEnum.CHARACTER_NAME_TYPE.MAN);
            name = inName;
            character_class = 0;
            gender = 1;
            body = 4;
            body_color = 0;
            face = 0;
            hair = 0;
            hair_color = instance.ColorConvarter(instance.GRAY_COLOR);
        }
    }

    /// <summary>
    /// キャラクター情報先読み
    /// </summary>
    public void Init(long inCharacterId) {
        // Loads the record from the user's character list; toolCode, selecthairColor, make and
        // colorChangeData keep their current values.
        NR_parts_user_character userCharacter = Global.param.user.GetUserCharacterData(inCharacterId, true);
        userCharacterId = userCharacter.user_character_id;
        name = userCharacter.name;
        character_class = userCharacter.character_class;
        gender = userCharacter.gender;
        body = userCharacter.body;
        body_color = userCharacter.body_color;
        face = userCharacter.face;
        hair = userCharacter.hair;
        hair_color = userCharacter.hair_color;
    }

    public void CreateCharacter() {
        NReq_organizechar_create_character req_organizechar_create_character = new NReq_organizechar_create_character();
        req_organizechar_create_character.start(name, character_class, gender, body, body_color, 
            face, hair, hair_color, (NReq_organizechar_create_character.ResponseData e)=> {
                NReq_organizechar_create_character.ResponseData response = e;
                // Error code 40 is caught before the general error check and also ends on the
                // error callback.
                if(response.header.error_code == 40/*重複*/) {
                    OnFinish(true);
                    return;
                }
                if(ErrorCheck.ResponceErrorCheck(response.header, true)) {
                    OnFinish(true);
                    return;
                }

                Global.param.user.SetUserCharacterList(response.user_character, true);
                Global.param.user.SetUserCharacterParamList(response.user_character_param, true);
                Global.param.user.SetUserCharacterSkillList(response.user_character_skill, true);
                Global.param.user.SetUserCharacterArmorList(response.user_character_armor, true);
                Global.param.user.SetUserCharacterWeaponList(response.user_character_weapon, true);

                //部隊が追加された場合
                if(null != response.user_team && 0 < response.user_team.Length)
                {
                    Global.param.user.SetUserTeamList(response.user_team, true) ;
                }


                // The server assigns the new character's id; it is stored here so the refresh and
                // any later UpdateCharacter call use it.
                userCharacterId = response.add_user_character_id;
                AvatarDataUtil.Instance.UpdateServerParam(userCharacterId, ()=> {
                    OnFinish(false);
                });
            });
    }

    public void UpdateCharacter() {
        NReq_organizechar_reset_character req_organizechar_reset_character = new NReq_organizechar_reset_character();
        // Sends the existing userCharacterId and toolCode; character_class is not part of this
        // request.
        req_organizechar_reset_character.start(name, gender, body, body_color, 
            face, hair, hair_color,string.Empty, userCharacterId, toolCode, (NReq_organizechar_reset_character.ResponseData e)=> {
                NReq_organizechar_reset_character.ResponseData response = e;
                if(response.header.error_code == 40/*重複*/) {
                    OnFinish(true);
                    return;
                }
                if(ErrorCheck.ResponceErrorCheck(response.header, true)) {
                    OnFinish(true);
                    return;
                }

                Global.param.user.SetUserCharacterList(response.user_character, true);
                Global.param.user.SetUserCharacterParamList(response.user_character_param, true);
                Global.param.user.SetUserCharacterSkillList(response.user_character_skill, true);
                Global.param.user.SetUserCharacterArmorList(response.user_character_armor, true);
                Global.param.user.SetUserCharacterWeaponList(response.user_character_weapon, true);
                // Unlike CreateCharacter, this path also updates the user's tool list.
                Global.param.user.SetUserTool(response.user_tool);

                AvatarDataUtil.Instance.UpdateServerParam(userCharacterId, ()=> {
                    OnFinish(false);
                });
            });
    }

    /// <summary>
    /// Each callback fires at most once and is cleared afterwards. On error, endCollback is kept
    /// for a later attempt. On success, both callbacks are cleared, but only when endCollback was
    /// set.
    /// </summary>
    private void OnFinish(bool error = false) {
        if(error) {
            if(null != endErrorCallback)
            {
                endErrorCallback() ;
                endErrorCallback = null ;
            }
            return;
        }

        if(null != endCollback)
        {
            endCollback() ;
            endCollback = null ;
            endErrorCallback = null ;
        }
    }
}
