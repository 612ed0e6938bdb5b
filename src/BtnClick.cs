/// <summary>
/// Once fires a single time per press; Continue keeps firing while the button stays down.
/// </summary>
public enum BtnClick
{
    Once,       // 一回推したら一回しか立たない
    Continue,   // 一回推したら立っている間ずっと立ち続ける
}
