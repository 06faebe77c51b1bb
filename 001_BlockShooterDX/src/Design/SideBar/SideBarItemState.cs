/*
 * Lists four states for a side-bar item: waiting, showing, falling, ended.
 */
using BlockShooterDX.Stage;

namespace BlockShooterDX.Design.SideBar
{
    public enum SideBarItemState
    {
        Waiting,
        Showing,
        Falling,
        Ended
    }
}
