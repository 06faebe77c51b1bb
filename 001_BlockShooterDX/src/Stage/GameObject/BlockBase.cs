/*
 * Models one breakable block of a scrolling stage. The block moves down with the scroll speed,
 * appears the first time it enters the visible band, collides with balls, loses hit points and
 * starts the stage actions attached to its hit and break events. Judge is the per-ball collision
 * entry point: it tests overlap with IsBallInsideArea, picks a bounce side from corner regions or
 * the two diagonals, and skips sides covered by a flush neighbour block before scoring the hit
 * through BallHit. Neither BallHit nor DeleteBlockOutside clears bExist here; they add the block
 * to BAStage's broken list, and Regenerate later restores hit points, sprite and fade state.
 * AbsorbBall turns the block into a ball holder whose CreateBallAction runs when the block breaks.
 */
using System;
using System.Collections.Generic;
using XMLSystem;
using DxLibDLL;

namespace BlockShooterDX.Stage.GameObject
{
    public class BlockBase : GameObject
    {
        /// <summary>
        /// Actions started on every ball hit that does not break the block, including hits on
        /// unbreakable HP-0 blocks.
        /// </summary>
        private List<BlockShooterDX.Stage.Action.ActionBase> BallHitActions;
        /// <summary>
        /// Actions started when a ball hit breaks the block; AbsorbBall also puts its ball action
        /// here, and Regenerate takes it out again.
        /// </summary>
        private List<BlockShooterDX.Stage.Action.ActionBase> BrakeByBallHitActions;
        /// <summary>
        /// Actions started when DeleteBlockOutside destroys the block; they receive a null ball.
        /// </summary>
        private List<BlockShooterDX.Stage.Action.ActionBase> BreakNotByBallHitActions;

        public BlockType Type { get; set; }
        /// <summary>
        /// Opacity for the fade-out once bExist is false. CalculateNext lowers it by 0.05 per call,
        /// so 1.0 reaches 0 after 20 calls, and Regenerate resets it to 1.
        /// </summary>
        private float fAlphaBlendRatio;
        /// <summary>
        /// Only controls the 40x40 marker that DrawNext places over an existing block.
        /// </summary>
        public bool bBombSelected { get; set; }

        /// <summary>
        /// Neighbours for the IsBlockExist checks. A side counts as covered only if the neighbour
        /// exists, bounces balls and sits exactly one block width or height away.
        /// </summary>
        public BlockBase LeftBlock, RightBlock, TopBlock, DownBlock;

        /// <summary>
        /// Set the first time CalculateNext sees the block inside the visible band, so bExist is
        /// switched on only once and a broken block stays gone while it keeps scrolling.
        /// </summary>
        private bool IsOnceExisted;
        /// <summary>
        /// Hit points and sprite position that Regenerate restores.
        /// </summary>
        private int nDefaultHP;
        private int nDefaultDesignLocationX;
        private int nDefaultDesignLocationY;

        /// <summary>
        /// HP rules used across the class: 0 means unbreakable, 1 breaks on contact without
        /// bouncing the ball, and 2 or more bounces the ball and loses 2 per hit.
        /// </summary>
        public int nBlockHP { get; private set; }

        /// <summary>
        /// Ball-spawning action tied to this block; it is set from outside and read only here.
        /// AbsorbBall creates one when it is null and otherwise adds a ball to it.
        /// </summary>
        public BlockShooterDX.Stage.Action.CreateBallAction UniqueBallAction { private get; set; }

        //識別用のID
        public string sID { get; private set; }

        /// <summary>
        /// Recomputed and returned by each CalculateNext call.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Stage-side interface that holds the broken-block list and the stage's full action list.
        /// </summary>
        private IStageElement BAStage;

        /// <summary>
        /// XML coordinates give the block's top-left corner, and adding half the 60x20 size (30,
        /// 10) stores the centre. The sprite row follows the type; for example, type 3 uses the
        /// strip at (200, 100).
        /// </summary>
        public BlockBase(StageBase Stage, ContentLoader CL, int DesignHandle, IStageElement BAStage, XMLBlock XMLData)
            : base(Stage, CL, DesignHandle, XMLData.X + 30, XMLData.Y + 10, 60, 20, 200,40 + 20 * (int)XMLData.Type)
        {
            Type = XMLData.Type;
            sID = XMLData.sBlockID;
            nDefaultHP = XMLData.nBlockHP;
            nBlockHP = XMLData.nBlockHP;
            this.BAStage = BAStage;
            BallHitActions = new List<BlockShooterDX.Stage.Action.ActionBase>();
            BreakNotByBallHitActions = new List<BlockShooterDX.Stage.Action.ActionBase>();
            BrakeByBallHitActions = new List<BlockShooterDX.Stage.Action.ActionBase>();
            fAlphaBlendRatio = 1f;
            bBombSelected = false;
            // The initial activity test uses a wider band (-100 to 700) than the -10 to 700 band
            // in CalculateNext.
            if (fLocationY >= -100 && fLocationY <= 700)
            {
                IsActive = true;
            }
            else
            {
                IsActive = false;
            }

            nDefaultHP = nBlockHP;
            nDefaultDesignLocationX = 200;
            nDefaultDesignLocationY = 40 + 20 * (int)XMLData.Type;

            // Blocks start out non-existent, and CalculateNext switches them on when they first
            // scroll into view.
            bExist = false;
        }

        /// <summary>
        /// Called from Judge when a ball reaches the block's core. The first absorb builds a
        /// one-ball CreateBallAction with an empty ID, wires it to both break paths and to the
        /// stage, and sets HP to 2 so the next ball hit breaks the block. Each later absorb adds a
        /// ball, then uses sprite row 300 when the action reports 2 balls and row 320 otherwise.
        /// </summary>
        public void AbsorbBall()
        {
            if (UniqueBallAction == null)
            {
                XMLCreateBallAction xmlBallAction = new XMLCreateBallAction();
                xmlBallAction.IsDefault = false;
                xmlBallAction.IsNativeToTheBlock = true;
                xmlBallAction.nDelay = 0;
                xmlBallAction.nNumberOfBalls = 1;
                xmlBallAction.sActionID = "";

                BlockShooterDX.Stage.Action.CreateBallAction BallAction 
                    = new BlockShooterDX.Stage.Action.CreateBallAction(Stage, BAStage, xmlBallAction);
                BallAction.AddTargetBlock(this);
                BreakNotByBallHitActions.Add(BallAction);

                AddBreakByBallAction(BallAction);
                BAStage.AddToAllActions(BallAction);
                nBlockHP = 2;
                DesignLocation = new Rectangle(200, 280, 60, 20);
                UniqueBallAction = BallAction;
            }
            else
            {
                UniqueBallAction.AddBall();
                if (UniqueBallAction.nNumberOfBalls == 2)
                {
                    DesignLocation = new Rectangle(200, 300, 60, 20);
                }
                else
                {
                    DesignLocation = new Rectangle(200, 320, 60, 20);
                }
            }
        }

        public void EditExist(bool bContent)
        {
            bExist = bContent;
        }

        /// <summary>
        /// Scrolls the block by fCurrentSpeed and advances the fade of a removed block. Inside y
        /// -10 to 700 the block is active and is made to exist on first entry; above -10 it stays
        /// active only if it already was; past 700 it becomes inactive.
        /// </summary>
        public override bool CalculateNext(Design.SideBar.EffectiveItemData ItemData, float fCurrentSpeed)
        {
            fLocationY += fCurrentSpeed;
            if (bExist == false && bNeedDraw)
            {
                fAlphaBlendRatio -= 0.05f;
                if (fAlphaBlendRatio <= 0f)
                {
                    bNeedDraw = false;
                }
            }
            if (fLocationY >= -10 && fLocationY <= 700)
            {
                IsActive = true;

                if (!IsOnceExisted)
                {
                    bExist = true;
                    IsOnceExisted = true;
                }
            }
            else if (fLocationY < -10 && IsActive)
            {
                IsActive = true;
            }
            else
            {
                IsActive = false;
            }

            return IsActive;
        }

        /// <summary>
        /// An existing block draws at full opacity, with the bomb marker centred on it when
        /// selected. A removed block keeps drawing at fAlphaBlendRatio until the fade finishes.
        /// </summary>
        public override void DrawNext(Design.SideBar.EffectiveItemData ItemData)
        {
            if (bExist)
            {
                DX.DrawRectGraphF(fLocationX - nSizeX / 2, fLocationY - nSizeY / 2, DesignLocation.X, DesignLocation.Y,
                    DesignLocation.Width, DesignLocation.Height, (int)DesignHandle, 1, 0);
                if (bBombSelected)
                {
                    DX.DrawRectGraphF(fLocationX - 20, fLocationY - 20, 160, 360, 40, 40, (int)DesignHandle, 1, 0);
                }
            }
            else if (bNeedDraw)
            {
                DX.SetDrawBlendMode(DX.DX_BLENDMODE_ALPHA, (int)(((float)255) * fAlphaBlendRatio));
                DX.DrawRectGraphF(fLocationX - nSizeX / 2, fLocationY - nSizeY / 2, DesignLocation.X, DesignLocation.Y,
                    DesignLocation.Width, DesignLocation.Height, (int)DesignHandle, 1, 0);
                // Restores normal blending so that later draws are not faded.
                DX.SetDrawBlendMode(DX.DX_BLENDMODE_NOBLEND, 0);
            }

        }

        /// <summary>
        /// Overlap test between centred boxes: true when the centre distance is below the sum of
        /// the half-sizes on both axes. For example, a 20x20 ball touches a 60x20 block while it is
        /// within 40 horizontally and 20 vertically. The halves use integer division.
        /// </summary>
        public bool IsBallInsideArea(Ball ball)
        {
            if (!bExist || !ball.bExist)
            {
                return false;
            }

            if (ball.fLocationX > fLocationX - nSizeX / 2 - ball.nSizeX / 2
                && ball.fLocationX < fLocationX + nSizeX / 2 + ball.nSizeX / 2
                && ball.fLocationY > fLocationY - nSizeY / 2 - ball.nSizeY / 2
                && ball.fLocationY < fLocationY + nSizeY / 2 + ball.nSizeY / 2)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Brings back a broken block only while no ball overlaps it and the bar's centre is more
        /// than 83 horizontally or 23 vertically from the block's centre, so the block never
        /// reappears on top of them. HP, sprite, fade and bNeedDraw return to their starting
        /// values.
        /// </summary>
        public void Regenerate(List<Ball> Balls, Bar CurrentBar)
        {
            if (bExist)
            {
                return;
            }

            foreach (var ball in Balls)
            {
                if (ball.fLocationX > fLocationX - nSizeX / 2 - ball.nSizeX / 2
                && ball.fLocationX < fLocationX + nSizeX / 2 + ball.nSizeX / 2
                && ball.fLocationY > fLocationY - nSizeY / 2 - ball.nSizeY / 2
                && ball.fLocationY < fLocationY + nSizeY / 2 + ball.nSizeY / 2)
                {
                    return;
                }
            }
            if (Math.Abs(fLocationX - CurrentBar.fLocationX) <= 83
                && Math.Abs(fLocationY - CurrentBar.fLocationY) <= 23)
            {
                return;
            }

            bExist = true;
            nBlockHP = nDefaultHP;
            // Balls taken in by AbsorbBall were let out at the break, so its action (the one with
            // no ID) goes and the block holds none again. A ball block keeps its own action.
            if (UniqueBallAction != null && UniqueBallAction.sActionID == "")
            {
                BreakNotByBallHitActions.Remove(UniqueBallAction);
                BrakeByBallHitActions.Remove(UniqueBallAction);
                UniqueBallAction = null;
            }
            DesignLocation = new Rectangle(nDefaultDesignLocationX, nDefaultDesignLocationY, 60, 20);
            fAlphaBlendRatio = 1f;
            bNeedDraw = true;
        }

        /// <summary>
        /// Per-ball collision. It returns false only when the ball is absorbed; every other case,
        /// including no contact, returns true. For blocks with HP 0 or 2 and above, the ball's
        /// position decides the bounce side and the push-out depth passed to the ball's Vote
        /// methods; HP-1 blocks just take the hit.
        /// </summary>
        public bool Judge(Ball ball)
        {
            if (bExist == false)
            {
                return true;
            }

            // A block already in the broken list no longer collides, whatever bExist says.
            if (BAStage.IsInTheBrokenBlockList(this))
            {
                return true;
            }

            float ballCenterX = ball.fLocationX;
            float ballCenterY = ball.fLocationY;
            int ball_xRadius = ball.nSizeX / 2;
            int ball_yRadius = ball.nSizeY / 2;
            // Points 1 to 4 are the top-left, top-right, bottom-left and bottom-right corners,
            // with y growing downward.
            float Block_Point1X = fLocationX - nSizeX / 2;
            float Block_Point1Y = fLocationY - nSizeY / 2;
            float Block_Point2X = fLocationX + nSizeX / 2;
            float Block_Point2Y = fLocationY - nSizeY / 2;
            float Block_Point3X = fLocationX - nSizeX / 2; ;
            float Block_Point3Y = fLocationY + nSizeY / 2;
            float Block_Point4X = fLocationX + nSizeX / 2;
            float Block_Point4Y = fLocationY + nSizeY / 2;

            if (IsBallInsideArea(ball))
            {
                if (nBlockHP == 0 || nBlockHP >= 2)
                {
                    // A ball centre within 28.7 by 8.7 of the block centre, just inside the 30 by
                    // 10 half-size, is absorbed instead of bounced.
                    if (Math.Abs(ball.fLocationX - fLocationX) < 28.7f &&
                        Math.Abs(ball.fLocationY - fLocationY) < 8.7f)
                    {
                        AbsorbBall();
                        return false;
                    }

                    // In a corner region the ball centre lies beyond both edges, so it votes on
                    // both axes. For example, with a left edge at 70, a ball radius of 10 and a
                    // centre x of 65, the left push is 65 - (70 - 10) = 5.
                    if (ballCenterX <= Block_Point1X && ballCenterY <= Block_Point1Y)
                    {
                        // A side shared with a flush neighbour gets no vote, so the ball does not
                        // bounce off the seam between two blocks.
                        if (IsBlockExistLeft() == false)
                        {
                            ball.VoteToLeft(this, (float)(ballCenterX - (Block_Point1X - ball_xRadius)));
                        }

                        if (IsBlockExistTop() == false)
                        {
                            ball.VoteToUp(this, (float)(ballCenterY - (Block_Point1Y - ball_yRadius)));
                        }

                        BallHit(ball);
                        return true;
                    }
                    else if (ballCenterX >= Block_Point2X && ballCenterY <= Block_Point2Y)
                    {
                        if (IsBlockExistRight() == false)
                        {
                            ball.VoteToRight(this, (float)(Block_Point2X + ball_xRadius - ballCenterX));
                        }

                        if (IsBlockExistTop() == false)
                        {
                            ball.VoteToUp(this, (float)(ballCenterY - (Block_Point2Y - ball_yRadius)));
                        }

                        BallHit(ball);
                        return true;
                    }
                    else if (ballCenterX <= Block_Point3X && ballCenterY >= Block_Point3Y)
                    {
                        if (IsBlockExistLeft() == false)
                        {
                            ball.VoteToLeft(this, (float)(ballCenterX - (Block_Point3X - ball_xRadius)));
                        }

                        if (IsBlockExistDown() == false)
                        {
                            ball.VoteToDown(this, (float)(Block_Point3Y + ball_yRadius - ballCenterY));
                        }

                        BallHit(ball);
                        return true;
                    }
                    else if (ballCenterX >= Block_Point4X && ballCenterY >= Block_Point4Y)
                    {
                        if (IsBlockExistRight() == false)
                        {
                            ball.VoteToRight(this, (float)(Block_Point4X + ball_xRadius - ballCenterX));
                        }

                        if (IsBlockExistDown() == false)
                        {
                            ball.VoteToDown(this, (float)(Block_Point4Y + ball_yRadius - ballCenterY));
                        }

                        BallHit(ball);
                        return true;
                    }
                    else
                    {
                        // Otherwise the two diagonals, top-left to bottom-right and top-right to
                        // bottom-left, split the block into four triangles. For a block centred at
                        // (100,100), a ball at (100,85) lies above both lines (each is at y 100
                        // for x 100), so it bounces up.
                        bool bLeftAbove = IsBallAbove(Block_Point1X, Block_Point1Y, Block_Point4X, Block_Point4Y,
                                                      (float)ballCenterX, (float)ballCenterY);
                        bool bRightAbove = IsBallAbove(Block_Point2X, Block_Point2Y, Block_Point3X, Block_Point3Y,
                                          (float)ballCenterX, (float)ballCenterY);

                        if (bLeftAbove && bRightAbove)
                        {
                            ball.VoteToUp(this, (float)(ballCenterY - (Block_Point1Y - ball_yRadius)));
                        }
                        else if (bLeftAbove && !bRightAbove)
                        {
                            ball.VoteToRight(this, (float)(Block_Point4X + ball_xRadius - ballCenterX));
                        }
                        else if (!bLeftAbove && bRightAbove)
                        {
                            ball.VoteToLeft(this, (float)(ballCenterX - (Block_Point3X - ball_xRadius)));
                        }
                        else
                        {
                            ball.VoteToDown(this, (float)(Block_Point4Y + ball_yRadius - ballCenterY));
                        }

                        BallHit(ball);
                        return true;
                    }
                }
                else
                {
                    BallHit(ball);
                    return true;
                }
            }

            return true;
        }

        /// <summary>
        /// True when the point is on or above the line through the two given points, where above
        /// means a smaller screen y. It divides by the x difference, which is the block width for
        /// both callers.
        /// </summary>
        private bool IsBallAbove(float fPoint1X, float fPoint1Y, float fPoint2X, float fPoint2Y,
            float fBallPointX, float fBallPointY)
        {
            if (fBallPointY > (((fPoint1Y - fPoint2Y) * (fBallPointX - fPoint1X)) / (fPoint1X - fPoint2X)) + fPoint1Y)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True only for a left neighbour that exists, bounces balls (HP 0 or 2 and above), and
        /// lies 60 ± 0.5 to the left at the same height within 0.5.
        /// </summary>
        private bool IsBlockExistLeft()
        {
            if (LeftBlock == null)
            {
                return false;
            }
            if (LeftBlock.bExist)
            {
                if (LeftBlock.nBlockHP == 0 || LeftBlock.nBlockHP >= 2)
                {
                    if (fLocationX - LeftBlock.fLocationX > 59.5 && fLocationX - LeftBlock.fLocationX < 60.5 &&
                        Math.Abs(fLocationY - LeftBlock.fLocationY) < 0.5)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private bool IsBlockExistRight()
        {
            if (RightBlock == null)
            {
                return false;
            }
            if (RightBlock.bExist)
            {
                if (RightBlock.nBlockHP == 0 || RightBlock.nBlockHP >= 2)
                {
                    if (-fLocationX + RightBlock.fLocationX > 59.5 && -fLocationX + RightBlock.fLocationX < 60.5 &&
                        Math.Abs(fLocationY - RightBlock.fLocationY) < 0.5)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Same test as the left side, but vertical: the neighbour must sit 20 ± 0.5 above, aligned
        /// in x within 0.5.
        /// </summary>
        private bool IsBlockExistTop()
        {
            if (TopBlock == null)
            {
                return false;
            }
            if (TopBlock.bExist)
            {
                if (TopBlock.nBlockHP == 0 || TopBlock.nBlockHP >= 2)
                {
                    if (fLocationY - TopBlock.fLocationY > 19.5 && fLocationY - TopBlock.fLocationY < 20.5 &&
                        Math.Abs(fLocationX - TopBlock.fLocationX) < 0.5)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private bool IsBlockExistDown()
        {
            if (DownBlock == null)
            {
                return false;
            }
            if (DownBlock.bExist)
            {
                if (DownBlock.nBlockHP == 0 || DownBlock.nBlockHP >= 2)
                {
                    if (-fLocationY + DownBlock.fLocationY > 19.5 && -fLocationY + DownBlock.fLocationY < 20.5 &&
                        Math.Abs(fLocationX - DownBlock.fLocationX) < 0.5)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Applies one ball hit and returns the points awarded; Judge ignores this value. HP 0
        /// gives 5 points and takes no damage. HP above 2 loses 2 and gives 10, so 5 becomes 3. HP
        /// 1 or 2 loses 2, joins the broken list, runs the break actions and gives 50.
        /// </summary>
        private int BallHit(Ball ball)
        {
            if (nBlockHP == 0)
            {
                Stage.AddScore(5, new FloatPoint(fLocationX, fLocationY));
                foreach (var action in BallHitActions)
                {
                    action.TurnOn(this, ball, null);
                }
                Stage.CL.PlayEffectSound(EffectSoundNames.BlockHit);
                return 5;
            }
            else if (nBlockHP > 2)
            {
                nBlockHP -= 2;
                Stage.AddScore(10, new FloatPoint(fLocationX, fLocationY));
                foreach (var action in BallHitActions)
                {
                    action.TurnOn(this, ball, null);
                }
                Stage.CL.PlayEffectSound(EffectSoundNames.BlockHit);
                return 10;
            }
            else
            {
                nBlockHP -= 2;
                BAStage.AddBrokenBlock(this);
                foreach (var action in BrakeByBallHitActions)
                {
                    action.TurnOn(this, ball, null);
                }
                Stage.AddScore(50, new FloatPoint(fLocationX, fLocationY));
                Stage.CL.PlayEffectSound(EffectSoundNames.BlockBreak);
                return 50;
            }
        }

        /// <summary>
        /// Changes HP from outside a ball hit; unbreakable HP-0 blocks ignore the change and return
        /// 0. Reaching 0 or below destroys the block with the 50-point bonus: for example, HP 3
        /// with -4 gives -1 and a delete. The new HP is returned.
        /// </summary>
        public int EditBlockHPOutSide(int nDifference)
        {
            if (nBlockHP == 0)
            {
                return 0;
            }
            nBlockHP += nDifference;
            if (nBlockHP <= 0)
            {
                DeleteBlockOutside();
            }

            return nBlockHP;

        }

        public void DeleteBlockOutside()
        {
            DeleteBlockOutside(true);
        }

        /// <summary>
        /// Destroys the block by means other than a ball. It returns false when the block does not
        /// exist or is already broken, so repeated calls score and start actions only once.
        /// Otherwise it registers the break, optionally adds 50 points and runs the not-by-ball
        /// actions; Razor relies on the returned value.
        /// </summary>
        public bool DeleteBlockOutside(bool bAddScore)
        {
            if (bExist == false)
            {
                return false;
            }
            if (BAStage.IsInTheBrokenBlockList(this))
            {
                return false;
            }
            BAStage.AddBrokenBlock(this);
            if (bAddScore)
            {
                Stage.AddScore(50, new FloatPoint(fLocationX, fLocationY));
            }
            foreach (var action in BreakNotByBallHitActions)
            {
                action.TurnOn(this, null, null);
            }
            return true;
        }

        public void AddBreakByBallAction(BlockShooterDX.Stage.Action.ActionBase Action)
        {
            BrakeByBallHitActions.Add(Action);
        }

        public void AddBallHitAction(BlockShooterDX.Stage.Action.ActionBase Action)
        {
            BallHitActions.Add(Action);
        }

        public void AddBreakNotByBallHitAction(BlockShooterDX.Stage.Action.ActionBase Action)
        {
            BreakNotByBallHitActions.Add(Action);
        }


        /// <summary>
        /// Shifts the block centre by nDistance pixels; any other direction value leaves it in
        /// place.
        /// </summary>
        public void EditLocation(BlockShooterDX.Stage.Action.LinearMovementDirection Direction, int nDistance)
        {
            switch (Direction)
            {
                case BlockShooterDX.Stage.Action.LinearMovementDirection.Left:
                    fLocationX -= nDistance;
                    break;

                case BlockShooterDX.Stage.Action.LinearMovementDirection.Right:
                    fLocationX += nDistance;
                    break;

                case BlockShooterDX.Stage.Action.LinearMovementDirection.Up:
                    fLocationY -= nDistance;
                    break;

                case BlockShooterDX.Stage.Action.LinearMovementDirection.Down:
                    fLocationY += nDistance;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Centre-distance test against a rectangle given by its top-left corner. The allowed
        /// distance is the block's full size plus half the rectangle's, so a 100-wide rectangle
        /// allows 60 + 50 = 110 horizontally.
        /// </summary>
        public bool IsExistInTheRange(Rectangle rect)
        {
            if (Math.Abs(rect.X + rect.Width / 2 - fLocationX) <= nSizeX + rect.Width / 2
                && Math.Abs(rect.Y + rect.Height / 2 - fLocationY) <= nSizeY + rect.Height / 2)
            {
                return true;
            }

            return false;
        }
    }
}
