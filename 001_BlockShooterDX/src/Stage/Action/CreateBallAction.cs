/*
 * After the delay, spawns balls from each target block that still exists and removes that block at
 * the same moment. When a triggering ball is present and at most three balls are requested, the
 * new directions come from that ball's direction. Otherwise they are spread evenly around a
 * circle.
 */
using System;
using BlockShooterDX.Stage.GameObject;
using XMLSystem;

namespace BlockShooterDX.Stage.Action
{
    public class CreateBallAction : ActionBase
    {
        public int nNumberOfBalls;

        public CreateBallAction(StageBase stage, IStageElement BAStage, XMLCreateBallAction XMLData) : base(stage, BAStage, XMLData)
        {
            this.nNumberOfBalls = XMLData.nNumberOfBalls;
        }

        public void AddBall()
        {
            this.nNumberOfBalls++;
        }

        public override void Execute()
        {
            //遅延分だけスキップする。
            if (this.nCurrentDelay != 0)
            {
                this.nCurrentDelay--;
                return;
            }
            this.TurnOff();
            //均等な角度ごとにボールを出現させる
            double dRadian = 2 * Math.PI / this.nNumberOfBalls;

            foreach (var BaseBlock in this.TargetBlocks)
            {
                if (BaseBlock.bExist)
                {
                    //ボールを引き出した瞬間に沈める。
                    BaseBlock.DeleteBlockOutside(true);
                    // With one ball, the new ball takes the reverse of the triggering ball's
                    // direction. Two balls go at right angles to it, and three do both. For
                    // direction (1, 0), one ball gives (-1, 0), and two give (0, 1) and (0, -1).
                    // Negating or rotating keeps the vector's length.
                    if (this.ball != null && this.nNumberOfBalls <= 3)        //別途攻撃と使い分ける。
                    {
                        if (this.nNumberOfBalls == 1 || this.nNumberOfBalls == 3)
                        {
                            this.stage.CreateBall(new Ball(this.stage, this.stage.CL, this.stage.DesignSet.GameDesignHandle, (int)BaseBlock.fLocationX, (int)BaseBlock.fLocationY, -this.ball.dCurrentDirectionX, -this.ball.dCurrentDirectionY));
                        }

                        if (this.nNumberOfBalls == 2 || this.nNumberOfBalls == 3)
                        {
                            this.stage.CreateBall(new Ball(this.stage, this.stage.CL, this.stage.DesignSet.GameDesignHandle, (int)BaseBlock.fLocationX, (int)BaseBlock.fLocationY, -this.ball.dCurrentDirectionY, this.ball.dCurrentDirectionX));
                            this.stage.CreateBall(new Ball(this.stage, this.stage.CL, this.stage.DesignSet.GameDesignHandle, (int)BaseBlock.fLocationX, (int)BaseBlock.fLocationY, this.ball.dCurrentDirectionY, -this.ball.dCurrentDirectionX));
                        }
                    }
                    else
                    {
                        // Angles start at pi/2 and step by 2*pi/n. For four balls the directions
                        // are about (0, 1), (-1, 0), (0, -1) and (1, 0). When nNumberOfBalls is
                        // zero the loop does not run.
                        for (int x = 0; x < this.nNumberOfBalls; x++)
                        {
                            this.stage.CreateBall(new Ball(this.stage, this.stage.CL, this.stage.DesignSet.GameDesignHandle, (int)BaseBlock.fLocationX, (int)BaseBlock.fLocationY, Math.Cos(dRadian * x + Math.PI / 2), Math.Sin(dRadian * x + Math.PI / 2)));
                        }
                    }
                }
            }
        }
    }
}
