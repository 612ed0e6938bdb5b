/// <summary>
/// The movie clip player used by UIMovieClipBehaviour inside NGUI panels.
/// </summary>
public class MLMovieClipBehaviourForNGUI : MLMovieClipBehaviour
{
}
