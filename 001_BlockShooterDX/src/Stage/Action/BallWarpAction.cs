/*
 * Warps the triggering ball onto the first target block that still exists and is not in BAStage's
 * broken-block list. It removes that block and sets bEscapeDelete on the ball so the ball is not
 * absorbed on landing. It does nothing when no ball came with the trigger, and it has no delay.
 */
using XMLSystem;

namespace BlockShooterDX.Stage.Action
{
    public class BallWarpAction : ActionBase
    {
        public BallWarpAction(StageBase stage, IStageElement BAStage, XMLBallWarpAction XMLData) : base(stage, BAStage, XMLData)
        { }

        //対象のブロックの中に沈めたブロックがない場合その中央へボールワープ。
        public override void Execute()
        {
            this.TurnOff();
            if (this.TargetBlocks.Count > 0 && this.ball != null)
            {
                foreach (var item in this.TargetBlocks)
                {
                    if (item.bExist && !this.BAStage.IsInTheBrokenBlockList(item))
                    {
                        item.DeleteBlockOutside();
                        this.ball.SetLocation(new FloatPoint(item.fLocationX, item.fLocationY));
                        //強制的に逃げるを使用
                        this.ball.bEscapeDelete = true;
                        break;
                    }
                }
            }
        }
    }
}
