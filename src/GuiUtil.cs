/// <summary>
/// Flips an input position's y axis to measure down from the screen's top.
/// </summary>
public class GuiUtil {
	public static UnityEngine.Vector2 ConvertInputPosition(UnityEngine.Vector3 pos, float? screenHeight = null) {
		var h = screenHeight.HasValue ? screenHeight.Value : UnityEngine.Screen.height;
		// With height 1080, y 100 becomes 980; z is dropped.
		return new UnityEngine.Vector3(pos.x, h-pos.y);
	}
}
