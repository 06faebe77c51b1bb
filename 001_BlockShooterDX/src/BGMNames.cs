/*
 * Names the background music choices, including a value for silence.
 */
namespace BlockShooterDX
{
    public enum BGMNames
    {
        NoMusic,

        //一般的なBGM
        Opening,
        Staff,
        PlayBGM1,
        PlayBGM2,
        PlayBGM3,
        PlayBGM4,
        UserBGM1,
        UserBGM2,
    }
}
