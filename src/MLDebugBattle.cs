/// <summary>
/// Creates one MLDebugSaveKey named BATTLERESUME, passing true, on the first read of Resume and
/// returns that same instance on every later read.
/// </summary>
public static class MLDebugBattle
{
	private static MLDebugSaveKey _resume;

	public static MLDebugSaveKey Resume
	{
		get
		{
			if (_resume == null)
			{
				_resume = new MLDebugSaveKey("BATTLERESUME", true);
			}
			return _resume;
		}
	}
}
