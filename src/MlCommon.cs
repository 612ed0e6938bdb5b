/// <summary>
/// Shared user data definitions.
/// </summary>
public static class MlCommon
{
	/// <summary>
	/// state of a user character (user_character_param.state): 0 is down, 1 is normal.
	/// </summary>
	public enum MlUserCharacterStateType
	{
		USUALLY = 1,
	}
}
