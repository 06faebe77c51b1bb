/*
 * Lists the four directions a linear movement can take.
 */
namespace BlockShooterDX.Stage.Action
{
    public enum LinearMovementDirection
    {
        Left,
        Right,
        Up,
        Down
    }
}
