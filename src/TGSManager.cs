/// <summary>
/// Both checks always return false, so callers take the false path.
/// </summary>
public class TGSManager
{
    public static bool IsTGS()
    {
        return false;
    }

    public static bool IsTGSDEBUG()
    {
        return false;
    }
}
