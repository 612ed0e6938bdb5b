/// <summary>
/// Shared user data definitions.
/// </summary>
public static class MlCommon
{
	/// <summary>
	/// state of a user character (user_character_param.state): 0 is down, 1 is normal. Its one user, the labo's revive
	/// list, takes the characters in this state: the felled ones (state 0), as the repair list takes tanks in state 0.
	/// </summary>
	public enum MlUserCharacterStateType
	{
		USUALLY = 0,
	}
}
