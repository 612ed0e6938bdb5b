/// <summary>
/// PanelManagerにパネルを制御されているパネル向けの基底クラス。
/// 基本はこちらを継承する
/// </summary>
public abstract class PanelManagerConnector : ML_UIPanelBase
{
    /// <summary>
    /// Sealed, so subclasses hook in through UIPanelControlerStart instead. The base start, the
    /// hook and _endRady all run in the same call.
    /// </summary>
    public sealed override void StartPanel()
    {
        base.StartPanel();

        UIPanelControlerStart();

        _endRady();
    }

    protected PanelManagerConnector() { }

    /// <summary>
    /// Shutdown uses the same order: base shutdown, then UIPanelControlerEnd, then _endRady.
    /// </summary>
    public sealed  override void ShutPanel()
    {
        base.ShutPanel();

        UIPanelControlerEnd();

        _endRady();
    }

    /// <summary>
    /// パネル開始時の処理
    /// </summary>
    protected virtual void UIPanelControlerStart() { }
    /// <summary>
    /// パネル終了時の処理
    /// </summary>
    protected virtual void UIPanelControlerEnd() { }

}
