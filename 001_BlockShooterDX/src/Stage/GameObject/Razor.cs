/*
 * A shot that rises 10 pixels per call and disappears at or above y -20, or after destroying one
 * block. BlockHit scans the given blocks and removes the first existing one within 35 horizontally
 * and 20 vertically of the shot's centre.
 */
using System;
using System.Collections.Generic;

namespace BlockShooterDX.Stage.GameObject
{
    public class Razor : GameObject
    {
        public Razor(StageBase Stage, ContentLoader CL, int DesignHandle, int nLocationX, int nLocationY)
            :base(Stage, CL, DesignHandle, nLocationX, nLocationY, 10, 20, 320, 0)
        {

        }

        public override bool CalculateNext(Design.SideBar.EffectiveItemData ItemData, float fCurrentSpeed)
        {
            if (!bExist)
            {
                return false;
            }

            fLocationY -= 10;
            if (fLocationY <= -20)
            {
                bExist = false;
            }

            return bExist;
        }

        /// <summary>
        /// A block that DeleteBlockOutside refuses because it is already broken does not stop the
        /// shot, which goes on checking the next blocks.
        /// </summary>
        public void BlockHit(List<BlockBase> ActiveBlocks)
        {
            foreach (var block in ActiveBlocks)
            {
                if (block.bExist)
                {
                    // These limits equal half the block size plus half the 10 by 20 shot: 30 + 5
                    // and 10 + 10.
                    if (Math.Abs(block.fLocationX - fLocationX) <= 35
                         && Math.Abs(block.fLocationY - fLocationY) <= 20 )
                    {
                        if (block.DeleteBlockOutside(true))
                        {
                            bExist = false;
                            break;
                        }
                    }
                }
            }
        }
    }
}
