/*
 * A decorative ball that flies in a straight line and bounces off the four edges of a 600 by 600
 * area; this class has no collision with blocks or the bar. CalculateNext moves the ball at a
 * speed of 5, which becomes 7 or 3 when only one of the speed-up and speed-down items is in
 * effect. AdjustLocations then reflects the ball and clamps it back inside. DrawNext picks the
 * sprite from the same item state and draws nothing while the invisible item is on.
 */
using System;
using DxLibDLL;

namespace BlockShooterDX.Stage.GameObject
{
    public class DammyBall : GameObject
    {
        /// <summary>
        /// Per-call movement direction, scaled by the speed. The constructor stores it as given, so
        /// a unit vector keeps the step length equal to the speed.
        /// </summary>
        private double dCurrentDirectionX;
        private double dCurrentDirectionY;

        public DammyBall(StageBase Stage, ContentLoader CL, int DesignHandle, int nLocationX,int nLocationY,
            double dDirectionX,double dDirectionY)
           : base(Stage, CL, DesignHandle, nLocationX, nLocationY,20,20,220,0)
        {
            dCurrentDirectionX = dDirectionX;
            dCurrentDirectionY = dDirectionY;
        }

        private void SetDirectionByRadian(double dRadian)
        {
            dCurrentDirectionX = Math.Cos(dRadian);
            dCurrentDirectionY = Math.Sin(dRadian);
        }

        private void ChangeDirectionLeftRight()
        {
            dCurrentDirectionX *= -1.0;
        }

        private void ChangeDirectionUpDown()
        {
            dCurrentDirectionY *= -1.0;
        }

        /// <summary>
        /// Returns false once the ball no longer exists, and otherwise moves it. For example,
        /// direction (0.6, 0.8) at speed 7 moves the ball by (4.2, 5.6).
        /// </summary>
        public override bool CalculateNext(Design.SideBar.EffectiveItemData ItemData, float fCurrentSpeed)
        {
            if (bExist == false)
            {
                return false;
            }

            int nBallSpeedAddition = 5;

            // With both items or neither in effect, the speed stays at 5.
            if (ItemData.IsEffective(XMLSystem.ItemType.BallSpeedUp) == true &&
                ItemData.IsEffective(XMLSystem.ItemType.BallSpeedDown) == false)
            {
                nBallSpeedAddition += 2;
            }
            else if (ItemData.IsEffective(XMLSystem.ItemType.BallSpeedDown) == true && ItemData.IsEffective(XMLSystem.ItemType.BallSpeedUp) == false)
            {
                nBallSpeedAddition -= 2;
            }

            fLocationX += (float)(nBallSpeedAddition) * (float)dCurrentDirectionX;
            fLocationY += (float)(nBallSpeedAddition) * (float)dCurrentDirectionY;

            AdjustLocations();

            return true;
        }

        /// <summary>
        /// When the centre passes a wall, that axis is flipped and the centre is put back at half
        /// the ball size from the wall. For a 20-wide ball, x = -3 becomes 10 with the x direction
        /// reversed.
        /// </summary>
        private void AdjustLocations()
        {
            if (fLocationX < nSizeX / 2)
            {
                ChangeDirectionLeftRight();
                fLocationX = nSizeX / 2;
            }
            else if (fLocationX > 600 - nSizeX / 2)
            {
                ChangeDirectionLeftRight();
                fLocationX = 600 - nSizeX / 2;
            }

            if (fLocationY < nSizeY / 2)
            {
                ChangeDirectionUpDown();
                fLocationY = nSizeY / 2;
            }
            else if (fLocationY > 600 - nSizeY / 2)
            {
                ChangeDirectionUpDown();
                fLocationY = 600 - nSizeY / 2;
            }
        }

        /// <summary>
        /// Sprite columns 240, 200 and 220 stand for speed-up, speed-down and normal speed.
        /// </summary>
        public override void DrawNext(Design.SideBar.EffectiveItemData ItemData)
        {
            if (ItemData.IsEffective(XMLSystem.ItemType.BallInvisible) == true)
            {
              
            }
            else if (bNeedDraw)
            {
                if (ItemData.IsEffective(XMLSystem.ItemType.BallSpeedUp) == true &&
                    ItemData.IsEffective(XMLSystem.ItemType.BallSpeedDown) == false)
                {
                    DX.DrawRectGraphF(fLocationX - nSizeX / 2, fLocationY - nSizeY / 2, 240, 0, 20, 20, (int)DesignHandle, 1, 0);
                }
                else if (ItemData.IsEffective(XMLSystem.ItemType.BallSpeedDown) == true && ItemData.IsEffective(XMLSystem.ItemType.BallSpeedUp) == false)
                {
                    DX.DrawRectGraphF(fLocationX - nSizeX / 2, fLocationY - nSizeY / 2, 200, 0, 20, 20, (int)DesignHandle, 1, 0);
                }
                else
                {
                    DX.DrawRectGraphF(fLocationX - nSizeX / 2, fLocationY - nSizeY / 2, 220, 0, 20, 20, (int)DesignHandle, 1, 0);
                }

            }
        }
    }
}
