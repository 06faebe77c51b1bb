/*
 * Names effect sounds such as menu moves, block hits and explosions, plus a two-value user-mode
 * design choice.
 */
namespace BlockShooterDX
{
    public enum EffectSoundNames
    {
        MenuMove,
        MenuDecision,
        BlockBreak,
        BlockHit,
        BarHit,
        ItemCreated,
        ItemGet,
        Miss,
        Explosion,
        Razor
    }

    public enum UserModeDesignSelection
    {
        Default,
        Antique
    }
}
