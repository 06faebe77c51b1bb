/*
 * A horizontal goal line that scrolls with the stage and reports when the bar has crossed it. Its
 * 200-wide image is tiled three times from x 0 to cover 600 pixels.
 */
using DxLibDLL;

namespace BlockShooterDX.Stage.GameObject
{
    public class GoalLine : GameObject
    {
        public GoalLine(StageBase Stage, ContentLoader CL, int DesignHandle, int nGoalLinePosition)
            : base(Stage, CL, DesignHandle, 0, nGoalLinePosition, 200, 10, 0, 320)
        {

        }

        public override bool CalculateNext(Design.SideBar.EffectiveItemData ItemData, float fCurrentSpeed)
        {
            fLocationY += fCurrentSpeed;
            return true;
        }

        public override void DrawNext(Design.SideBar.EffectiveItemData ItemData)
        {
            if (bNeedDraw)
            {
                for (int x = 0; x < 3; x++)
                {
                    // Each tile starts nSizeY above fLocationY, so the line's y marks its lower
                    // side.
                    DX.DrawRectGraphF(fLocationX + 200 * x, fLocationY - nSizeY, DesignLocation.X, DesignLocation.Y,
                        DesignLocation.Width, DesignLocation.Height, (int)DesignHandle, 1, 0);
                }
            }
        }

        /// <summary>
        /// True once the bar's top edge is above the line's y, meaning the bar has moved past it
        /// upward.
        /// </summary>
        public bool CheckClear(Bar bar)
        {
            if (bar.fLocationY - bar.nSizeY / 2 < fLocationY)
            {
                return true;
            }
            return false;
        }
    }
}
