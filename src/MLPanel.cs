/// <summary>
/// Panels that MypageTopUtility.ExecMyPageTop may name as the next panel and that need a
/// particular transition (reached across panels, or without header and footer).
/// </summary>
public enum MLPanel
{
	SEARCH_INVENTRY,
	COOP_ENTRY,
	MATCH3_ENTRY,
}
