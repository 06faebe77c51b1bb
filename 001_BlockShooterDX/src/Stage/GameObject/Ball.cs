/*
 * Moves a 20 by 20 ball inside a 600 by 600 field and bounces it off the edges. Block hits are
 * resolved by voting: each Vote call records a block and an overlap amount for one side.
 * ChangeAfterBlockHit then turns the ball toward the side with the most votes, pushes it out and
 * resets the tallies. If the ball is still inside a block after that, the block absorbs it. An
 * absorbed ball has bExist false and is no longer moved or drawn. Bar.Judge and BallWarpAction
 * change its position and direction through EditLocation, SetDirection and SetLocation.
 */
using System;
using System.Collections.Generic;
using BlockShooterDX.Design.SideBar;
using XMLSystem;
using DxLibDLL;

namespace BlockShooterDX.Stage.GameObject
{
    public class Ball : GameObject
    {
        public double dCurrentDirectionX { get; private set; }
        public double dCurrentDirectionY { get; private set; }
        /// <summary>
        /// Net tallies: nElectionLeftRight rises for right and falls for left, and nElectionUpDown
        /// rises for down and falls for up. ChangeAfterBlockHit clears both.
        /// </summary>
        private int nElectionUpDown;
        private int nElectionLeftRight;
        /// <summary>
        /// Largest overlap reported for each side since the last ChangeAfterBlockHit. They start at
        /// zero and only larger values replace them, so zero or negative overlaps are never stored.
        /// </summary>
        private float fMaxUp;
        private float fMaxDown;
        private float fMaxLeft;
        private float fMaxRight;
        /// <summary>
        /// Blocks reported through the Vote methods, possibly the same block more than once.
        /// ChangeAfterBlockHit checks them for absorption and then clears the list.
        /// </summary>
        private List<BlockBase> HitBlocks;
        /// <summary>
        /// BallWarpAction sets this so the ball is not absorbed by the block it lands in.
        /// CalculateNext clears it, so it lasts only until the ball's next move.
        /// </summary>
        public bool bEscapeDelete { get; set; }     
        
        public Ball(StageBase Stage, ContentLoader CL, int DesignHandle, int nLocationX, int nLocationY) : base(Stage, CL, DesignHandle, nLocationX, nLocationY, 20, 20, 220, 0)
        {
            // pi/4 gives a direction of about (0.707, 0.707).
            this.SetDirectionByRadian(Math.PI/4);
            this.HitBlocks = new List<BlockBase>();
            this.bEscapeDelete = false;
        }

        public Ball(StageBase Stage, ContentLoader CL, int DesignHandle, int nLocationX, int nLocationY, double dDirectionX, double dDirectionY) : base(Stage, CL, DesignHandle, nLocationX, nLocationY, 20, 20, 220, 0)
        {
            this.dCurrentDirectionX = dDirectionX;
            this.dCurrentDirectionY = dDirectionY;
            this.HitBlocks = new List<BlockBase>();

            // The location is the centre, so clamping to 10..590 keeps the whole 20-pixel ball
            // inside the 600-pixel field.
            if (this.fLocationX < 10)
            {
                this.fLocationX = 10;
            }
            else if (this.fLocationX > 590)
            {
                this.fLocationX = 590;
            }

            if (this.fLocationY < 10)
            {
                this.fLocationY = 10;
            }
            else if (this.fLocationY > 590)
            {
                this.fLocationY = 590;
            }

            this.bEscapeDelete = false;
        }

        private void SetDirectionByRadian(double dRadian)
        {
            this.dCurrentDirectionX = Math.Cos(dRadian);
            this.dCurrentDirectionY = Math.Sin(dRadian);
        }
        public void SetDirection(float fCompareLocationX, float fCompareLocationY)
        {
            // The result is a unit vector pointing from the given point toward the ball, so the
            // ball moves away from it. With bar centre (300, 500), a ball at (300, 480) gets (0,
            // -1).
            double dRelativePositionX = fCompareLocationX - this.fLocationX;
            double dRelativePositionY = fCompareLocationY - this.fLocationY;

            double dRelativeLenght = Math.Sqrt(Math.Pow(dRelativePositionX, 2) + Math.Pow(dRelativePositionY, 2));

            this.dCurrentDirectionX = -dRelativePositionX / dRelativeLenght;
            this.dCurrentDirectionY = -dRelativePositionY / dRelativeLenght;
        }

        private void ChangeDirectionLeftRight()
        {
            this.dCurrentDirectionX *= -1;
        }

        private void ChangeDirectionUpDown()
        {
            this.dCurrentDirectionY *= -1;
        }

        public override bool CalculateNext(EffectiveItemData ItemData, float fCurrentSpeed)
        {
            if(this.bEscapeDelete)  //バーなどと接触している時にfalseをやめる。
            {
                this.bEscapeDelete = false;
            }

            if (!bExist) //ブロックに拾われている場合では、演算はしない。
            {
                return false;
            }
            // Speed is 5 per call. It is 7 with only the speed-up item and 3 with only the
            // speed-down item; with both or neither it stays 5.
            int nSpeed = 5;

            if (ItemData.IsEffective(ItemType.BallSpeedUp) && !ItemData.IsEffective(ItemType.BallSpeedDown))
            {
                nSpeed = 7;
            }
            else if (!ItemData.IsEffective(ItemType.BallSpeedUp) && ItemData.IsEffective(ItemType.BallSpeedDown))
            {
                nSpeed = 3;
            }
            this.fLocationX += nSpeed * (float)this.dCurrentDirectionX;
            this.fLocationY += nSpeed * (float)this.dCurrentDirectionY;
            this.AdjustLocations();

            return true;
        }

        private void AdjustLocations()
        {
            // At a field edge the matching direction component is flipped and the centre is
            // clamped half a ball inside. A ball at x 7 has its x direction reversed and x set to
            // 10.
            if (this.fLocationX < this.nSizeX / 2)
            {
                this.ChangeDirectionLeftRight();
                this.fLocationX = this.nSizeX / 2;
            }
            else if (this.fLocationX > 600 - this.nSizeX / 2)
            {
                this.ChangeDirectionLeftRight();
                this.fLocationX = 600 - this.nSizeX / 2;
            }

            if (this.fLocationY < this.nSizeY / 2)
            {
                this.ChangeDirectionUpDown();
                this.fLocationY = this.nSizeY / 2;
            }
            else if (this.fLocationY > 600 - this.nSizeY / 2)
            {
                this.ChangeDirectionUpDown();
                this.fLocationY = 600 - this.nSizeY / 2;
            }
        }

        public override void DrawNext(EffectiveItemData ItemData)
        {
            if(ItemData.IsEffective(ItemType.BallInvisible))
            {
                return;
            }

            if(!this.bNeedDraw)
            {
                return;
            }

            if(ItemData.IsEffective(ItemType.BallSpeedUp) && !ItemData.IsEffective(ItemType.BallSpeedDown))
            {
                // The sprite cell follows the same rule as the speed: x 240 for speed-up only, 200
                // for speed-down only, 220 otherwise, each cell 20 by 20.
                DX.DrawRectGraphF(this.fLocationX - this.nSizeX / 2, this.fLocationY - this.nSizeY / 2, 240, 0, 20, 20, this.DesignHandle, 1, 0);
            }
            else if(ItemData.IsEffective(ItemType.BallSpeedDown) && !ItemData.IsEffective(ItemType.BallSpeedUp))
            {
                DX.DrawRectGraphF(this.fLocationX - this.nSizeX / 2, this.fLocationY - this.nSizeY / 2, 200, 0, 20, 20, this.DesignHandle, 1, 0);
            }
            else
            {
                DX.DrawRectGraphF(this.fLocationX - this.nSizeX / 2, this.fLocationY - this.nSizeY / 2, 220, 0, 20, 20, this.DesignHandle, 1, 0);
            }
        }

        /// <summary>
        /// All Vote calls for a frame must come before ChangeAfterBlockHit. One vote each way on an
        /// axis cancels out.
        /// </summary>
        public void VoteToRight(BlockBase b,float f)
        {
            if (f > this.fMaxRight)
            {
                this.fMaxRight = f;
            }
            this.nElectionLeftRight++;
            this.HitBlocks.Add(b);
        }

        public void VoteToLeft(BlockBase b,float f)
        {
            if (f > this.fMaxLeft)
            {
                this.fMaxLeft = f;
            }
            this.nElectionLeftRight--;
            this.HitBlocks.Add(b);
        }
        public void VoteToUp(BlockBase b, float f)
        {
            if (f > this.fMaxUp)
            {
                this.fMaxUp = f;
            }
            this.nElectionUpDown--;
            this.HitBlocks.Add(b);
        }
        public void VoteToDown(BlockBase b,float f)
        {
            if (f > this.fMaxDown)
            {
                this.fMaxDown = f;
            }
            this.nElectionUpDown++;
            this.HitBlocks.Add(b);
        }

        public void ChangeAfterBlockHit()
        {
            //投票の理由で変更される。
            if (this.nElectionLeftRight > 0)    //右はプラス
            {
                // A component is flipped only if it points the wrong way, so several blocks voting
                // for the same side flip it just once.
                if (this.dCurrentDirectionX < 0)
                {
                    this.ChangeDirectionLeftRight();
                }
                // The push is the largest right overlap plus 0.1, cut down to tenths. fMaxRight
                // 2.34 gives (int)24.4 / 10 = 2.4, and 2.0 gives 2.1. With equal votes on an axis,
                // neither the direction nor the position changes on that axis.
                this.fLocationX = this.fLocationX + (int)(this.fMaxRight * 10.0f + 1)/10.0f;
            }
            else if(this.nElectionLeftRight < 0)     //左はマイナス
            {
                if(this.dCurrentDirectionX > 0)
                {
                    this.ChangeDirectionLeftRight();
                }
                this.fLocationX = this.fLocationX - (int)(this.fMaxLeft * 10.0f + 1)/10.0f;
            }

            if (this.nElectionUpDown > 0)    //下がプラス
            {
                if (this.dCurrentDirectionY < 0)
                {
                    this.ChangeDirectionUpDown();
                }
                this.fLocationY = this.fLocationY + (int)(this.fMaxDown * 10.0f + 1)/10.0f;
            }
            else if (this.nElectionUpDown < 0)    //上がマイナス
            {
                if (this.dCurrentDirectionY > 0)
                {
                    this.ChangeDirectionUpDown();
                }
                this.fLocationY = this.fLocationY - (int)(this.fMaxUp * 10.0f + 1)/10.0f;
            }


            this.nElectionLeftRight = 0;
            this.nElectionUpDown = 0;
            this.fMaxDown = 0;
            this.fMaxLeft = 0;
            this.fMaxRight = 0;
            this.fMaxUp = 0;

            // Wall clamping runs after the push, so the push cannot leave the ball outside the
            // field.
            this.AdjustLocations();

            // Only the first listed block that still contains the ball after the push absorbs it,
            // and the loop stops there.
            foreach (var item in this.HitBlocks)
            {
                //逃げるブロックの中に入っていた場合は、削除しない
                if (item.IsBallInsideArea(this) && !this.bEscapeDelete)
                {
                    this.bExist = false;
                    this.bNeedDraw = false;
                    item.AbsorbBall();
                    break;
                }

            }
            this.HitBlocks.Clear();
        }

        public void SetLocation(FloatPoint SetPosition)
        {
            this.fLocationX = SetPosition.X;
            this.fLocationY = SetPosition.Y;
            // Unlike AdjustLocations, this clamp to 10..590 leaves the direction unchanged.
            if (this.fLocationX < 10)
            {
                this.fLocationX = 10;
            }
            else if (this.fLocationX > 590)
            {
                this.fLocationX = 590;
            }

            if (this.fLocationY < 10)
            {
                this.fLocationY = 10;
            }
            else if (this.fLocationY > 590)
            {
                this.fLocationY = 590;
            }
        }
    }
}
