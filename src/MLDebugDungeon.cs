/// <summary>
/// Dungeon debug switches, each created lazily as an MLDebugSaveKey on first access and cached in a
/// static field. Encount defaults to true, and both show-all flags default to false.
/// </summary>
public static class MLDebugDungeon
{
	#region public.

	static MLDebugDungeon()
	{

	}

	public static MLDebugSaveKey Encount
	{
		get
		{
			if (_encount == null)
				_encount = new MLDebugSaveKey("ENCOUNT", true);

			return _encount;
		}
	}

	public static MLDebugSaveKey ShowAllTreasures
	{
		get
		{
			if (_showAllTreasures == null)
				_showAllTreasures = new MLDebugSaveKey("ALLTREASURES", false);

			return _showAllTreasures;
		}
	}

	public static MLDebugSaveKey ShowAllMachines
	{
		get
		{
			if (_showAllMachines == null)
				_showAllMachines = new MLDebugSaveKey("ALLMACHINES", false);

			return _showAllMachines;
		}
	}

	#endregion public.

	#region private.

	/// <summary>
	/// Null until the matching property is first read.
	/// </summary>
	private static MLDebugSaveKey _encount;
	private static MLDebugSaveKey _showAllTreasures;
	private static MLDebugSaveKey _showAllMachines;

	#endregion private.

}
