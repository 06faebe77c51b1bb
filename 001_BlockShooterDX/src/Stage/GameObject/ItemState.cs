/*
 * Distinguishes the two movement states an item can be in.
 */
namespace BlockShooterDX.Stage.GameObject
{
    public enum ItemState
    {
        Falling,//落下中
        Moving,//カメラと同じ速度で流れっぱなし
    }
}
