/// <summary>
/// Creates one MLDebugSaveKey named DISPLAYMALLOC, passing false, on the first read of
/// DisplayMalloc and returns that same instance on every later read.
/// </summary>
public static class MLDebugDispMalloc
{
	private static MLDebugSaveKey _displayMalloc;

	public static MLDebugSaveKey DisplayMalloc
	{
		get
		{
			if (_displayMalloc == null)
			{
				_displayMalloc = new MLDebugSaveKey("DISPLAYMALLOC", false);
			}
			return _displayMalloc;
		}
	}
}
