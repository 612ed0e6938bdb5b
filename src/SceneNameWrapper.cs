/// <summary>
/// Scene names as symbols, so nameof gives the string.
/// </summary>
public static class SceneNameWrapper
{
	public enum SceneName
	{
		DbgSel,
	}
}
