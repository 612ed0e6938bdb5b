// Stand-in for the NGUI UI plug-in (UISpriteData): the plug-in can't be had here; one sprite's name and rectangle inside an atlas.
[System.Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int x = 0;
	public int y = 0;
	public int width = 0;
	public int height = 0;
	public int borderLeft = 0;
	public int borderRight = 0;
	public int borderTop = 0;
	public int borderBottom = 0;
}
