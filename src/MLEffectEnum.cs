/// <summary>
/// バトル用エフェクトドローの等のエフェクト定を纏めたクラス
/// </summary>
public static class MLEffectEnum
{
    /// <summary>
    /// Each explicit value equals the member's position, 0 to 13 with no gaps, so a new entry keeps
    /// that pattern only if it takes 14.
    /// </summary>
    public enum PARTICLE
    {
        fx_a_slash_00 = 0,
        fx_a_slash_20 = 1,
        fx_track_20 = 2,
        fx_recovery_sp_00 = 3,
        fx_muzzleFlash_50 = 4,
        fx_muzzleflash_00 = 5,
        fx_icethrower_00 = 6,
        fx_h_hit_00 = 7,
        fx_gasPoison_00 = 8,
        fx_flamethrower_00 = 9,
        fx_fire00 = 10,
        fx_h_explosion_10 = 11,
        fx_bs_wreck_00 = 12,
        fx_pachinko_00 = 13,
    }
}
